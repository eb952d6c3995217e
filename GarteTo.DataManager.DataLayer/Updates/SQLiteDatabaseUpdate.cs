using System;
using GarteTo.DataManager.DataLayer.Engine;
using GarteTo.DataManager.Model.Template;

namespace GarteTo.DataManager.DataLayer.Updates
{
    public abstract class SQLiteDatabaseUpdate
    {
        public abstract void ApplyUpdate(SQLiteEngine engine, ISQLiteCommandRunner runner, Template template);

        public abstract string Guid { get; }
        public abstract UpdateTarget UpdateTarget { get; }

        protected bool CheckColumnExists(string tableUniqueName, string name, ISQLiteCommandRunner runner)
        {
            // An empty type turns off the type match, leaving only the name check.
            return CheckColumnExists(tableUniqueName, name, String.Empty, runner);
        }

        /// <summary>
        /// Returns true when a column has the given name and, if a type is given, that type. The
        /// comparison ignores the case of the type but not of the name.
        /// </summary>
        protected bool CheckColumnExists(string tableUniqueName, string name, string type, ISQLiteCommandRunner runner)
        {
            var lower = type.ToLower();

            var pragma = SQLiteCommandData.BuildPragmaCommand(tableUniqueName);
            using (var reader = runner.ExecuteReader(pragma))
            {
                while (reader.Read())
                {
                    if (((string) reader["name"] == name) &&
                        (string.IsNullOrEmpty(lower) ||
                         Convert.ToString(reader["type"]).ToLower() == lower))
                        return true;
                }
            }
            return false;
        }
    }

    public class SQLiteExpressionNameColumnUpdate : SQLiteDatabaseUpdate
    {
        public override string Guid
        {
            get { return DataVersionInfo.TemplateExpressionColumnUpdateVersion; }
        }

        public override UpdateTarget UpdateTarget
        {
            get { return UpdateTarget.DBLevelSystemTables; }
        }

        public override void ApplyUpdate(SQLiteEngine engine, ISQLiteCommandRunner runner, Template template)
        {
            // Skipping when the text column already exists lets this update run more than once
            // without failing.
            if (CheckColumnExists("tblTemplatesJournal", "clmnExpressionUniqueName", "text", runner))
                return;
            
            var command = SQLiteCommandData.BuildAddExpressionUniqueNameColumn();
            runner.ExecuteCommand(command);
        }
    }

    /// <summary>
    /// Adds one text column to the template journal; the stored-filter column came with the
    /// TemplateStoredFunctionColumn version and the Element1/2/3 columns with their own versions.
    /// </summary>
    public class SQLiteTemplateJournalColumnUpdate : SQLiteDatabaseUpdate
    {
        private readonly string _guid;
        private readonly string _columnName;

        public SQLiteTemplateJournalColumnUpdate(string guid, string columnName)
        {
            _guid = guid;
            _columnName = columnName;
        }

        public override string Guid
        {
            get { return _guid; }
        }

        public override UpdateTarget UpdateTarget
        {
            get { return UpdateTarget.DBLevelSystemTables; }
        }

        public override void ApplyUpdate(SQLiteEngine engine, ISQLiteCommandRunner runner, Template template)
        {
            if (CheckColumnExists(SQLiteScheme.TemplatesJournalTableName, _columnName, runner))
                return;

            runner.ExecuteCommand(SQLiteCommandData.BuildAddNewTemplateJournalColumnCommand(_columnName));
        }
    }

    /// <summary>
    /// Adds the timestamp column to each data table of the template.
    /// </summary>
    public class SQLiteTimestampColumnUpdate : SQLiteDatabaseUpdate
    {
        public override string Guid
        {
            get { return DataVersionInfo.DataTimestampUpdateVersion; }
        }

        public override UpdateTarget UpdateTarget
        {
            get { return UpdateTarget.TemplateTables; }
        }

        public override void ApplyUpdate(SQLiteEngine engine, ISQLiteCommandRunner runner, Template template)
        {
            foreach (var scheme in template.Schemes)
            {
                if (!CheckColumnExists(scheme.UniqueName, TableScheme.TimestampColumnName, runner))
                    runner.ExecuteCommand(SQLiteCommandData.BuildAlterTableAndAddTimestampColumnCommand(scheme));
            }
        }
    }
}
