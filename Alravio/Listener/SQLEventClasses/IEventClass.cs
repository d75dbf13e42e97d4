using System;
using System.Collections.Generic;
using Alravio.Listener.SQLEvents;

namespace Alravio.Listener.SQLEventClasses
{
	/// <summary>
	/// One trace event class with its data columns; SQLEventClassBase holds the members.
	/// </summary>
	public interface IEventClass
	{
		EventClass EventClassID { get; }
		List<IDataColumn> DataColumns { get; }
		string GetSQL(int traceId);
		void Add(IDataColumn dataColumn);
	}
}
