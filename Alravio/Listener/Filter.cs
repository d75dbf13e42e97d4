/*
 * Holds one trace filter (a column, a comparison operator and a value) and turns it into T-SQL
 * that calls sp_trace_setfilter for a given trace. The column's variable type, looked up through
 * Factory.GetDataColumnFromID, decides which operators fit, through the CanApply properties and
 * IsFilterValid. GetLogicalOp picks AND or OR by comparing with the filter emitted just before, so
 * callers must emit filters in order and pass each one the previous filter's column.
 * GetStorageString and GetFilterFromStorage convert a filter to and from a compact string.
 */
using System;
using System.Data.SqlTypes;
using System.Data;
using System.Globalization;
using Alravio.Listener.SQLEvents;

namespace Alravio.Listener
{
    [Serializable()]
    public sealed class Filter
    {
        /// <summary>
        /// Stays "" when the column's type allows no filter at all.
        /// </summary>
        private string _filter = "";
        private DataColumn _dataColumn = DataColumn.Undefined;
        private LogicalOperators _logicalOp = LogicalOperators.AND;
        private FilterOperators _filterOp = FilterOperators.Equal;

        /// <summary>
        /// Column and operator are always kept, but the value is dropped when CanFilter is false
        /// for the column.
        /// </summary>
        public Filter(string filter, DataColumn dataColumn, FilterOperators filterOp)
        {
            _dataColumn = dataColumn;

            _filterOp = filterOp;

            if (CanFilter)
                _filter = filter;
        }

        internal string GetSQL(int traceId, DataColumn prevColumn, bool isFirstLikeOrEqual)
        {
            string sql = "";

            IDataColumn dc = Alravio.Listener.SQLEvents.Factory.GetDataColumnFromID(_dataColumn);
            string filter;
            if (CanFilter && IsFilterValid)
            {
                filter = _filter;

                if (dc.VariableType == TypeVal.INT64)
                    sql += " SET @valFilter = " + GetNumberSQL(_filter);
                else if (dc.VariableType == TypeVal.INT32)
                    sql += " SET @intFilter = " + GetNumberSQL(_filter);
                else if (dc.VariableType == TypeVal.SYSTEMTIME)
                {
                    sql += " SET @dteFilter = '" + EscapeSQL(_filter) + "'";
                    // The quoted value is also kept in filter, but the exec below passes
                    // @dteFilter for this type.
                    filter = "'" + EscapeSQL(_filter) + "'";
                }
                else if (dc.VariableType == TypeVal.STRING)
                    filter = "N'" + EscapeSQL(_filter) + "'";

                // The last argument is the variable for INT64, INT32 and SYSTEMTIME columns and
                // the inline literal otherwise. GetLogicalOp also overwrites _logicalOp here.
                sql += " exec sp_trace_setfilter " + traceId.ToString()
                    + ", " + ((int)_dataColumn).ToString()
                    + ", " + ((int)GetLogicalOp(prevColumn, isFirstLikeOrEqual)).ToString() + ", "
                    + ((int)_filterOp).ToString() + ", "
                    + ((dc.VariableType == TypeVal.INT64) ? " @valFilter " : 
                    (dc.VariableType == TypeVal.INT32) ? " @intFilter " : 
                        (dc.VariableType == TypeVal.SYSTEMTIME) ? " @dteFilter " : filter) + " ";
            }

            return sql;
        }

        /// <summary>
        /// Doubling single quotes keeps the value inside its T-SQL literal. For example, O'Neil
        /// becomes O''Neil. Null becomes "".
        /// </summary>
        private static string EscapeSQL(string value)
        {
            return (value == null) ? "" : value.Replace("'", "''");
        }

        /// <summary>
        /// Parses with the invariant culture and NumberStyles.Integer, so surrounding white space
        /// and a sign are allowed. For example, " -7" gives "-7". Text that is not a whole number
        /// in long's range, such as "1.5" or "abc", gives "NULL".
        /// </summary>
        private static string GetNumberSQL(string value)
        {
            long number;
            return long.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out number)
                ? number.ToString(CultureInfo.InvariantCulture) : "NULL";
        }

        /// <summary>
        /// True for INT32, INT64 and SYSTEMTIME columns. IsFilterValid uses it for LessThan and
        /// GreaterThan.
        /// </summary>
        public bool CanApplyLessOrGreaterFilter
        {
            get
            {
                IDataColumn dc = Alravio.Listener.SQLEvents.Factory.GetDataColumnFromID(_dataColumn);
                return (dc.VariableType == TypeVal.INT32 || dc.VariableType == TypeVal.INT64 || dc.VariableType == TypeVal.SYSTEMTIME);
            }
        }

        /// <summary>
        /// Only integer columns allow Equal and NotEqual, so equality on a time column is rejected.
        /// </summary>
        public bool CanApplyEqualOrNotEqualFilter
        {
            get
            {
                IDataColumn dc = Alravio.Listener.SQLEvents.Factory.GetDataColumnFromID(_dataColumn);
                return (dc.VariableType == TypeVal.INT32 || dc.VariableType == TypeVal.INT64);
            }
        }

        /// <summary>
        /// Gates GreaterThanOrEqual and LessThanOrEqual, so these are allowed only on integer
        /// columns and not on time columns.
        /// </summary>
        public bool CanApplyEqualAndLessOrGreaterFilter
        {
            get
            {
                IDataColumn dc = Alravio.Listener.SQLEvents.Factory.GetDataColumnFromID(_dataColumn);
                return (dc.VariableType == TypeVal.INT64 || dc.VariableType == TypeVal.INT32);
            }
        }

        public bool CanApplyLikeOrNotLikeFilter
        {
            get
            {
                IDataColumn dc = Alravio.Listener.SQLEvents.Factory.GetDataColumnFromID(_dataColumn);
                return (dc.VariableType == TypeVal.STRING);
            }
        }

        /// <summary>
        /// True exactly for INT32, INT64, SYSTEMTIME and STRING columns.
        /// </summary>
        public bool CanFilter
        {
            get
            {
                return CanApplyEqualAndLessOrGreaterFilter || CanApplyLessOrGreaterFilter
                    || CanApplyEqualOrNotEqualFilter || CanApplyLikeOrNotLikeFilter;
            }
        }

        /// <summary>
        /// Returns OR only when this filter's column equals prevColumn, the operator is Equal or
        /// Like, and the caller says it is not the first such filter. Otherwise it returns AND. For
        /// example, Equal filters on the same column, emitted in sequence, give AND for the first
        /// and OR for each later one.
        /// </summary>
        public LogicalOperators GetLogicalOp(DataColumn prevColumn, bool isFirstLikeOrEqual)
        {
            _logicalOp = LogicalOperators.AND;
            if (prevColumn == _dataColumn)
            {
                if (FilterOp == FilterOperators.Equal || FilterOp == FilterOperators.Like)
                {
                    if (!isFirstLikeOrEqual)
                        _logicalOp = LogicalOperators.OR;
                }
            }

            return _logicalOp;
        }

        public FilterOperators FilterOp
        {
            get
            {
                return _filterOp;
            }
            set
            {
                _filterOp = value;
            }
        }

        /// <summary>
        /// Pairs the operator with the column type. For example, LessThanOrEqual on a SYSTEMTIME
        /// column is false, so GetSQL emits nothing for it.
        /// </summary>
        public bool IsFilterValid
        {
            get
            {
                if (((FilterOp == FilterOperators.Equal) || (FilterOp == FilterOperators.NotEqual)) && CanApplyEqualOrNotEqualFilter)
                    return true;

                if (((FilterOp == FilterOperators.Like) || (FilterOp == FilterOperators.NotLike)) && CanApplyLikeOrNotLikeFilter)
                    return true;

                if (((FilterOp == FilterOperators.LessThan) || (FilterOp == FilterOperators.GreaterThan)) && CanApplyLessOrGreaterFilter)
                    return true;

                if (((FilterOp == FilterOperators.GreaterThanOrEqual) || (FilterOp == FilterOperators.LessThanOrEqual)) && CanApplyEqualAndLessOrGreaterFilter)
                    return true;

                return false;
            }
        }

        public DataColumn DataColumn
        {
            get
            {
                return _dataColumn;
            }
        }

        public string Value
        {
            get
            {
                return _filter;
            }
        }

        /// <summary>
        /// Layout: character 0 is the logical operator, which is ignored here. Character 1 is the
        /// filter operator as one digit, characters 2 and 3 are the two-digit column number, and
        /// the rest is the value decoded by EventUtil.GetStringFromStorage. Strings shorter than
        /// four characters throw.
        /// </summary>
        public static Filter GetFilterFromStorage(string storage)
        {
            int filterOp = Convert.ToInt16(storage[1].ToString());
            DataColumn dataColumn = (DataColumn)Convert.ToInt32(storage.Substring(2, 2));
            string filter = EventUtil.GetStringFromStorage(storage.Substring(4));

            return new Filter(filter, dataColumn, (FilterOperators)filterOp);
        }

        public static string GetStorageString(Filter filter)
        {
            // With DataColumn.Undefined as the previous column and isFirstLikeOrEqual true, this
            // always writes AND.
            string filterStr = ((int)filter.GetLogicalOp(DataColumn.Undefined, true)).ToString();
            // The reader takes exactly one character here, so operator values must stay single
            // digits to round-trip.
            filterStr += ((int)filter.FilterOp).ToString();
            filterStr += ((int)filter._dataColumn).ToString("00");
            filterStr += EventUtil.GetHexForStorage(filter._filter);

            return filterStr;
        }
    }

}
