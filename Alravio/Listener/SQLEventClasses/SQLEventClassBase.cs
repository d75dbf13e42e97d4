using System;
using System.Collections.Generic;
using Alravio.Listener.SQLEvents;

namespace Alravio.Listener.SQLEventClasses
{
	/// <summary>
	/// Subclasses must set _eventClassId and create _dataColumns in their constructors, because
	/// every member here assumes that list is not null.
	/// </summary>
	[Serializable]
    public abstract class SQLEventClassBase
	{
        /// <returns>String of data columns.</returns>
        //generate the data column text for use in the sql statement used to enable
		public string GetSQL(int traceId)
		{
			// Builds one trace command for each column, each followed by a space. With three
			// columns the result is three commands separated by spaces, ending in a trailing
			// space.
			string sql = "";
			//add event class and spid

			//EventClass nobody in their right mind wouldn't need this
			IDataColumn eventClassColumn = new SQLEventEventClass();
			IDataColumn spidColumn = new SQLEventSPID();

			//This is here because you must 
			//have the EventClass column for each event class added
			//if you do not build the string multiple event classes
			//are unreadable except as "eventclass:evenclass:eventclass"
			// EventClass and SPID are appended to the list itself, not just to this output, so
			// calling this method changes DataColumns as a side effect.
			if (!Exists(eventClassColumn))
				this._dataColumns.Add(eventClassColumn);

			if (!Exists(spidColumn))
				this._dataColumns.Add(spidColumn);

			foreach (IDataColumn d in _dataColumns)
				sql += d.SQLTraceCmd(traceId, (int)_eventClassId) + " ";

			return sql;
					
		}

		/// <summary>
		/// Returns the event class name
		/// </summary>
		public string Name
		{
			get
			{
				return Enum.GetName(typeof(EventClass), _eventClassId);
			}
		}

		/// <summary>
		/// Return the DataColume for a given dataColumn id
		/// </summary>
		/// <param name="dataColumn"></param>
		/// <returns></returns>
		public IDataColumn Get(DataColumn dataColumn)
		{
			foreach (IDataColumn ec in _dataColumns)
				if (ec.DataColumnID == dataColumn)
					return ec;

			// A missing column yields null, so callers must check the result before using it.
			return null;
			
		}

		/// <summary>
		/// Determines if a DataColumn exists in the collection
		/// </summary>
		/// <param name="dataColumn"></param>
		/// <returns>True if exists false if not</returns>
		public bool Exists(IDataColumn dataColumn)
		{
			foreach (IDataColumn dc in _dataColumns)
				if (dc.DataColumnID == dataColumn.DataColumnID)
					return true;

			return false;

		}

		/// <summary>
		/// Clear all DataColumns
		/// </summary>
		public void Clear()
		{
			_dataColumns.Clear();
		}
		
		/// <summary>
		/// Adds a DataColumn to the collection
		/// </summary>
		/// <param name="dataColumn"></param>
		public void Add(IDataColumn dataColumn)
		{
			// Columns are matched by DataColumnID. Adding the same id again replaces the earlier
			// entry in its position, so the list never holds duplicate ids.
			for (int i=0;i < _dataColumns.Count; i++)
				if (_dataColumns[i].DataColumnID == dataColumn.DataColumnID)
				{
					//found do the replacement
					_dataColumns[i] = dataColumn;
					return;
				}

			//not found add it
			_dataColumns.Add(dataColumn);
		}

		/// <summary>
		/// Returns the list of DataColumns
		/// </summary>
		public List<IDataColumn> DataColumns
		{
			get
			{
				return _dataColumns;
			}
		}

		/// <summary>
		/// Gets the event class id
		/// </summary>
		public EventClass EventClassID
		{
			get
			{
				return _eventClassId;
			}
		}

        internal EventClass _eventClassId = EventClass.Undefined;
        internal List<IDataColumn> _dataColumns = null;

	}
}
