/*
 * Builds SQL Server query text for audit reports by joining fixed template fragments and then
 * filling their %n placeholders with string replacement. Each public method starts from a SELECT
 * over a trace table or a self-audit table. It adds one AND clause for each active filter in
 * UserReportFilter, then a descending row-number order. Date placeholders are filled inside the
 * date switch. The database, table, login list and event class placeholders are filled only after
 * the whole string is built. The methods differ in their event class list, their table, and an
 * extra success clause in one of them.
 */
#region Using

using System;
using System.Globalization;
using Alravio.Configuration;
using Alravio.Debug;

#endregion

namespace Alravio.Configuration.Reports
{
	/// <summary>
	/// Stateless holder of static query builders; every result is a finished SQL string with no
	/// parameters, so all values are written into the text.
	/// </summary>
	public class ReportSQLProvider
	{
		/// <summary>
		/// %1 and %2 become database and table, giving database..table, which resolves the table in
		/// the default schema. NOLOCK reads without taking shared locks.
		/// </summary>
		private const string SQL_SELFAUDIT_BASE = "SELECT RowNumber, EffDate, EventId, EventDescr, \r\nUserIdentity, Workstation, SQLXPertHash FROM " +
			"%1..%2 (NOLOCK) ";
		
		/// <summary>
		/// Column list shared by the four trace reports; they differ only in the event class
		/// placeholder %5 and their extra clauses.
		/// </summary>
		private const string SQL_BASE = "SELECT RowNumber, EventClass, TextData, BinaryData, DatabaseID, \r\nTransactionID, NTUserName, NTDomainName, HostName, ClientProcessID, ApplicationName, \r\nLoginName, SPID, Duration, StartTime, EndTime, Reads, Writes, CPU, Permissions, \r\nSeverity, EventSubClass, ObjectID, Success, IndexID, IntegerData, ServerName, ObjectType, \r\nNestLevel, State, Error, Mode, Handle, ObjectName, DatabaseName, FileName, OwnerName, \r\nRoleName, TargetUserName, DBUserName, LoginSid, TargetLoginName, TargetLoginSid, \r\nColumnPermissions, SQLXPertSQLServerName, SQLXPertSQLServerVersion, \r\nSQLXPertEventDateTime, SQLXPertHash FROM %1..%2 (NOLOCK) ";

		private const string SQL_WHERE = " WHERE ";

		private const string SQL_AND = " AND ";

		/// <summary>
		/// Event class numbers put as text straight into the IN list of SQL_WHERE_EVTCLASS_SUB.
		/// </summary>
		private const string EVT_ID_FAILEDLOGINS = "20";
		private const string EVT_ID_LOGINS = "14";
		private const string EVT_ID_OBJECTACCESS = "114";
		/// <summary>
		/// Holds two numbers, so the IN list becomes IN ( 10, 12 ) and matches either class.
		/// </summary>
		private const string EVT_ID_RPC_BATCH_COMPLETE = "10, 12";
		private const string SQL_WHERE_EVTCLASS_SUB = " eventclass IN ( %5 ) ";

		private const string SQL_WHERE_LOGIN_SUB = " loginname IN ( %4 ) ";

		/// <summary>
		/// Style 112 turns a datetime into yyyymmdd text, which drops the time and makes string
		/// order match day order. getdate() - %3 steps back whole days, so with %3 = 7 the report
		/// covers today and the seven days before it.
		/// </summary>
		private const string SQL_WHERE_DAYS_SUB = " convert(nvarchar(8), starttime, 112) >= convert(nvarchar(8), getdate() - %3, 112) ";

		/// <summary>
		/// BETWEEN is inclusive on both ends, so rows on the DateTo day itself are included.
		/// </summary>
		private const string SQL_WHERE_DATERANGE_SUB = " convert(nvarchar(8), starttime, 112) BETWEEN convert(nvarchar(8), cast('%6' as datetime), 112)  and convert(nvarchar(8), cast('%7'  as datetime), 112) ";

		private const string SQL_WHERE_DATE_SUB = " convert(nvarchar(8), starttime, 112) = convert(nvarchar(8), cast('%8' as datetime), 112) ";

		private const string SQL_ORDERBY_ROWNBR = " ORDER BY rownumber desc ";

		/// <summary>
		/// %9 is set to 1 or 0 by GetSQL_ObjectsAccess, so the clause always compares against one
		/// exact value.
		/// </summary>
		private const string SQL_WHERE_SUCCESS_SUB = " success = %9 ";


		//MY SELF AUDIT SQL WHERE CLAUSES

		private const string SQL_SELF_WHERE_LOGIN_SUB = " useridentity IN (%4) ";

		/// <summary>
		/// Same day-based comparisons as the trace clauses, but on the self-audit table's effdate
		/// column.
		/// </summary>
		private const string SQL_SELF_WHERE_DAYS_SUB = " convert(nvarchar(8), effdate, 112) >= convert(nvarchar(8), getdate() - %3, 112) ";

		private const string SQL_SELF_WHERE_DATERANGE_SUB = " convert(nvarchar(8), effdate, 112) BETWEEN convert(nvarchar(8), cast('%6' as datetime), 112)  and convert(nvarchar(8), cast('%7'  as datetime), 112) ";

		private const string SQL_SELF_WHERE_DATE_SUB = " convert(nvarchar(8), effdate, 112) = convert(nvarchar(8), cast('%8' as datetime), 112) ";

		private const string SQL_SELF_ORDERBY_ROWNBR = " ORDER BY rownumber desc ";

		/// <summary>
		/// AllDates has no case in any switch, so it adds no date clause.
		/// </summary>
		public enum DateChoices{AllDates, DaysBack, Date, DateRange}
		
		/// <summary>
		/// Only the fields that match Choice are read: Date for Date, DateFrom and DateTo for
		/// DateRange, DaysBack for DaysBack.
		/// </summary>
		public struct UserReportFilter
		{
			public string LoginNames;
			public DateChoices Choice;
			public System.DateTime Date;
			public System.DateTime DateFrom;
			public System.DateTime DateTo;
			public int DaysBack;
		}

		


		/// <summary>
		/// A date as yyyymmdd, which the server reads alike whatever its language.
		/// </summary>
		private static string SqlDate(DateTime date)
		{
			return date.ToString("yyyyMMdd", CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// Reads the self-audit table rather than the trace table configured in
		/// DefaultReportServer. It filters by useridentity and effdate.
		/// </summary>
		public static string GetSQL_SelfAudit(UserReportFilter filter)
		{
			// The always-true 1=1 lets every optional clause below start with AND, even when none
			// comes first.
			string SQL = ReportSQLProvider.SQL_SELFAUDIT_BASE + ReportSQLProvider.SQL_WHERE + "  1=1 ";
		
			//LOGIN NAMES
			string LoginNames = filter.LoginNames;

			//DATERANGE
			switch(filter.Choice)
			{

				case DateChoices.Date:
				{
					SQL += ReportSQLProvider.SQL_AND;
					SQL += ReportSQLProvider.SQL_SELF_WHERE_DATE_SUB;
					SQL = SQL.Replace("%8", SqlDate(filter.Date));
				}break;

				case DateChoices.DateRange:
				{
					SQL += ReportSQLProvider.SQL_AND;
					SQL += ReportSQLProvider.SQL_SELF_WHERE_DATERANGE_SUB;
					SQL = SQL.Replace("%6", SqlDate(filter.DateFrom));
					SQL = SQL.Replace("%7", SqlDate(filter.DateTo));
				}break;

				case DateChoices.DaysBack:
				{
					SQL += ReportSQLProvider.SQL_AND;
					SQL += ReportSQLProvider.SQL_SELF_WHERE_DAYS_SUB;
					SQL = SQL.Replace("%3", filter.DaysBack.ToString());
				}break;
			}

			// An empty list adds no login clause, so the later %4 replace finds nothing. A null
			// LoginNames passes this check and then throws NullReferenceException at the first
			// Replace below.
			if(LoginNames != "")
				SQL += ReportSQLProvider.SQL_AND + ReportSQLProvider.SQL_SELF_WHERE_LOGIN_SUB;
		
			// Here the login clause comes after the date clause. The trace methods put it before;
			// either way the clauses are joined with AND.
			SQL += ReportSQLProvider.SQL_SELF_ORDERBY_ROWNBR;

			//fix names
			LoginNames = LoginNames.Replace("'", "''");
			// Quotes are doubled before the list is split. For example, "bob, o'neil" becomes
			// "bob,o''neil", then bob','o''neil, and finally 'bob','o''neil' inside IN ( ).
			LoginNames = LoginNames.Replace(" ", "");
			LoginNames = LoginNames.Replace(",", "','");
			LoginNames = "'" + LoginNames + "'";

			SQL = SQL.Replace("%1", DefaultReportServer.Database);
			// A fixed table name is used here instead of DefaultReportServer.Table.
			SQL = SQL.Replace("%2", "Alravio_S3lfAud1t");
			SQL = SQL.Replace("%4", LoginNames);

			return SQL;
		}

		/// <summary>
		/// The trace query for event class 114, with a success clause always added after the date
		/// clause.
		/// </summary>
		public static string GetSQL_ObjectsAccess(UserReportFilter filter, bool showSuccessOnly)
		{
			string SQL = ReportSQLProvider.SQL_BASE + ReportSQLProvider.SQL_WHERE + ReportSQLProvider.SQL_WHERE_EVTCLASS_SUB;
			
			//LOGIN NAMES
			string LoginNames = filter.LoginNames;
			// Unlike the self-audit query, there is no 1=1 here: the event class clause always
			// comes first after WHERE, so each later clause can start with AND.
			if(filter.LoginNames != "")
			{
				SQL += SQL_AND;
				SQL += ReportSQLProvider.SQL_WHERE_LOGIN_SUB;
			}

			//DATERANGE
			switch(filter.Choice)
			{

				case DateChoices.Date:
				{
					SQL += ReportSQLProvider.SQL_AND;
					SQL += ReportSQLProvider.SQL_WHERE_DATE_SUB;
					SQL = SQL.Replace("%8", SqlDate(filter.Date));
				}break;

				case DateChoices.DateRange:
				{
					SQL += ReportSQLProvider.SQL_AND;
					SQL += ReportSQLProvider.SQL_WHERE_DATERANGE_SUB;
					SQL = SQL.Replace("%6", SqlDate(filter.DateFrom));
					SQL = SQL.Replace("%7", SqlDate(filter.DateTo));
				}break;

				case DateChoices.DaysBack:
				{
					SQL += ReportSQLProvider.SQL_AND;
					SQL += ReportSQLProvider.SQL_WHERE_DAYS_SUB;
					SQL = SQL.Replace("%3", filter.DaysBack.ToString());
				}break;
			}

			//SUCCESS
			SQL += ReportSQLProvider.SQL_AND;
			// This clause is always added, so every row returned matches the chosen success value.
			SQL += ReportSQLProvider.SQL_WHERE_SUCCESS_SUB;

			SQL += ReportSQLProvider.SQL_ORDERBY_ROWNBR;

			//fix names
			LoginNames = LoginNames.Replace("'", "''");
			LoginNames = LoginNames.Replace(" ", "");
			LoginNames = LoginNames.Replace(",", "','");
			LoginNames = "'" + LoginNames + "'";

			SQL = SQL.Replace("%1", DefaultReportServer.Database);
			SQL = SQL.Replace("%2", DefaultReportServer.Table);
			SQL = SQL.Replace("%4", LoginNames);
			SQL = SQL.Replace("%5", ReportSQLProvider.EVT_ID_OBJECTACCESS);

			// False does not drop the filter; it selects rows whose success is 0, so callers get
			// only successes or only failures.
			if(showSuccessOnly) 
				SQL = SQL.Replace("%9", "1");
			else 
				SQL = SQL.Replace("%9", "0");

			return SQL;
		}

		/// <summary>
		/// The trace query for event class 14; it has no success clause.
		/// </summary>
		public static string GetSQL_Logins(UserReportFilter filter)
		{
			string SQL = ReportSQLProvider.SQL_BASE + ReportSQLProvider.SQL_WHERE + ReportSQLProvider.SQL_WHERE_EVTCLASS_SUB;
			
			//LOGIN NAMES
			string LoginNames = filter.LoginNames;
			if(filter.LoginNames != "")
			{
				SQL += SQL_AND;
				SQL += ReportSQLProvider.SQL_WHERE_LOGIN_SUB;
			}

			//DATERANGE
			switch(filter.Choice)
			{

				case DateChoices.Date:
				{
					SQL += ReportSQLProvider.SQL_AND;
					SQL += ReportSQLProvider.SQL_WHERE_DATE_SUB;
					SQL = SQL.Replace("%8", SqlDate(filter.Date));
				}break;

				case DateChoices.DateRange:
				{
					SQL += ReportSQLProvider.SQL_AND;
					SQL += ReportSQLProvider.SQL_WHERE_DATERANGE_SUB;
					SQL = SQL.Replace("%6", SqlDate(filter.DateFrom));
					SQL = SQL.Replace("%7", SqlDate(filter.DateTo));
				}break;

				case DateChoices.DaysBack:
				{
					SQL += ReportSQLProvider.SQL_AND;
					SQL += ReportSQLProvider.SQL_WHERE_DAYS_SUB;
					SQL = SQL.Replace("%3", filter.DaysBack.ToString());
				}break;
			}

			SQL += ReportSQLProvider.SQL_ORDERBY_ROWNBR;

			//fix names
			LoginNames = LoginNames.Replace("'", "''");
			LoginNames = LoginNames.Replace(" ", "");
			LoginNames = LoginNames.Replace(",", "','");
			LoginNames = "'" + LoginNames + "'";

			SQL = SQL.Replace("%1", DefaultReportServer.Database);
			SQL = SQL.Replace("%2", DefaultReportServer.Table);
			SQL = SQL.Replace("%4", LoginNames);
			SQL = SQL.Replace("%5", ReportSQLProvider.EVT_ID_LOGINS);

			return SQL;
		}

		/// <summary>
		/// The trace query for event class 20; it is otherwise the same as GetSQL_Logins.
		/// </summary>
		public static string GetSQL_FailedLogins(UserReportFilter filter)
		{
			string SQL = ReportSQLProvider.SQL_BASE + ReportSQLProvider.SQL_WHERE + ReportSQLProvider.SQL_WHERE_EVTCLASS_SUB;
			
			//LOGIN NAMES
			string LoginNames = filter.LoginNames;
			if(filter.LoginNames != "")
			{
				SQL += SQL_AND;
				SQL += ReportSQLProvider.SQL_WHERE_LOGIN_SUB;
			}

			//DATERANGE
			switch(filter.Choice)
			{

				case DateChoices.Date:
				{
					SQL += ReportSQLProvider.SQL_AND;
					SQL += ReportSQLProvider.SQL_WHERE_DATE_SUB;
					SQL = SQL.Replace("%8", SqlDate(filter.Date));
				}break;

				case DateChoices.DateRange:
				{
					SQL += ReportSQLProvider.SQL_AND;
					SQL += ReportSQLProvider.SQL_WHERE_DATERANGE_SUB;
					SQL = SQL.Replace("%6", SqlDate(filter.DateFrom));
					SQL = SQL.Replace("%7", SqlDate(filter.DateTo));
				}break;

				case DateChoices.DaysBack:
				{
					SQL += ReportSQLProvider.SQL_AND;
					SQL += ReportSQLProvider.SQL_WHERE_DAYS_SUB;
					SQL = SQL.Replace("%3", filter.DaysBack.ToString());
				}break;
			}

			SQL += ReportSQLProvider.SQL_ORDERBY_ROWNBR;

			//fix names
			LoginNames = LoginNames.Replace("'", "''");
			LoginNames = LoginNames.Replace(" ", "");
			LoginNames = LoginNames.Replace(",", "','");
			LoginNames = "'" + LoginNames + "'";

			SQL = SQL.Replace("%1", DefaultReportServer.Database);
			SQL = SQL.Replace("%2", DefaultReportServer.Table);
			SQL = SQL.Replace("%4", LoginNames);
			SQL = SQL.Replace("%5", ReportSQLProvider.EVT_ID_FAILEDLOGINS);

			return SQL;
		}

		/// <summary>
		/// The trace query for event classes 10 and 12, through the two-value IN list.
		/// </summary>
		public static string GetSQL_Audit(UserReportFilter filter)
		{
			string SQL = ReportSQLProvider.SQL_BASE + ReportSQLProvider.SQL_WHERE + ReportSQLProvider.SQL_WHERE_EVTCLASS_SUB;
			
			//LOGIN NAMES
			string LoginNames = filter.LoginNames;
			if(filter.LoginNames != "")
			{
				SQL += SQL_AND;
				SQL += ReportSQLProvider.SQL_WHERE_LOGIN_SUB;
			}

			//DATERANGE
			switch(filter.Choice)
			{

				case DateChoices.Date:
				{
					SQL += ReportSQLProvider.SQL_AND;
					SQL += ReportSQLProvider.SQL_WHERE_DATE_SUB;
					SQL = SQL.Replace("%8", SqlDate(filter.Date));
				}break;

				case DateChoices.DateRange:
				{
					SQL += ReportSQLProvider.SQL_AND;
					SQL += ReportSQLProvider.SQL_WHERE_DATERANGE_SUB;
					SQL = SQL.Replace("%6", SqlDate(filter.DateFrom));
					SQL = SQL.Replace("%7", SqlDate(filter.DateTo));
				}break;

				case DateChoices.DaysBack:
				{
					SQL += ReportSQLProvider.SQL_AND;
					SQL += ReportSQLProvider.SQL_WHERE_DAYS_SUB;
					SQL = SQL.Replace("%3", filter.DaysBack.ToString());
				}break;
			}

			SQL += ReportSQLProvider.SQL_ORDERBY_ROWNBR;

			//fix names
			LoginNames = LoginNames.Replace("'", "''");
			LoginNames = LoginNames.Replace(" ", "");
			LoginNames = LoginNames.Replace(",", "','");
			LoginNames = "'" + LoginNames + "'";

			SQL = SQL.Replace("%1", DefaultReportServer.Database);
			SQL = SQL.Replace("%2", DefaultReportServer.Table);
			SQL = SQL.Replace("%4", LoginNames);
			// Put in last; since it is plain text, the comma inside "10, 12" stays within the IN
			// parentheses.
			SQL = SQL.Replace("%5", ReportSQLProvider.EVT_ID_RPC_BATCH_COMPLETE);

			return SQL;

		}



	}
}
