/*
 * Abstract base for one SQL trace data column: it holds the raw bytes and length captured for that
 * column, decodes them to text by value type, and builds the sp_trace_setevent command that turns
 * the column on for an event. Callers store captured bytes through SetData, then read Text; length
 * and bytes share one private lock.
 */
namespace Alravio.Listener.SQLEvents {
    using System;

    [Serializable]
    public abstract class BaseSQLEvent {
        /// <summary>
        /// Guards _length and _array; Text also takes it, and because C# locks are re-entrant its
        /// nested property reads under the same lock do not deadlock.
        /// </summary>
        private object alock = new object();

        internal FilterOperators _operator = FilterOperators.Equal;
        internal LogicalOperators _logical = LogicalOperators.AND;
        internal DataColumn _dataColumnId = DataColumn.Undefined;
        internal byte[] _array = null;
        /// <summary>
        /// -1 marks no data yet; Text returns an empty string whenever Length is zero or less.
        /// </summary>
        internal int _length = -1;
        internal TypeVal _typeVal = TypeVal.STRING;
        internal string _name = "unknown";

        public int Length {
            get {
                lock (alock) {
                    return _length;
                }
            }

            set {
                lock (alock) {
                    _length = value;
                }
            }
        }

        public byte[] RawData {
            get {
                lock (alock) {
                    return _array;
                }
            }

            set {
                lock (alock) {
                    _array = value;
                }
            }
        }

        public BaseSQLEvent(DataColumn dataId) {
            lock (alock) {
                _dataColumnId = dataId;
            }
        }

        /// <summary>
        /// Leaves DataColumnID at Undefined.
        /// </summary>
        public BaseSQLEvent() {

        }

        public TypeVal VariableType {
            get { return _typeVal; }
        }

        public DataColumn DataColumnID {
            get { return _dataColumnId; }
        }

        public void SetData(int length, byte[] data) {
            Length = length;
            RawData = data;
        }


        public string SQLTraceCmd(int traceId, int eventid) {
            return "exec sp_trace_setevent " + traceId.ToString() + ", " + eventid.ToString() + ", " + ((int)_dataColumnId).ToString() + ", @on ";
        }

        public string Name {
            get {
                return _name;
            }
        }

        public string Text {
            get {
                string stringResult;

                lock (alock) {
                    stringResult = "";

                    // Only the STRING case passes Length on; the other cases read RawData from its
                    // start whatever Length is.
                    if (Length > 0) {
                        switch (VariableType) {
                            case TypeVal.STRING:
                                stringResult = EventUtil.GetDecodedUStringFromByte(RawData, 0, Length);
                                break;

                            case TypeVal.SYSTEMTIME:
                                EventUtil.SYSTEMTIME systemTime = EventUtil.ByteToDateTime(RawData);
                                // Pads month, day and time parts to two digits and milliseconds to
                                // three, giving year-MM-dd HH:mm:ss.fff.
                                stringResult = systemTime.Year.ToString() + "-" + systemTime.Month.ToString("00") + "-" + systemTime.Day.ToString("00") + " " +
                                            systemTime.Hour.ToString("00") + ":" + systemTime.Minute.ToString("00") + ":" + systemTime.Second.ToString("00") + "." + systemTime.Milliseconds.ToString("000");
                                break;

                            case TypeVal.INT32:
                                stringResult = BitConverter.ToInt32(RawData, 0).ToString();
                                break;

                            case TypeVal.INT64:
                                stringResult = BitConverter.ToInt64(RawData, 0).ToString();
                                break;

                            case TypeVal.HEX:
                                // Bytes 0x1A, 0x2B become "0x1A2B", because the dashes
                                // BitConverter puts between bytes are removed.
                                stringResult = "0x" + BitConverter.ToString(RawData).Replace("-", "");
                                break;

                            default:
                                break;
                        }
                    }
                    return stringResult;
                }
            }
        }       

    }
}
