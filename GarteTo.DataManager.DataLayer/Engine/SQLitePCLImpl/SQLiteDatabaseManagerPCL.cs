/*
 * SQLitePCL-backed database manager: it passes the system table location to the base class,
 * returns SQLiteEnginePCL engines, and creates new database files through SQLiteEnginePCL's static
 * helper.
 */
using GarteTo.DataManager.DataLayer.Engine;

namespace GarteTo.DataManager.DataLayer.Engine.SQLitePCLImpl
{
    //creates SQLiteEnginePCL instances
    public class SQLiteDatabaseManagerPCL : SQLiteDatabaseManager
    {
        public SQLiteDatabaseManagerPCL( string systemTableLocation )
            : base( systemTableLocation )
        {
        }

        public override SQLiteEngine CreateEngine()
        {
            return new SQLiteEnginePCL();
        }

        public override void CreateDatabaseFile( string fileName )
        {
            SQLiteEnginePCL.CreateDatabaseFile( fileName );
        }
    }
}
