/*
 * Abstract engine that binds to one database file by path and creates command runners for it;
 * callers can test for and renew a stale connection.
 */
using System;

namespace GarteTo.DataManager.DataLayer.Engine
{
    public abstract class SQLiteEngine : IDisposable
    {
        public abstract void ConnectToDatabase( string dbPath );

        public abstract void ResetConnection();

        public abstract ISQLiteCommandRunner CreateRunner();

        public abstract bool NeedResetConnection();

        public abstract void Dispose();
    }
}
