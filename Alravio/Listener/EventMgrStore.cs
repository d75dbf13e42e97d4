/*
 * Holds listener settings (two exclusion flags, a filter list, an event-class list and a regex
 * filter) and moves the first four in and out of a SerializationInfo under fixed key names.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Alravio.Listener.SQLEvents;
using Alravio.Listener.SQLEventClasses;

namespace Alravio.Listener
{
	[Serializable()]
	public sealed class EventMgrStore
	{
		internal bool _excludeCurrentApp = true;
		internal bool _excludeSystemId = false;
		internal List<Filter> _filters = null;
		internal List<IEventClass> _eventClass = null;
		/// <summary>
		/// Neither GetObjectData nor the SerializationInfo constructor touches this field, so a
		/// store rebuilt through that constructor has it null.
		/// </summary>
		internal FilterRegEx _regEx = null;

		public EventMgrStore(SerializationInfo info, StreamingContext ctxt) 
		{
			this._excludeCurrentApp = (bool)info.GetValue("ExcludeCurrentApp", typeof(bool));
			this._excludeSystemId = (bool)info.GetValue("ExcludeSystemId", typeof(bool));
			this._filters = (List<Filter>)info.GetValue("Filters", typeof(List<Filter>));
			this._eventClass = (List<IEventClass>)info.GetValue("EventClass", typeof(List<IEventClass>));
		}
		public EventMgrStore()
		{}

		 /// <summary>
		 /// These key names must match the ones read in the constructor above.
		 /// </summary>
		 public void GetObjectData(SerializationInfo info, StreamingContext ctxt) 
		{
            info.AddValue( "ExcludeCurrentApp", _excludeCurrentApp );
            info.AddValue( "ExcludeSystemId", _excludeSystemId );
            info.AddValue( "Filters", _filters );
			info.AddValue( "EventClass", _eventClass );
		}
	}
}
