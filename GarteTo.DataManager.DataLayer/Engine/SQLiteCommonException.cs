using System;

namespace GarteTo.DataManager.DataLayer.Engine
{
    /// <summary>
    /// A failed SQLite command; the inner exception, when there is one, is the driver's error.
    /// </summary>
    public class SQLiteCommonException : Exception
    {
        public SQLiteCommonException( string message, Exception innerException )
            : base( message, innerException )
        {
        }
    }
}
