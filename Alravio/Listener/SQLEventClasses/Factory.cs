using System;
using System.Data;
using System.Data.SqlClient;

using Alravio.Listener.SQLEvents;

namespace Alravio.Listener.SQLEventClasses {
    [Serializable]
    public class Factory {
        /// <summary>
        /// Resolves the class by a name of the enum member in this namespace, ignoring case; an id
        /// with several names tries each. It returns null, without throwing, when no such class
        /// exists.
        /// </summary>
        public static IEventClass GetEventClassFromID(EventClass id, bool loadAllDataColumns) {
            IEventClass retEventClass = null;
            string classNamespace = "Alravio.Listener.SQLEventClasses";
            Type type = null;
            foreach (string typeName in Enum.GetNames(typeof(EventClass)))
                if (type == null && (EventClass)Enum.Parse(typeof(EventClass), typeName) == id)
                    type = Type.GetType(classNamespace + "." + typeName, false, true);
            if (type != null) {
                retEventClass = (IEventClass)Activator.CreateInstance(type, new object[] { loadAllDataColumns });
            }
            return retEventClass;
        }

        /// <summary>
        /// The stored form is a two-digit count followed by two-digit column ids; for example
        /// "020112" gives two columns with ids 1 and 12. An id with no class gives null.
        /// </summary>
        public static IEventClass GetEventClassFromStorage(int eventId,string value ) {
            IEventClass eventClass = Factory.GetEventClassFromID((EventClass)eventId, false);
            if (eventClass == null) return null;
            int count = Convert.ToInt32(value.Substring(0, 2));
            for (int i = 0; i < count; i++) {
                int colId = Convert.ToInt32(value.Substring(i*2 + 2 , 2));
                eventClass.Add(SQLEvents.Factory.GetDataColumnFromID((DataColumn)colId));
            }
            return eventClass;
        }

        /// <summary>
        /// Round-trips only while the count and every id stay below 100. A three-digit value would
        /// shift every later field.
        /// </summary>
        public static string GetStorageFromEventClass(IEventClass eventClass) {
            int count = eventClass.DataColumns.Count;
            string retValue = count.ToString("00");
            foreach (IDataColumn data in eventClass.DataColumns) {
                retValue += ((int)data.DataColumnID).ToString("00");
            }
            return retValue;
        }

    }
}
