using System;

namespace Alravio.Listener.SQLEvents
{
	[Serializable()]
	public class Factory
	{
		/// <summary>
		/// Returns null when no class matches the column's enum name, so callers must check the
		/// result.
		/// </summary>
		public static IDataColumn GetDataColumnFromID( DataColumn id )
		{
			IDataColumn dataColumn = null;
			// Determine the Name from the ID, then create the data column from the Name
			
			string idName = Enum.GetName( typeof( DataColumn ), id );

			string columnNamespace = "Alravio.Listener.SQLEvents";
			// For example, DataColumn.ObjectID gives
			// "Alravio.Listener.SQLEvents.SQLEventObjectID". Renaming a column class breaks this
			// lookup.
			string className = columnNamespace + ".SQLEvent" + idName;
			// The name is not assembly-qualified, so only this assembly and mscorlib are searched.
			// Case is ignored, and a miss returns null instead of throwing.
			Type classType = Type.GetType( className, false, true );

			if ( classType != null )
				dataColumn = (IDataColumn) Activator.CreateInstance( classType );

			return dataColumn; 
		}
	}
}
