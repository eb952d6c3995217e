/*
 * Puts an in-memory cache of loaded tables in front of the SQLite database manager. Each table is
 * keyed by its table name and parent row id. Row adds, removals and updates are written to the
 * database and also applied to any cached copy. Opening another database, changing structure or
 * forms, and table modifications all drop entries, so the next GetTable call reloads them.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using GarteTo.Core.Caching;
using GarteTo.DataManager.DataLayer.Engine.SQLitePCLImpl;
using GarteTo.DataManager.Model;
using GarteTo.DataManager.Model.Data;
using GarteTo.DataManager.Model.Template;

namespace GarteTo.DataManager.DataLayer
{
	public class CachedSQLiteDBManager : SQLiteDatabaseManagerPCL
	{
		private ObjectCache<TableCacheWrap> tableCache;

		public override void ClearCache()
		{
			tableCache.Clear();
		}

		public override void ClearCacheFor(string tableUniqueName, string parentRowId)
		{
			tableCache.RemoveValue(GetCacheId(tableUniqueName, parentRowId));
		}

		public CachedSQLiteDBManager(string systemTableLocation)
			: base(systemTableLocation)
		{
			// Each entry is sized by its row count, capped at 1000: a table of 20 rows counts 20,
			// and one of 3000 rows counts 1000.
			this.tableCache = new ObjectCache<TableCacheWrap>("TableCache", x => Math.Min(x.Table.Rows.Count, 1000));
			tableCache.MaxRecords = 5000;
		}

		#region Database Management
		protected bool CheckDbIsOpened(string databaseUniqueName)
		{
			return CurrentDatabase != null && CurrentDatabase.UniqueName == databaseUniqueName;
		}

		public override void OpenDatabase(string databaseUniqueName)
		{
			lock (DatabaseManager.locker)
			{
				// Reopening the database that is already open keeps the cache. Switching databases
				// must clear it, because the keys do not include a database name.
				if (CheckDbIsOpened(databaseUniqueName))
					return;

				ClearCache();
				base.OpenDatabase(databaseUniqueName);
			}
		}

		public override void UpdateEditForm(string uniqueTableName, EditForm editForm)
		{
			// The cached tables may reflect the old form, so they are all dropped.
			ClearCache();
			base.UpdateEditForm(uniqueTableName, editForm);
		}
		#endregion

		#region Data
		public override void AddDataRow(DataRow data, bool addJournalRecord)
		{
			TableCacheWrap cache;
			// The row is appended only to a table that is already cached. Otherwise the next
			// GetTable call loads it from the database.
			if (tableCache.TryGetValue(GetCacheId(data), out cache))
				cache.Table.Rows.Add(data);
			tableCache.CheckOverflow();
			base.AddDataRow(data, addJournalRecord);
		}

		public override void RemoveDataRow(DataRow data)
		{
			base.RemoveDataRow(data);
			TableCacheWrap cache;
			if (tableCache.TryGetValue(GetCacheId(data), out cache))
				cache.Table.Rows.Remove(data);
		}

		public override void RemoveTable(string databaseUniqueName, string uniqueTableName)
		{
			base.RemoveTable(databaseUniqueName, uniqueTableName);
			// The key with an empty parent row id is a prefix of the table's every key, and
			// RemoveValue drops every key it starts, so the entries under parent rows go too.
			tableCache.RemoveValue(GetCacheId(uniqueTableName, string.Empty));
		}

		protected override void OnTablesModified(IEnumerable<string> tables)
		{
			base.OnTablesModified(tables);
			// Drops each modified table's entries so that later reads reload them.
			foreach (var tableName in tables)
				tableCache.RemoveValue(GetCacheId(tableName, string.Empty));
		}

		#endregion

		#region Setting
		public override void UpdateTableViewSettings(string databaseUniqueName, string uniqueTableName, TableViewSettings tableViewSettings)
		{
			base.UpdateTableViewSettings(databaseUniqueName, uniqueTableName, tableViewSettings);

			TableCacheWrap cache;
			// A null parentRowId formats to the same key as an empty one, "Table:", so only the
			// top-level cached table gets the new view.
			if(tableCache.TryGetValue(GetCacheId(uniqueTableName, null), out cache))
			{
				var scheme = cache.Table.Scheme;
				// A slot is needed before the first view can be replaced.
				if (scheme.TableViews.Count == 0)
					scheme.TableViews.Add(new TableViewSettings());
				scheme.TableViews[0] = tableViewSettings;
			}
		}
		#endregion

		protected override EntityDescriptor CreateDatabaseStructure(DatabaseSettings databaseSettings, Template sourceTemplate)
		{
			ClearCache();
			return base.CreateDatabaseStructure(databaseSettings, sourceTemplate);
		}

		public override EntityDescriptor AttachDatabase(DatabaseSettings databaseSettings)
		{
			ClearCache();
			return base.AttachDatabase(databaseSettings);
		}

		#region Caching
		/// <summary>
		/// Records whether the cached table was loaded with its relations filled.
		/// </summary>
		private class TableCacheWrap
		{
			public Table Table { get; set; }
			public bool RelationsFilled { get; set; }
		}

		protected override Table GetTable(string tableUniqueName, string parentRowId, bool fillRelations)
		{
			// A cached entry is reused unless relations are requested and it was loaded without
			// them. For example, an entry cached with fillRelations false is rebuilt when a call
			// passes true.
			return tableCache.GetValue(
				GetCacheId(tableUniqueName, parentRowId),
				x => !fillRelations || x.RelationsFilled,
				() => new TableCacheWrap
				{
					Table = base.GetTable(tableUniqueName, parentRowId, fillRelations),
					RelationsFilled = fillRelations
				}).Table;
		}

		private string GetCacheId(DataRow row)
		{
			return GetCacheId(row.Table.Scheme.UniqueName, row.ParentRowId);
		}

		private string GetCacheId(string tableUniqueName, string parentRowId)
		{
			// For example, table "Orders" with parent row "42" gives "Orders:42".
			return string.Format("{0}:{1}", tableUniqueName, parentRowId);
		}
		#endregion

		public override void UpdateDataRow(DataRow data, IEnumerable<string> modifiedFields)
		{
			TableCacheWrap cache;
			if (tableCache.TryGetValue(GetCacheId(data), out cache))
			{
				// Only columns loaded in both rows and listed in modifiedFields are copied into
				// the cached row.
				var row = cache.Table.Rows.FirstOrDefault(p => p.RowId == data.RowId);
				if (row != null)
					foreach (var column in row.Columns.GetColumnsToBeLoadedList().Select(p => p.UniqueName)
						.Intersect(data.Columns.GetColumnsToBeLoadedList().Select(p => p.UniqueName))
						.Where(x => modifiedFields.Contains(x)))
					{
						//Так надо, представления свойств не сохраняются в колонку
						var oldMetaValue = row[column];
						var newMetaValue = data[column];

						// The new value is saved to its elementary form and then loaded through
						// the cached column's own meta type.
						row[column] = oldMetaValue.MetaType.LoadFromElementaryType(
							newMetaValue.MetaType.SaveToElementaryType(newMetaValue));
					}
			}
			// The cached copy is updated first, and then the change is written to the database.
			base.UpdateDataRow(data, modifiedFields);
		}
	}
}
