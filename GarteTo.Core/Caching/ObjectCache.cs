/*
 * Keeps string-keyed objects in memory behind one lock, with a shortcut to the record most
 * recently stored or read. GetValue checks the cache and can validate a hit. On a miss or a
 * rejected hit, it runs the retriever and stores the result through CacheValue, which then calls
 * CheckOverflow. When MaxRecords is positive, CheckOverflow evicts the records inserted first
 * until the summed measure of all values fits. The default measure weighs each value as 1, so the
 * limit becomes a record count.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace GarteTo.Core.Caching
{
	public class ObjectCache<T> where T: class
	{
		private class CacheRecord
		{
			public string Key { get; set; }
			public T Object { get; set; }
			public long Order { get; set; }
		}

		/// <summary>
		/// Static, so one lock is shared by every cache instance with the same T. Monitor locks are
		/// reentrant, so CheckOverflow can lock again inside CacheValue.
		/// </summary>
		private static readonly object _syncRoot = new object();

		private readonly Dictionary<string, CacheRecord> _recordsCache = new Dictionary<string, CacheRecord>();
	    /// <summary>
	    /// Shortcut to the last stored or read record. It must be nulled whenever its key leaves
	    /// the dictionary, or lookups would keep returning the removed value.
	    /// </summary>
	    private CacheRecord _lastGottenRecord;
	    private long _storedCount;
		private string _name = "";
        private Func<T, int> _measure;
        private int _maxRecords;

    	public string Name 
		{
			get { return _name; }
		}

        public int MaxRecords
        {
            get
            {
                return _maxRecords;
            }
            set 
            {
                _maxRecords = value;
            }
        }

        public ObjectCache(string name)
            : this(name, x => 1)
        {
        }

        public ObjectCache(string name, Func<T, int> measure)
        {
            _name = name;
            _measure = measure;
        }

		public bool TryGetValue(string key, out T value)
		{
			return InternalTryGetValue(key, out value);	
		}

		private bool InternalTryGetValue(string key, out T value)
		{
			lock(_syncRoot)
			{
				CacheRecord record = null;
			    if (_lastGottenRecord != null && _lastGottenRecord.Key == key)
			    {
			        record = _lastGottenRecord;
                    value = record.Object;
                    return true;
			    }

                if (_recordsCache.TryGetValue(key, out record))
                {
                    _lastGottenRecord = record;
                    value = record.Object;
                    return true;
                }

				value = null;
				return false;
			}
		}

	    public T GetValue(string key, Func<T> valueRetriever)
	    {
	        return GetValue(key, x => true, valueRetriever);
	    }

		public T GetValue(string key, Func<T,bool> validatar, Func<T> valueRetriever)
		{
			T value;
			if (InternalTryGetValue(key, out value) && validatar(value))
			    return value;

            // Runs outside the lock, so concurrent misses on one key may each call the retriever,
            // and the last CacheValue wins.
            value = valueRetriever();
			CacheValue(key, value);
			return value;
		}

        public void Clear()
        {
            lock(_syncRoot)
            {
                _recordsCache.Clear();
                _lastGottenRecord = null;
            }
        }

    	public void CacheValue(string key, T value)
		{
			lock(_syncRoot)
			{
				CacheRecord record = null;
				_recordsCache.TryGetValue(key, out record);

				if (record == null)
				{
					record = new CacheRecord();
					record.Key = key;
					record.Object = value;
					// Replacing a value keeps its original Order, so eviction follows first
					// insertion, not recent use.
					record.Order = _storedCount++;
					_recordsCache[key] = record;
				}
				else
				{
					record.Key = key;
					record.Object = value;
				}

				_lastGottenRecord = record;
				CheckOverflow();
			}
		}

    	public void CheckOverflow()
        {
            lock(_syncRoot)
            {
                var totalRecords = MeasureItems();

                if ((_maxRecords > 0) && (totalRecords > _maxRecords))
                {
                    var keys = _recordsCache
                                .OrderBy(p => p.Value.Order)
                                .Select(p => new { key = p.Key, value = p.Value.Object })
                                .ToList();
                    int i = 0;
                    // Evicts the records stored first until the total fits: at weight 1 each with
                    // MaxRecords 3, four records lose one.
                    for (; totalRecords > _maxRecords && i < keys.Count; i++)
                    {
                        // With weights 2, 2, 2 and MaxRecords 3, the total 6 drops to 4 and then
                        // to 2, so the first two records go.
                        totalRecords -= _measure(keys[i].value);
                    }

                    for (int j = 0; j < i; j++)
                    {
                        _recordsCache.Remove(keys[j].key);
                    }
                    // Clears the shortcut if eviction removed its record, so TryGetValue cannot
                    // return an evicted value.
                    if (_lastGottenRecord != null && !_recordsCache.ContainsKey(_lastGottenRecord.Key))
                        _lastGottenRecord = null;
                }
            }
        }

        private int MeasureItems()
        {
            return _recordsCache.Values.ToArray().Sum(v => MeasureItem(v.Object));
        }
        
        private int MeasureItem(T t)
        {
            return _measure(t);
        }

        private IEnumerable<string> GetOldRecordsKeys(int oldRecordsCount)
        {
            return _recordsCache.Take(oldRecordsCount).Select(p => p.Key);
        }

		public void RemoveValue(string key)
		{
			lock(_syncRoot)
			{
				if (_lastGottenRecord != null && _lastGottenRecord.Key.StartsWith(key))
				{
					_lastGottenRecord = null;
				}
				// Removes by prefix: every key that starts with key is passed on, and an empty key
				// matches them all.
				_recordsCache.RemoveAll(_recordsCache.Select(x => x.Key).Where(x => x.StartsWith(key)));
			}
		}
	}
}
