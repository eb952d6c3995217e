/*
 * Core database lifecycle and structure operations, keyed by unique names. It attaches, creates,
 * lists, renames and deletes databases, and creates, duplicates and removes tables, registers and
 * charts, along with caption and icon changes. Table access goes through ITableConnection objects,
 * and GetCompatibilityDatabaseManager returns the wider IDatabaseManager.
 */
using System;
using GarteTo.DataManager.Model.MetaTypes;
using GarteTo.DataManager.Model.Template;

namespace GarteTo.DataManager.Model.Data
{
	public interface IDatabaseManagerCore : IDisposable
	{
		/// <summary>
		/// Attach and the two create methods each return an EntityDescriptor;
		/// CreateDatabaseWithTemplate also takes a Template.
		/// </summary>
		EntityDescriptor AttachDatabase(DatabaseSettings dbSettings);

		EntityDescriptor CreateDatabase(DatabaseSettings databaseSettings);

		EntityDescriptor CreateDatabaseWithTemplate(DatabaseSettings databaseSettings, Template.Template template);

		void DeleteDatabase(string uniqueName);

		EntityDescriptor[] GetDatabasesList();

		void ChangeDatabaseIcon(string databaseUniqueName, byte[] iconBytes);

		void ChangeTableIcon(string uniqueDatabaseName, string uniqueTableName, byte[] icon);

		void ChangeRegisterCaption(string databaseUniqueName, string registerUniqueName, string caption);

		void ChangeChartCaption(string databaseUniqueName, string chartUniqueName, string caption);

		void ChangeTableCaption(string databaseUniqueName, string tableUniqueName, string caption);

		void UpdateRegister(string databaseUniqueName, Register register);

		Table CreateNewTable(string databaseUniqueName, string tableCaption);

		Table DuplicateTable(string databaseUniqueName, string tableCaption, string baseTableUniqueName);

		Register CreateNewRegister(string databaseUniqueName, string registerCaption);

		void UpdateTableScheme(string databaseUniqueName, TableScheme newScheme);

		DataBase LoadDatabaseInfo(string databaseUniqueName);

		void RemoveTable(string databaseUniqueName, string tableUniqueName);

		void RemoveRegister(string databaseUniqueName, string registerUniqueName);

		void RenameDatabase(string dbUniqueName, string name);

		void SetParameterValue(string databaseUniqueName, string parameterName, string parameterValue);

		/// <summary>
		/// The listener set here receives OnDatabaseJournalChanged with a database unique name.
		/// </summary>
		void SetJournalChangeListener(IDatabaseJournalChagngeListener listener);

		/// <summary>
		/// This string-based GetTableConnection is obsolete in favour of the TableID overloads;
		/// parentTableUniqueName defaults to null.
		/// </summary>
		[Obsolete("Use GetTableConnection(TableID) or GetTableConnection(TableID, RowID) method")]
		ITableConnection GetTableConnection(string databaseUniqueName, string tableUniqueName, string parentRowId, string parentTableUniqueName = null);

		ITableConnection GetTableConnection(TableID tableID);

		/// <summary>
		/// The RowID argument is a foreign key; ITableConnection exposes one through its ForeignKey
		/// property.
		/// </summary>
		ITableConnection GetTableConnection(TableID tableID, RowID foreighnKey);

		Chart CreateNewChart(string databaseUniqueName, string title);

		void RemoveChart(string databaseUniqueName, string chartUniqueName);

		/// <summary>
		/// Marked obsolete in favour of GetTableConnection(TableID).Scheme, and that Scheme
		/// property is itself marked obsolete on ITableConnection.
		/// </summary>
		[Obsolete("Use GetTableConnection(TableID).Scheme")]
		TableScheme GetTableScheme(string databaseUniqueName, string tableUniqueName);

		IDatabaseManager GetCompatibilityDatabaseManager();
	}
}
