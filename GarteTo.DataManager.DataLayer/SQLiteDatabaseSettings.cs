/*
 * Keeps SQLite settings as a file path on top of the shared caption and unique name, plus string
 * keys that match those property names.
 */
using GarteTo.DataManager.Model;

namespace GarteTo.DataManager.DataLayer
{
    public class SQLiteDatabaseSettings : DatabaseSettings
    {
        private string _path;
        public string DatabasePath
        {
            get => _path;
            set => _path = value;
        }

        /// <summary>
        /// Returns a new instance with the path, caption and unique name set from this one, so
        /// setting them on the copy leaves this instance as it was.
        /// </summary>
        public override DatabaseSettings Clone()
        {
            return new SQLiteDatabaseSettings()
            {
                DatabasePath = DatabasePath,
                DatabaseCaption = DatabaseCaption,
                UniqueName = UniqueName
            };
        }
    }

    /// <summary>
    /// Each value spells a property name; DatabaseUniqueName maps to "UniqueName".
    /// </summary>
    public class SQLiteDatabaseSettingsNames
    {
        public const string DatabaseCaption = "DatabaseCaption";
        public const string DatabaseUniqueName = "UniqueName";
        public const string DatabasePath = "DatabasePath";
    }
}
