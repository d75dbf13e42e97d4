using System;

namespace Alravio.Listener.SQLEvents
{
	/// <summary>
	/// One trace data column of an event class; BaseSQLEvent holds the members.
	/// </summary>
	public interface IDataColumn
	{
		DataColumn DataColumnID { get; }
		string Name { get; }
		int Length { get; }
		string Text { get; }
		TypeVal VariableType { get; }
		string SQLTraceCmd(int traceId, int eventid);
		void SetData(int length, byte[] data);
	}

	public enum TypeVal
	{
		STRING,
		SYSTEMTIME,
		INT32,
		INT64,
		HEX,
	}

	/// <summary>
	/// The comparison operator codes of sp_trace_setfilter.
	/// </summary>
	public enum FilterOperators
	{
		Equal = 0,
		NotEqual = 1,
		GreaterThan = 2,
		LessThan = 3,
		GreaterThanOrEqual = 4,
		LessThanOrEqual = 5,
		Like = 6,
		NotLike = 7,
	}

	/// <summary>
	/// The logical operator codes of sp_trace_setfilter; None is the grid's empty choice.
	/// </summary>
	public enum LogicalOperators
	{
		AND = 0,
		OR = 1,
		None = 2,
	}
}
