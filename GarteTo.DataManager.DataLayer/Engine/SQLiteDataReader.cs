/*
 * Abstract reader over a query result: callers call Read, fetch values by column index or name,
 * and Dispose the reader when done.
 */
using System;

namespace GarteTo.DataManager.DataLayer.Engine
{
    public abstract class SQLiteDataReader : IDisposable
    {
        public abstract bool Read();

        public abstract object this[ int index ]
        {
            get;
        }

        public abstract object this[ string name ]
        {
            get;
        }

        public abstract int FieldCount
        {
            get;
        }

        public abstract void Dispose();
    }
}
