using SQLite;

namespace GarteTo.DataManager.DataLayer.Engine.SQLitePCLImpl
{
    /// <summary>
    /// Engine over one sqlite-net connection; every runner it creates shares that connection, so a
    /// transaction begun by one runner is seen by the others and nested ones become savepoints.
    /// </summary>
    public class SQLiteEnginePCL : SQLiteEngine
    {
        private SQLiteConnection _connection;
        private string _dbPath;

        /// <summary>
        /// Opening a connection creates the file; an empty file is a valid empty database.
        /// </summary>
        public static void CreateDatabaseFile( string fileName )
        {
            using ( new SQLiteConnection( fileName ) )
            {
            }
        }

        /// <summary>
        /// Dates are stored as ticks, which the runner's binder reads from the connection.
        /// </summary>
        public override void ConnectToDatabase( string dbPath )
        {
            _dbPath = dbPath;
            _connection = new SQLiteConnection( dbPath, SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create | SQLiteOpenFlags.FullMutex, true );
        }

        public override void ResetConnection()
        {
            Dispose();
            ConnectToDatabase( _dbPath );
        }

        /// <summary>
        /// A sqlite-net connection does not go stale, so it never needs a reset.
        /// </summary>
        public override bool NeedResetConnection()
        {
            return false;
        }

        public override ISQLiteCommandRunner CreateRunner()
        {
            return new SQLiteCommandRunnerPCL( _connection );
        }

        public override void Dispose()
        {
            if ( _connection != null )
            {
                _connection.Dispose();
                _connection = null;
            }
        }
    }
}
