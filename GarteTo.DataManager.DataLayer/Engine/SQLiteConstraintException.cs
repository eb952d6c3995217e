using System;

namespace GarteTo.DataManager.DataLayer.Engine
{
    /// <summary>
    /// A SQLite command that broke a table constraint.
    /// </summary>
    public class SQLiteConstraintException : SQLiteCommonException
    {
        public SQLiteConstraintException( string message, Exception innerException )
            : base( message, innerException )
        {
        }
    }
}
