/*
 * Applies a table-scheme change by building SQL through SQLiteCommandData and running each
 * statement on the runner the caller passes in. UpdateSchema picks create, drop or column change.
 * A column change appends columns in place, unless a storable column is removed; then it rebuilds
 * the table by rename, create, copy and drop. Non-nullable added columns are then backfilled with
 * default values.
 */
using System.Collections.Generic;
using System.Linq;
using GarteTo.DataManager.DataLayer.Engine;
using GarteTo.DataManager.Model.Data;
using GarteTo.DataManager.Model.Template;

namespace GarteTo.DataManager.DataLayer
{
	public class SQLiteTableSchemeUpdater
	{
		private SQLiteEngine _engine;

		public SQLiteTableSchemeUpdater(SQLiteEngine engine)
		{
			_engine = engine;
		}

		public void UpdateSchema(TableSchemeChanges changes, ISQLiteCommandRunner runner)
		{
			// Called before the switch, so every action, Remove included, gets a new GUID on the
			// scheme; any other action value does nothing more.
			changes.Scheme.GenerateNewGuid();
			switch (changes.Action)
			{
				case TableUpdateAction.Add:
					CreateTable(changes.Scheme, runner);
					break;
				case TableUpdateAction.Remove:
					DropTable(changes.Scheme.UniqueName, runner);
					break;
				case TableUpdateAction.Update:
					UpdateSchemaColumns(changes, runner);
					break;
			}
		}

		private void UpdateSchemaColumns(TableSchemeChanges changes, ISQLiteCommandRunner runner)
		{
			// Only removals force a rebuild; with none, each added storable column is appended to
			// the existing table in place.
			if (changes.RemovedColumns.GetStorableColumnsList().Count == 0)
			{
				foreach (var item in changes.AddedColumns.GetStorableColumnsList())
				{
					AddColumn(runner, changes.Scheme, item);
				}
			}
			else
				RecreateTableWithChanges(runner, changes);
		}

		private void RecreateTableWithChanges(ISQLiteCommandRunner runner, TableSchemeChanges changes)
		{
			var addedStorableColumns = changes.AddedColumns.GetStorableColumnsList();
			// For example "Orders" is renamed to "Orders_old"; a leftover table of that name is
			// dropped first, and that check runs on a separate engine runner rather than on
			// runner.
			var oldTableName = changes.Scheme.UniqueName + "_old";
			if (CheckTableExists(oldTableName))
				DropTable(oldTableName, runner);

			var renameCommand = SQLiteCommandData.BuildRenameTableCommand(changes.Scheme.UniqueName, oldTableName);
			runner.ExecuteCommand(renameCommand);

			// Create
			var createCommand = SQLiteCommandData.BuildCreateTableCommand(changes.Scheme);
			// Built from the updated scheme, so it already has the added columns and lacks the
			// removed ones.
			runner.ExecuteCommand(createCommand);

			// Copy
			var columnUniqueNames = changes.Scheme.Columns
				.GetStorableColumnsList()
				.Where(x => !addedStorableColumns.Contains(x))
				.Select(x => x.UniqueName)
				.ToList();

			// The copied columns are the new scheme's columns minus the added ones, which the old
			// table lacks, plus GUID, timestamp and, for child tables, parent id. For example old
			// a,b,c with b removed and d added gives a,c,guid,timestamp.
			columnUniqueNames.Add(TableScheme.GuidColumnName);
			columnUniqueNames.Add(TableScheme.TimestampColumnName);
			if (changes.Scheme.IsChildTable)
			{
				columnUniqueNames.Add(TableScheme.ParentIdColumnName);
			}

			if (columnUniqueNames.Count > 0)
			{
				var copyCommand = SQLiteCommandData.BuildCopyFromTableToTableCommand(oldTableName, changes.Scheme.UniqueName, columnUniqueNames);
				runner.ExecuteCommand(copyCommand);
			}
			// Drop
			var dropCommand = SQLiteCommandData.BuildDropTableCommand(oldTableName);
			runner.ExecuteCommand(dropCommand);
			// Update
			var addedNotNullColumns = addedStorableColumns.Where(x => !x.MetaType.IsNullable).ToList();

			// Added NOT NULL columns received no copied values, so defaults are written into them
			// after the rebuild.
			if (addedNotNullColumns.Count > 0)
			{
				var updateCommand = SQLiteCommandData.BuildUpdateColumnWithDefaultValues(addedNotNullColumns, changes.Scheme);
				runner.ExecuteCommand(updateCommand);
			}
		}

		private void AddColumn(ISQLiteCommandRunner runner, TableScheme scheme, Column item)
		{
			var command = SQLiteCommandData.BuildAlterTableAndAddColumnCommand(item, scheme);
			runner.ExecuteCommand(command);
			// For a non-nullable column, existing rows are backfilled right after the ALTER TABLE.
			if (item.MetaType.IsNullable == false)
			{
				var updateCommand = SQLiteCommandData.BuildUpdateColumnWithDefaultValues(new List<Column> { item }, scheme);
				runner.ExecuteCommand(updateCommand);
			}
		}

		public void DropTable(string uniqueTableName, ISQLiteCommandRunner runner)
		{
			var command = SQLiteCommandData.BuildDropTableCommand(uniqueTableName);
			runner.ExecuteCommand(command);
		}

		public void CreateTable(TableScheme scheme, ISQLiteCommandRunner runner)
		{
			var command = SQLiteCommandData.BuildCreateTableCommand(scheme);
			runner.ExecuteCommand(command);
		}

		public bool CheckTableExists(string uniqueTableName)
		{
			// Uses its own short-lived runner and returns whether the existence query yields a
			// row.
			using (var runner = _engine.CreateRunner())
			{
				var command = SQLiteCommandData.BuildCheckTableExistsCommand(uniqueTableName);
				return runner.CheckRowExists(command);
			}
		}

		public void CreateJournalTableIfNotExist()
		{
			using (var runner = _engine.CreateRunner())
			{
				var createCommand = SQLiteCommandData.BuildCreateJournalTableIfNotExistCommand();
				runner.ExecuteCommand(createCommand);
			}
		}

		public void CreatePatchesTableIfNotExist()
		{
			using (var runner = _engine.CreateRunner())
			{
				var createCommand = SQLiteCommandData.BuildCreatePatchesTableIfNotExistCommand();
				runner.ExecuteCommand(createCommand);
			}
		}

		public void CreateTemplateJournalTableIfNotExist()
		{
			using (var runner = _engine.CreateRunner())
			{
				var createCommand = SQLiteCommandData.BuildCreateTemplateJournalTableIfNotExistCommand();
				runner.ExecuteCommand(createCommand);
			}
		}
	}
}
