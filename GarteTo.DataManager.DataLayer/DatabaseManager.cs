/*
 * Defines an abstract database manager whose storage work is left to subclasses. Its concrete
 * helpers follow one pattern: open the named database, edit the in-memory
 * CurrentDatabase.Template, then save it through UpdateTemplate with a descriptor naming the
 * action and element. Those helpers run under a single static lock shared by every instance, so
 * opening a database and editing its template happen as one step. The file also provides extension
 * methods that turn foreign-key actions, meta types and values into SQLite SQL text, a
 * stored-template descriptor that keeps its template as a blob, and an iterator over a SQLite data
 * reader.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GarteTo.DataManager.Model;
using GarteTo.DataManager.Model.Data;
using GarteTo.DataManager.Model.MetaTypes;
using GarteTo.DataManager.Model.Template;
using IDatabaseManagerCore = GarteTo.DataManager.Model.Data.IDatabaseManagerCore;
using Template = GarteTo.DataManager.Model.Template;

namespace GarteTo.DataManager.DataLayer
{
	/// <summary>
	/// Most members are abstract. The concrete ones below are built only from those abstract
	/// members plus the shared lock, so a subclass supplies storage and gets the caption, create
	/// and remove helpers for free.
	/// </summary>
	public abstract class DatabaseManager : IDatabaseManager
	{
		#region IDatabaseManager API
	
		// 1st, methods already declared in the base interface
				
		public abstract void AddDataRow(string databaseUniqueName, DataRow data, bool addJournalRecord, long timestamp);
		/// <summary>
		/// The one-argument AddDataRow overload further down calls this with addJournalRecord set
		/// to true.
		/// </summary>
		public abstract void AddDataRow(DataRow data, bool addJournalRecord);
		public abstract Table AddTable(string databaseName, TableScheme scheme);
		public abstract void UpdateTable(string uniqueName, string parentId);

		public abstract EntityDescriptor AttachDatabase(DatabaseSettings databaseSettings);
		public abstract EntityDescriptor CreateDatabase(DatabaseSettings databaseSettings);
        public abstract EntityDescriptor CreateDatabaseWithDefaultStructure(DatabaseSettings databaseSettings);
		public abstract EntityDescriptor CreateDatabaseWithTemplate(DatabaseSettings databaseSettings, Template.Template template);

		/// <summary>
		/// The locked helpers read this right after calling OpenDatabase. They therefore rely on
		/// OpenDatabase making the named database current before the next line runs.
		/// </summary>
		public abstract DataBase CurrentDatabase { get; }
		public abstract void DeleteDatabase(string databaseUniqueName);
		public abstract Table GetTable(string tableUniqueName, string parentRowId);
		public abstract Table GetFullTable(string databaseUniqueName, string tableUniqueName);
		public abstract EntityDescriptor[] GetDatabasesList();
        public abstract EntityDescriptor[] GetColumnDescriptors(string databaseUniqueName, string uniqueTableName);
		public abstract EntityDescriptor[] GetTableDescriptors(string databaseUniqueName);
		public abstract void OpenDatabase(string databaseUniqueName);
		public abstract void RemoveDataRow(DataRow data);

		public abstract void UpdateDataRow(DataRow data, IEnumerable<string> modifiedFields);

		public abstract void UpdateTemplate(string dbUniqueName, string modifiedTableUniqueName, Template.Template newTemplate, bool formsChanged);
        public abstract void UpdateTemplate(string databaseUniqueName, Template.Template newTemplate, IEnumerable<UpdateDescriptor> updateDescriptors);
        public abstract Template.Template GetTemplate(string dbUniqueName);
		
        public abstract void UpdateEditForm(string tableName, EditForm editForm);
		public abstract void UpdateTableViewSettings(string databaseUniqueName, string tableName, TableViewSettings tableViewSettings);
        public abstract T ReadFieldValue<T>(IDataRow row, string columnName);
        public abstract T ReadFieldValue<T>(string databaseUniqueName, IDataRow row, string columnUniqueName);
        public abstract void WriteFieldValue(string databaseUniqueName, IDataRow row, string columnName, object value, bool addJournalRecord);

        public abstract StoredTemplateDescriptor AddStoredTemplate(string name, Template.Template template);
        public abstract void RemoveStoredTemplate(StoredTemplateDescriptor template);
        /// <summary>
        /// AddDemoBase calls this once per demo base, passing the base's Name as the caption and
        /// its fixed prefix.
        /// </summary>
        protected abstract DatabaseSettings CreateDefaultDatabaseSettings(DatabaseSettings databaseSettings, string caption, string prefix);
        public abstract DataBase LoadDatabaseInfo(string databaseUniqueName);
        public abstract void RenameDatabase(string dbUniqueName, string name);
	    public abstract void RenameStoredTemplate(StoredTemplateDescriptor templateDescriptor, string name);
        public abstract DatabaseSettings[] LoadBasesSettings();

        public abstract void UpdateBasesSettings(DatabaseSettings[] modifiedSettings);
        public abstract void Dispose();
        public abstract bool CheckDatabaseExists(string uniqueName);
        public abstract void RemoveTable(string databaseUniqueName, string uniqueTableName);
        public abstract string[] FindTablesWithRelationToRecord(string tableUniqueName, string rowId);
        public abstract void UpdateRelations(DataRow row);
        public abstract void UpdateRelations(Table table);
		public abstract string GetParameterValue(string dbUniqueName, string parameterName);
        protected abstract string GetSystemParameterValue(string parameterName);
        protected abstract void SetSystemParameterValue(string parameterName, string parameterValue);
        public abstract void FixExistingBases(Action<double> progressCallback);
        public abstract List<DatabaseJournalRecord> GetInternalJournalRecords(string databaseUniqueName, long lastSyncMoment);
        public abstract List<DatabaseTemplateJournalRecord> GetInternalTemplateJournalRecords(string databaseUniqueName, long lastSyncMoment);
        public abstract List<object> GetRawFieldValues(string databaseUniqueName, string tableUniqueName,
            List<string> columnsList, string recordGuid);
        public abstract object GetRawFieldValue(string databaseUniqueName, string tableUniqueName, string columnUniqueName, string recordGuid);
        public abstract object GetRawFieldValue(string databaseUniqueName, string tableUniqueName, string columnUniqueName, string recordGuid, int limit);
        public abstract void AddApplyedPatchGuid(string databaseUniqueName, string guid);
        public abstract List<string> GetApplyedPatchesList(string databaseUniqueName);
        public abstract bool CheckRecordExist(string databaseUniqueName, string tableUniqueName, string recordGuid);
        public abstract void AddRecord(string databaseUniqueName, string tableUniqueName, string recordGuid, Dictionary<string, object> fieldValues, long timeStamp, ITransaction transaction);
        public abstract void RemoveRecord(string databaseUniqueName, string tableUniqueName, string recordGuid, long timeStamp, ITransaction transaction);
        public abstract void UpdateRecord(string databaseUniqueName, string tableUniqueName, string recordGuid, Dictionary<string, object> fieldValues, long timeStamp, ITransaction transaction);
        public abstract bool IsRecordDeleted(string databaseUniqueName, string tableUniqueName, string recordGuid);
        public abstract long GetLocalExpressionTimestamp(string databaseUniqueName, string tableUniqueName, string expressionUniqueName);
        public abstract long GetLocalFieldTimestamp(string databaseUniqueName, string tableUniqueName,
            string recordGuid, string columnUniqueName);
        public abstract long GetLocalColumnTimestamp(string databaseUniqueName, string tableUniqueName, string columnUniqueName);
        public abstract long GetLocalTableTimestamp(string databaseUniqueName, string tableUniqueName);    
        public abstract long GetLocalFormTimestamp(string databaseUniqueName, string schemeUniqueName);
        public abstract void ClearCache();
        public abstract void ClearCacheFor(string tableUniqueName, string parentId);
        public abstract List<BrokenReferenceDescriptor> GetBrokenReferencesGuids(string databaseUniqueName,
            string tableUniqueName, string columnUniqueName, string relatedTableUniqueName);
	    public abstract IIterator<DatabaseJournalRecord> GetJournalIterator(string databaseUniqueName);
	    public abstract long GetJournalRecordsCount(string databaseUniqueName);
	    public abstract IJournalRecordsLoader GetJournalLoader();
        public abstract void DeleteInactiveJournalRecords(string databaseUniqueName);
        public abstract void ApplyChanges(string databaseUniqueName, List<TableSchemeChanges> changes,
            Template.Template modifiedTemplate);
        public abstract void AddTemplateJournalRecord(string databaseUniqueName, DatabaseTemplateJournalRecord databaseTemplateJournalRecord);
	    public abstract void RequestFieldStates(List<FieldStateRequest> fields);
	    public abstract void UpdateStoredFilter(string databaseUniqueName, string tableUniqueName, string filterUniqueName,
	        ElementChangedAction action, GarteTo.DataManager.Model.Template.Template template);
	    public abstract long GetLocalFilterTimestamp(string databaseUniqueName, string tableUniqueName, string filterUniqueName);
	    public abstract long GetTableItemCount(string uniqueName);
	    public abstract long GetLocalDatabaseIconTimestamp(string databaseUniqueName);
	    public abstract long GetLocalTimestamp(string databaseUniqueName, string element1UniqueName, string element2UniqueName,
	        string element3UniqueName);
	    public abstract long GetLocalTimestamp(string databaseUniqueName, string element1UniqueName,
	        string element2UniqueName, string element3UniqueName, DatabaseTemplateAction action);
	    public abstract DatabaseSyncInfo GetDatabaseSyncInfo(string databaseUniqueName);
	    public abstract void ChangeDatabaseIcon(string databaseUniqueName, byte[] iconBytes);
	    public abstract void ChangeTableIcon(string databaseUniqueName, string uniqueTableName, byte[] iconBytes);
	    public abstract void ChangeTableCaption(string databaseUniqueName, string tableUniqueName, string caption);
	    public abstract void SetParameterValue(string databaseUniqueName, string parameterName, string parameterValue);
	    public abstract void SetHasUnsyncronizedChanges(string databaseUniqueName, bool value);
	    public abstract TableScheme GetTableScheme(string databaseUniqueName, string tableUniqueName);
	    public abstract void UpdateTableScheme(string databaseUniqueName, TableScheme newScheme);
	    public abstract void UpdateRegister(string databaseUniqueName, Register register);
	    public abstract ITransaction CreateRawTransaction();
	    public abstract void RemoveNonExistingDatabases();
	    public abstract void LockAccess();
	    public abstract void UnlockAccess();

	    /// <summary>
	    /// Convenience overload that always journals the insert, because it passes true for
	    /// addJournalRecord.
	    /// </summary>
	    public void AddDataRow(DataRow data)
		{
			AddDataRow(data, true);
		}

	    /// <summary>
	    /// Delegates the lookup by unique name to the template. A null template throws
	    /// NullReferenceException here.
	    /// </summary>
	    protected TableScheme GetScheme(Template.Template template, string tableUniqueName)
	    {
	        return template.GetSchemeByName(tableUniqueName);
	    }

        /// <summary>
        /// The one-element array has type UpdateDescriptor[], which binds to the
        /// IEnumerable&lt;UpdateDescriptor&gt; overload. So this call reaches the abstract
        /// implementation and does not recurse into itself.
        /// </summary>
        public void UpdateTemplate(string databaseUniqueName, Template.Template newTemplate, UpdateDescriptor updateDescriptor)
        {
            UpdateTemplate(databaseUniqueName, newTemplate, new []{updateDescriptor});
        }

	    /// <summary>
	    /// The cast throws InvalidCastException when the source does not also implement IDataRow.
	    /// The write is always journalled.
	    /// </summary>
	    public void WriteFieldValue(string databaseUniqueName, IFieldsSource row, string columnUniqueName, object value)
	    {
	        WriteFieldValue(databaseUniqueName, (IDataRow)row, columnUniqueName, value, true);
	    }

	    /// <summary>
	    /// The default returns only the built-in templates. The method is virtual so a subclass can
	    /// return a different list.
	    /// </summary>
	    public virtual StoredTemplateDescriptor[] GetStoredTemplatesList()
        {
            return BuiltIn.BuiltInResourcesManager.GetTemplates();
        }
   
        public void AddDemoBases(DatabaseSettings databaseSettings, Action<double> progressCallback)
        {
            AddDemoBase(databaseSettings, BuiltIn.BuiltInResourcesManager.GetDemoBases(), progressCallback);
        }

        /// <summary>
        /// Each entry gets its own settings from CreateDefaultDatabaseSettings and is loaded into
        /// this manager from its stream. Progress is spread evenly over 0–100 across all bases. An
        /// empty array runs no iteration, so no progress is reported.
        /// </summary>
        public void AddDemoBase(DatabaseSettings databaseSettings, DatabaseNamedStreamSource[] bases, Action<double> progressCallback)
        {
            // Passed unchanged to CreateDefaultDatabaseSettings for every demo base.
            var demoBasePrefix = "SB";

            // This is the share of the overall 0–100 range given to each base. For example, 4
            // bases give a share of 25.
            double oneBaseStep = 100f / bases.Length;

            for (var i = 0; i < bases.Length; i++)
            {
                var demoBaseName = bases[i].Name;
                var demoBaseSettings = CreateDefaultDatabaseSettings(databaseSettings, demoBaseName, demoBasePrefix);
                new Model.DatabaseMold.DatabaseSaveLoadProcessor().LoadDatabaseMold(
                    demoBaseSettings, bases[i].GetStream(), this, bases[i].IconResourceName,
                    progress =>
                    {
                        // normalize to one db step
                        progress = oneBaseStep * i + oneBaseStep / 100 * progress;
                        // Continuing that example: for i = 2 and a per-base progress of 40, the
                        // callback receives 25 * 2 + 25 / 100 * 40 = 60.
                        progressCallback(progress);
                    });
            }
        }

	    /// <summary>
	    /// If no register has the given unique name, FirstOrDefault returns null and setting Title
	    /// throws NullReferenceException. In that case the template is not saved.
	    /// </summary>
	    public void ChangeRegisterCaption(string databaseUniqueName, string registerUniqueName, string caption)
        {
            // The lock is held from OpenDatabase through UpdateTemplate. Without it, another
            // helper could switch CurrentDatabase in between, and this edit would land in the
            // wrong template.
            lock (locker)
            {
                OpenDatabase(databaseUniqueName);
                CurrentDatabase.Template.Registers.FirstOrDefault(register => register.UniqueName == registerUniqueName).Title = caption;
                // The whole current template is saved. The descriptor tells UpdateTemplate which
                // single action and element changed.
                UpdateTemplate(databaseUniqueName, CurrentDatabase.Template, new UpdateDescriptor { Action = DatabaseTemplateAction.ModifyRegister, Element1UniqueName = registerUniqueName});
            }
        }

        /// <summary>
        /// Same flow as ChangeRegisterCaption, applied to charts. An unknown chart name throws
        /// NullReferenceException before anything is saved.
        /// </summary>
        public void ChangeChartCaption(string databaseUniqueName, string chartUniqueName, string caption)
        {
            lock (locker)
            {
                OpenDatabase(databaseUniqueName);
                CurrentDatabase.Template.Charts.FirstOrDefault(chart => chart.UniqueName == chartUniqueName).Title = caption;
                UpdateTemplate(databaseUniqueName, CurrentDatabase.Template, new UpdateDescriptor { Action = DatabaseTemplateAction.ModifyChart, Element1UniqueName = chartUniqueName});
            }
        }

	    /// <summary>
	    /// The new scheme starts with an empty column collection. AddTable runs inside the lock so
	    /// it targets the database just opened.
	    /// </summary>
	    public Table CreateNewTable(string databaseUniqueName, string tableCaption)
        {
            lock (locker)
            {
                OpenDatabase(databaseUniqueName);
                return AddTable(databaseUniqueName, new TableScheme(tableCaption, new ColumnCollection()));
            }
        }

        /// <summary>
        /// The new table's scheme is a CreateCopy of an existing scheme in the open template, with
        /// only its Title replaced.
        /// </summary>
        public Table DuplicateTable(string databaseUniqueName, string tableCaption, string baseTableUniqueName)
        {
            lock (locker)
            {
                OpenDatabase(databaseUniqueName);

                // The lookup uses UniqueName, so an unknown name gives null. That leads to the
                // ArgumentException below, and no table is added.
                var baseScheme = CurrentDatabase.Template.Schemes.Where(x => x.UniqueName == baseTableUniqueName).FirstOrDefault();
                
                if (baseScheme == null)
                {
                    throw new ArgumentException("Base table is not found in the current database template.");
                }

                var newScheme = baseScheme.CreateCopy();
                newScheme.Title = tableCaption;
                return AddTable(databaseUniqueName, newScheme);
            }
        }

	    /// <summary>
	    /// The register is added to the template before UpdateTemplate runs, so the saved template
	    /// already contains it. The descriptor uses the register's UniqueName as it stands after
	    /// construction.
	    /// </summary>
	    public Register CreateNewRegister(string databaseUniqueName, string registerCaption)
        {
            lock (locker)
            {
                OpenDatabase(databaseUniqueName);
                var register = new Register { Title = registerCaption };
                CurrentDatabase.Template.Registers.Add(register);
                UpdateTemplate(databaseUniqueName, CurrentDatabase.Template, new UpdateDescriptor { Action = DatabaseTemplateAction.AddRegister, Element1UniqueName = register.UniqueName});
                return register;
            }
        }

	    /// <summary>
	    /// Mirrors CreateNewRegister for charts, recording an AddChart action for the new chart's
	    /// UniqueName.
	    /// </summary>
	    public Chart CreateNewChart(string databaseUniqueName, string chartCaption)
        {
            lock (locker)
            {
                OpenDatabase(databaseUniqueName);
                var chart = new Chart { Title = chartCaption};
                CurrentDatabase.Template.Charts.Add(chart);
                UpdateTemplate(databaseUniqueName, CurrentDatabase.Template, new UpdateDescriptor { Action = DatabaseTemplateAction.AddChart, Element1UniqueName = chart.UniqueName});
                return chart;
            }
        }

        /// <summary>
        /// Opening the database and reading from it share the lock, so the two-argument GetTable
        /// reads from the database named here.
        /// </summary>
        public Table GetTable(string databaseUniqueName, string tableUniqueName, string parentRowId)
        {
            lock (locker)
            {
                OpenDatabase(databaseUniqueName);
                return GetTable(tableUniqueName, parentRowId);
            }
        }

        /// <summary>
        /// An unknown register name is a no-op: nothing is removed and UpdateTemplate is not
        /// called.
        /// </summary>
        public void RemoveRegister(string databaseUniqueName, string registerUniqueName)
        {
            lock (locker)
            {
                OpenDatabase(databaseUniqueName);
                var register = CurrentDatabase.Template.Registers.FirstOrDefault(r => r.UniqueName == registerUniqueName);
                if (register != null)
                {
                    CurrentDatabase.Template.Registers.Remove(register);
                    UpdateTemplate(databaseUniqueName, CurrentDatabase.Template, new UpdateDescriptor { Action = DatabaseTemplateAction.DropRegister, Element1UniqueName = registerUniqueName});
                }
            }
        }

        /// <summary>
        /// As with RemoveRegister, a missing chart leaves the template untouched and saves nothing.
        /// </summary>
        public void RemoveChart(string databaseUniqueName, string chartUniqueName)
        {
            lock (locker)
            {
                OpenDatabase(databaseUniqueName);
                var chart = CurrentDatabase.Template.Charts.FirstOrDefault(r => r.UniqueName == chartUniqueName);
                if (chart != null)
                {
                    CurrentDatabase.Template.Charts.Remove(chart);
                    UpdateTemplate(databaseUniqueName, CurrentDatabase.Template, new UpdateDescriptor { Action = DatabaseTemplateAction.DropChart, Element1UniqueName = chartUniqueName});
                }
            }
        }

        /// <summary>
        /// Without a parent row, this returns a top-level connection. With a parent row, it builds
        /// a RowID in the parent table, using the scheme's ParentUniqueName when no parent table is
        /// passed. This method does not take the lock.
        /// </summary>
        public ITableConnection GetTableConnection(string databaseUniqueName, string tableUniqueName, string parentRowUniqueName, string parentTableUniqueName = null)
        {
            if (string.IsNullOrEmpty(parentRowUniqueName))
            {
                return GetTableConnection(new TableID(tableUniqueName, new DatabaseID(databaseUniqueName)));
            }

            var parentTable = parentTableUniqueName;
            if (string.IsNullOrEmpty(parentTable))
            {
                // This is only used when the caller gave no parent table. For example, passing
                // only a row id resolves its table from the child scheme's ParentUniqueName.
                parentTable = GetTableScheme(databaseUniqueName, tableUniqueName).ParentUniqueName;
            }

            var parentRowId = new RowID(parentRowUniqueName, 
                new TableID(parentTable, new DatabaseID(databaseUniqueName)));
            return GetTableConnection(new TableID(tableUniqueName, 
                new DatabaseID(databaseUniqueName)), parentRowId);
        }
        
        /// <summary>
        /// Only one listener is kept. Each call replaces the previous one, and passing null stops
        /// notifications.
        /// </summary>
        public void SetJournalChangeListener(IDatabaseJournalChagngeListener listener)
        {
            _databaseChangeListener = listener;
        }

	    protected void OnDatabaseJournalChanged(string databaseUniqueName)
	    {
	        // The null-conditional call makes this a no-op when no listener has been set.
	        _databaseChangeListener?.OnDatabaseJournalChanged(databaseUniqueName);
	    }

	    /// <summary>
	    /// Booleans are stored as the strings "1" and "0" through the ordinary string parameter
	    /// setter.
	    /// </summary>
	    protected void SetBoolParameterValue(string databaseUniqueName, string parameterName, bool value)
	    {
	        SetParameterValue(databaseUniqueName, parameterName, value ? "1" : "0");
	    }
		#endregion

        #region IDatabaseManagerCore API

        /// <summary>
        /// This is set only through SetJournalChangeListener and read only by
        /// OnDatabaseJournalChanged.
        /// </summary>
        private IDatabaseJournalChagngeListener _databaseChangeListener;


        /// <summary>
        /// The same object implements both interfaces, so it returns itself.
        /// </summary>
        public IDatabaseManager GetCompatibilityDatabaseManager()
        {
            return this;
        }

        /// <summary>
        /// The connection has no foreign key, so it covers the whole table. A TableID whose
        /// DatabaseId is null is rejected with ArgumentException.
        /// </summary>
        public ITableConnection GetTableConnection(TableID tableID)
        {
            var databaseId = tableID.DatabaseId;
            if (databaseId == null)
            {
                throw new ArgumentException("Given tableID must have a DatabaseID parent");
            }

            return new TableConnection(this, tableID, null);
        }

        /// <summary>
        /// Same check as the single-argument overload, but the foreign key is passed along, which
        /// ties the connection to one parent row.
        /// </summary>
        public ITableConnection GetTableConnection(TableID tableID, RowID foreignKey)
        {
            var databaseId = tableID.DatabaseId;
            if (databaseId == null)
            {
                throw new ArgumentException("Given tableID must have a DatabaseID parent");
            }

            return new TableConnection(this, tableID, foreignKey);
        }
        
        /// <summary>
        /// The lock object is static and protected. All instances and subclasses therefore share
        /// it, and their locked template edits run one at a time across the process.
        /// </summary>
        protected static object locker = new object();

        #endregion
	}

	#region Database Template metadata implementation

	/// <summary>
	/// Keeps a template only as the blob produced by SaveToBlob. Each GetTemplate call parses a new
	/// Template from it, so changes made to a returned template are not kept unless SetTemplate is
	/// called with it.
	/// </summary>
	internal class DatabaseStoredTemplateDescriptor : StoredTemplateDescriptor
    {
        #region Persistent properties
        // Internal DB identifier
        public string Id { get; set; }
        public byte[] CompressedTemplate { get; set; }

        #endregion

        #region Object method implementation

        public override Template.Template GetTemplate()
        {
            var parsedTemplate = new Template.Template();
            parsedTemplate.LoadFromBlob(CompressedTemplate);
            return parsedTemplate;
        }

        /// <summary>
        /// Reaching the image holder requires parsing the whole stored blob through GetTemplate.
        /// </summary>
        public override ImageHolder GetImageHolder()
        {
            return GetTemplate().ImageHolder;
        }

        public void SetTemplate(Template.Template template)
        {
            CompressedTemplate = template.SaveToBlob();
        }

        /// <summary>
        /// Returns true unconditionally for any template stored this way.
        /// </summary>
        public override bool GetCanBeDeleted()
        {
            return true;
        }

		#endregion
    }

	#endregion

	public static class ForeignKeyRuleExtenders
	{
		/// <summary>
		/// Produces the action text for a SQLite foreign-key clause, where keywords are
		/// case-insensitive. NoAction maps to RESTRICT, which in SQLite rejects a violating change
		/// immediately instead of at the end of the statement. Any other enum value throws
		/// ArgumentException naming the rule parameter.
		/// </summary>
		public static string ToSQLiteAction(
		this ForeignKeyAction rule)
		{
			switch (rule)
			{
				case ForeignKeyAction.SetNull:
					return "set null";
				case ForeignKeyAction.NoAction:
					return "Restrict";
				case ForeignKeyAction.Cascade:
					return "Cascade";
				default:
					throw new ArgumentException("Unknown rule", "rule");
			}
		}
	}

    /// <summary>
    /// Wraps a data reader so callers pull typed items one at a time. Read advances the reader and,
    /// on success, builds Current with the load function. Current is default(T) before the first
    /// successful Read, and it keeps the last loaded value after Read returns false.
    /// </summary>
    public class ItemsIterator<T> : IIterator<T>
    {
        private Engine.SQLiteDataReader _dataReader;
        private Func<Engine.SQLiteDataReader, T> _loadDataFunction;

        private T _currentValue;

        public Action DisposeCallback { get; set; }

        public ItemsIterator(Engine.SQLiteDataReader dataReader, Func<Engine.SQLiteDataReader, T> loadDataFunction)
        {
            _dataReader = dataReader;
            _loadDataFunction = loadDataFunction;
        }

        public bool Read()
        {
            var result = _dataReader.Read();
            if (result)
            {
                _currentValue = _loadDataFunction(_dataReader);
            }
            return result;
        }

        /// <summary>
        /// Only DisposeCallback runs here; the reader itself is not disposed. Any cleanup of the
        /// reader or its connection has to happen inside that callback.
        /// </summary>
        public void Dispose()
        {
            if (DisposeCallback != null)
            {
                DisposeCallback();
            }
        }

        public T Current => _currentValue;
    }

	public static class MetaTypeExtenders
	{
		/// <summary>
		/// Maps each elementary type to a SQLite column type. Boolean and Date both map to INTEGER,
		/// and any elementary type not listed throws ArgumentException.
		/// </summary>
		public static string ToSQLiteType(
			this MetaType type)
		{
			switch (type.GetElementaryType())
			{
				case ElementaryType.String:
					return "TEXT";
				case ElementaryType.Stream:
					return "BLOB";
				case ElementaryType.Boolean:
					return "INTEGER";
				case ElementaryType.Float:
					return "REAL";
				case ElementaryType.Date:
					return "INTEGER";
				default:
					throw new ArgumentException("Unknown metatype");
			}
		}

		/// <summary>
		/// Builds an inline SQL literal from a meta value. The value is first converted to its
		/// elementary form, and a null result becomes the SQL keyword NULL.
		/// </summary>
		public static string WrapToSqlValue(
			this MetaType type,
			MetaValue value)
		{
			var elementaryType = type.GetElementaryType();
			var wrappedValue = type.SaveToElementaryType(value);

			// This check comes before the switch, so the casts and conversions below never see a
			// null value.
			if (wrappedValue == null)
			{
				return "NULL";
			}

			switch (elementaryType)
			{
				case ElementaryType.String:
					// Doubling single quotes is SQLite's escape inside a string literal. For
					// example, it's becomes 'it''s'.
					var escapedValue = Convert.ToString(wrappedValue).Replace("'", "''");
					return $"'{escapedValue}'";
				case ElementaryType.Boolean:
					// Matches the INTEGER column type chosen for booleans in ToSQLiteType.
					return ((bool) wrappedValue) ? "1" : "0";
				case ElementaryType.Float:
					// The invariant culture guarantees a '.' decimal separator, so 1.5 is not
					// written as "1,5" under a comma locale.
					return Convert.ToString(wrappedValue, System.Globalization.CultureInfo.InvariantCulture);
				case ElementaryType.Date:
					// Stream values have no case in this switch, so they reach the default branch
					// and throw ArgumentException.
					return Convert.ToString(wrappedValue);
				default:
					throw new ArgumentException("Unsupported metatype");
			}
		}
	}
}
