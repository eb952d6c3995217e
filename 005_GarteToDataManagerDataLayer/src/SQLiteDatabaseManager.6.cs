using GarteTo.DataManager.Model;

namespace GarteTo.DataManager.DataLayer
{
    public abstract partial class SQLiteDatabaseManager : DatabaseManager
    {
    }
}
