/*
 * Keeps logger records in ascending timestamp order, at most one per timestamp, in a SortedList
 * keyed by each record's DateTime. Adding a record whose timestamp is already present is silently
 * ignored, so the first one wins. Lookups by position and by timestamp, the key list and
 * enumeration all follow the same sorted order.
 */
using System;
using System.Collections.Generic;
namespace DiverOffice.BL
{
    
    
    /// <summary>
    ///  extends: &lt;none&gt;
    /// </summary>
    public class LoggerRecordCollection
    {
        #region Fields
        private SortedList<DateTime, LoggerRecord> m_records;
        #endregion Fields

        #region constructor
        public LoggerRecordCollection()
        {
            this.m_records = new SortedList<DateTime, LoggerRecord>();
        }

        /// <summary>
        /// Copies each record with the LoggerRecord copy constructor. With a null argument the list
        /// is never created, so every later call on the new collection throws a
        /// NullReferenceException.
        /// </summary>
        public LoggerRecordCollection(LoggerRecordCollection loggerRecordCollection)
        {
            if (loggerRecordCollection == null)
            {
                return;
            }

            this.m_records = new SortedList<DateTime, LoggerRecord>();

            foreach (LoggerRecord item in loggerRecordCollection)
            {
                if (!this.m_records.ContainsKey(item.DateTime))
                {
                    this.m_records.Add(item.DateTime, new LoggerRecord(item));
                }
            }
        }

        #endregion constructor

        #region privates methods
        /// <summary>
        /// A second record with an existing timestamp is dropped without notice.
        /// </summary>
        public void Add(LoggerRecord loggerRecord)
        {
            if (!this.m_records.ContainsKey(loggerRecord.DateTime))
            {
                this.m_records.Add(loggerRecord.DateTime, loggerRecord);
            }
        }

        public void Remove(DateTime dateTime) 
        {
            if (this.m_records.ContainsKey(dateTime))
            {
                this.m_records.Remove(dateTime);
            }
        }
        
        /// <summary> returns records sorted by the datetime </summary>
        public IEnumerator<LoggerRecord> GetEnumerator()
        {
            // No IEnumerable is implemented; foreach works through this public GetEnumerator.
            // Changing the collection during the loop makes the underlying SortedList throw.
            foreach (LoggerRecord item in this.m_records.Values)
            {
                yield return item;
            }
        }

        /// <summary> Gets the record by index.
        /// <para>records is by DateTime sorted</para></summary>
        /// <exception cref="ArgumentOutOfRangeException">Index was out of range.</exception> 
        public LoggerRecord this[int index] 
        {
            // Position 0 is the earliest record.
            get { return this.m_records.Values[index]; }
        }
        
        public bool Contains(DateTime dateTime)
        {
            return this.m_records.ContainsKey(dateTime);
        }
        #endregion private methods

        #region properties
        public int Count
        {
            get { return this.m_records.Count; }
        }
        
        /// <summary> is readonly, returns null if the record does not exist </summary>
        public LoggerRecord this[DateTime dateTime]
        {
            get
            {
                // A missing timestamp raises KeyNotFoundException in the SortedList, which is
                // turned into null here.
                try { return this.m_records[dateTime]; }
                catch { return null; }
            }
        }

        public IList<DateTime> Keys 
        {
            // The SortedList's own read-only key list, in ascending order.
            get { return this.m_records.Keys; }
        }

        /// <summary>sorted </summary>
        public DateTime FirstKey
        {
            // Throws ArgumentOutOfRangeException when the collection is empty; the same holds for
            // LastKey.
            get { return this.m_records.Keys[0]; } // speed optimized
        }

        /// <summary>sorted </summary>
        public DateTime LastKey
        {
            get { return this.m_records.Keys[this.Keys.Count - 1]; } // speed optimized
        }

        #endregion properties

        #region public methods
        public void Clear()
        {
            this.m_records.Clear();
        }

        #endregion public methods
    }
}
