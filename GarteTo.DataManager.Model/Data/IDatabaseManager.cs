/*
 * Broad database manager contract that extends IDatabaseManagerCore and IDisposable. It opens
 * databases, reads and writes rows and raw field values, manages templates, stored templates and
 * settings, and exposes journal and timestamp queries. Most calls take a database unique name,
 * while older overloads that depend on CurrentDatabase are marked obsolete. Raw record writes take
 * an ITransaction from CreateRawTransaction, and journal records are streamed through
 * GetJournalIterator or added in bulk through GetJournalLoader.
 */
using System;
using System.Collections.Generic;
using GarteTo.DataManager.Model.MetaTypes;
using GarteTo.DataManager.Model.Template;

namespace GarteTo.DataManager.Model.Data
{
	public interface IDatabaseManager : IDatabaseManagerCore, IDisposable
	{
		/// <summary>
		/// The full overload names the target database, whether to write a journal record, and the
		/// timestamp; the shorter overloads leave these out.
		/// </summary>
		void AddDataRow(string databaseUniqueName, DataRow data, bool addJournalRecord, long timestamp);
		
		void AddDataRow(DataRow data, bool addJournalRecord);
		
		void AddDataRow(DataRow data);
		
		Table AddTable(string databaseUniqueName, TableScheme scheme);
		
		void UpdateTable(string uniqueName, string parentRowId);
		
		EntityDescriptor CreateDatabaseWithDefaultStructure(DatabaseSettings databaseSettings);
		
		/// <summary>
		/// Obsolete members still compile but raise warnings. CurrentDatabase, the two-argument
		/// GetTable and the database-less ReadFieldValue all point callers to members that take a
		/// database unique name.
		/// </summary>
		[Obsolete("Avoid using CurrentDatabase. Use methods from IDatabaseManagerCore with DatabaseUniqueName.")]
		DataBase CurrentDatabase { get; }
		
		[Obsolete("Use IDatabaseManagerCore.GetTableConnection(string databaseUniqueName, string tableUniqueName)")]
		Table GetTable(string tableUniqueName, string parentRowId);
		
		Table GetTable(string dbUniqueName, string tableUniqueName, string parentRowId);
		
		Table GetFullTable(string databaseUniqueName, string tableUniqueName);
		
		void OpenDatabase(string databaseUniqueName);
		
		void RemoveDataRow(DataRow data);
		
		void UpdateDataRow(DataRow data, IEnumerable<string> modifiedFields);
		
		/// <summary>
		/// There are three UpdateTemplate overloads: one names the modified table and whether forms
		/// changed, and the others describe the changes with one or many UpdateDescriptor values.
		/// </summary>
		void UpdateTemplate(string databaseUniqueName, string modifiedTableUniqueName, Template.Template newTemplate, bool formsChanged);
		
		void UpdateTemplate(string databaseUniqueName, Template.Template newTemplate, UpdateDescriptor updateDescriptor);
		
		void UpdateTemplate(string databaseUniqueName, Template.Template newTemplate, IEnumerable<UpdateDescriptor> updateDescriptors);
		
		Template.Template GetTemplate(string dbUniqueName);
		
		void UpdateTableViewSettings(string databaseUniqueName, string uniqueTableName, TableViewSettings tableViewSettings);
		
		T ReadFieldValue<T>(string databaseUniqueName, IDataRow row, string columnUniqueName);
		
		[Obsolete("Should be used with databaseUniqueName")]
		T ReadFieldValue<T>(IDataRow row, string columnUniqueName);
		
		/// <summary>
		/// Only the IDataRow overload takes addJournalRecord; the IFieldsSource overload has no
		/// journaling flag.
		/// </summary>
		void WriteFieldValue(string databaseUniqueName, IDataRow row, string columnUniqueName, object value, bool addJournalRecord);
		
		void WriteFieldValue(string databaseUniqueName, IFieldsSource row, string columnUniqueName, object value);
		
		/// <summary>
		/// Stored templates are handled through descriptors: they can be listed, added by name,
		/// renamed and removed.
		/// </summary>
		StoredTemplateDescriptor[] GetStoredTemplatesList();
		StoredTemplateDescriptor AddStoredTemplate(string name, Template.Template template);
		
		void RemoveStoredTemplate(StoredTemplateDescriptor template);
		
		void AddDemoBases(DatabaseSettings databaseSettings, Action<double> progressCallback);
		
		void AddDemoBase(DatabaseSettings databaseSettings, DatabaseNamedStreamSource[] bases, Action<double> progressCallback);
		
		void RenameStoredTemplate(StoredTemplateDescriptor templateDescriptor, string name);
		
		DatabaseSettings[] LoadBasesSettings();
		
		void UpdateBasesSettings(DatabaseSettings[] modifiedSettings);
		
		bool CheckDatabaseExists(string uniqueName);
		
		string[] FindTablesWithRelationToRecord(string tableUniqueName, string rowId);
		
		void UpdateRelations(DataRow row);
		
		void UpdateRelations(Table table);
		
		string GetParameterValue(string databaseName, string parameterName);
		
		void RemoveNonExistingDatabases();
		
		void FixExistingBases(Action<double> progressCallback);

		/// <summary>
		/// Both journal queries take a long lastSyncMoment, which is the same type as the
		/// timestamps passed to AddRecord, RemoveRecord and UpdateRecord.
		/// </summary>
		List<DatabaseJournalRecord> GetInternalJournalRecords(string databaseUniqueName, long lastSyncMoment);
		List<DatabaseTemplateJournalRecord> GetInternalTemplateJournalRecords(string databaseUniqueName, long lastSyncMoment);

		/// <summary>
		/// Raw reads address a field by table, column and record guid. The overload with limit adds
		/// an int bound, and GetRawFieldValues reads several columns of one record in one call and
		/// returns a list.
		/// </summary>
		object GetRawFieldValue(string databaseUniqueName, string tableUniqueName, string columnUniqueName, string recordGuid);
		List<object> GetRawFieldValues(string databaseUniqueName, string tableUniqueName, List<string> columnsList, string recordGuid);
		object GetRawFieldValue(string databaseUniqueName, string tableUniqueName, string columnUniqueName, string recordGuid, int limit);

		void AddApplyedPatchGuid(string databaseUniqueName, string guid);
		List<string> GetApplyedPatchesList(string databaseUniqueName);

		EntityDescriptor[] GetColumnDescriptors(string databaseUniqueName, string uniqueTableName);

		EntityDescriptor[] GetTableDescriptors(string databaseUniqueName);

		bool CheckRecordExist(string databaseUniqueName, string tableUniqueName, string recordGuid);

		/// <summary>
		/// AddRecord, RemoveRecord and UpdateRecord each take a timestamp and an ITransaction; get
		/// one from CreateRawTransaction, and end it with its Commit or Rollback.
		/// </summary>
		void AddRecord(string databaseUniqueName, string tableUniqueName, string recordGuid,
			Dictionary<string, object> fieldValues, long timeStamp, ITransaction transaction);

		void RemoveRecord(string databaseUniqueName, string tableUniqueName, string recordGuid, long timeStamp,
			ITransaction transaction);

		void UpdateRecord(string databaseUniqueName, string tableUniqueName, string recordGuid,
			Dictionary<string, object> fieldValues, long timeStamp, ITransaction transaction);

		bool IsRecordDeleted(string databaseUniqueName, string tableUniqueName, string recordGuid);
		long GetLocalFieldTimestamp(string databaseUniqueName, string tableUniqueName, string recordGuid, string columnUniqueName);
		void ClearCache();

		/// <summary>
		/// Unlike ClearCache, ClearCacheFor narrows clearing to a table unique name and a parent
		/// id.
		/// </summary>
		void ClearCacheFor(string tableUniqueName, string parentId);

		List<BrokenReferenceDescriptor> GetBrokenReferencesGuids(string databaseUniqueName, string tableUniqueName, string columnUniqueName,
			string relatedTableUniqueName);

		/// <summary>
		/// The returned IIterator extends IDisposable: advance it with Read, which returns a bool,
		/// take the item from Current, and dispose it after use.
		/// </summary>
		IIterator<DatabaseJournalRecord> GetJournalIterator(string databaseUniqueName);
		
		long GetJournalRecordsCount(string databaseUniqueName);
		
		/// <summary>
		/// The loader is IDisposable; it takes records through AddRecord before Commit.
		/// </summary>
		IJournalRecordsLoader GetJournalLoader();
		
		void DeleteInactiveJournalRecords(string databaseUniqueName);

		ITransaction CreateRawTransaction();
		
		/// <summary>
		/// Local timestamp getters exist for a column, table, form, database icon, expression and
		/// filter. The generic GetLocalTimestamp takes three element names, and one of its
		/// overloads also takes a DatabaseTemplateAction.
		/// </summary>
		long GetLocalColumnTimestamp(string databaseUniqueName, string tableUniqueName, string columnUniqueName);
		
		long GetLocalTableTimestamp(string databaseUniqueName, string tableUniqueName);
		
		long GetLocalFormTimestamp(string databaseUniqueName, string schemeUniqueName);
		
		long GetLocalDatabaseIconTimestamp(string databaseUniqueName);
		
		void ApplyChanges(string databaseUniqueName, List<TableSchemeChanges> changes, Template.Template modifiedTemplate);
		
		void AddTemplateJournalRecord(string databaseUniqueName, DatabaseTemplateJournalRecord databaseTemplateJournalRecord);
		
		long GetLocalExpressionTimestamp(string databaseUniqueName, string tableUniqueName, string expressionUniqueName);
		
		long GetLocalFilterTimestamp(string databaseUniqueName, string tableUniqueName, string filterUniqueName);

		void UpdateStoredFilter(string databaseUniqueName, string tableUniqueName, string filterUniqueName, ElementChangedAction action, Template.Template template);

		long GetLocalTimestamp(string databaseUniqueName, string element1UniqueName, string element2UniqueName, string element3UniqueName);
		
		long GetLocalTimestamp(string databaseUniqueName, string element1UniqueName, string element2UniqueName, string element3UniqueName, DatabaseTemplateAction action);
		
		void SetHasUnsyncronizedChanges(string databaseUniqueName, bool value);
		
		DatabaseSyncInfo GetDatabaseSyncInfo(string databaseUniqueName);
		
		long GetTableItemCount(string uniqueName);
		
		void RequestFieldStates(List<FieldStateRequest> fields);
		void LockAccess();
		void UnlockAccess();
	}

	/// <summary>
	/// StateRequest has only two distinct values: GetSize equals HasValue (0) and GetPrefix equals
	/// Prefix (1), so a switch cannot list both names of a pair as separate case labels.
	/// </summary>
	public enum StateRequest
	{
		HasValue,
		Prefix,
		GetSize = HasValue,
		GetPrefix = Prefix
	}
}
