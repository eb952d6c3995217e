/*
 * Holds the fixed names of the system tables and their columns, and builds three system table
 * schemes once, in the static constructor, before any member is used. GetTemplateForTables maps
 * each requested SystemTables value to its prebuilt scheme and collects them into a new Template.
 * The scheme properties expose what those same static fields hold.
 */
using System;
using GarteTo.DataManager.Model.MetaTypes;
using GarteTo.DataManager.Model.Template;

namespace GarteTo.DataManager.DataLayer
{
	public static class SystemTablesInfo
	{
		public const string TableUniqueNameDatabases = "tblDatabases";
		public const string TableUniqueNameDatabaseSystem = "tblSystem";
		public const string TableUniqueNameParameters = "tblParameters";
		public const string TableUniqueNameTemplates = "tblTemplates";
		public const string TableUniqueNameJournal = "tblJournal";
		public const string TableUniqueNamePatches = "tblPatches";
		public const string TableUniqueNameJournalTemplates = "tblTemplatesJournal";

		/// <summary>
		/// Column names used by the system tables; most carry the clmn prefix, while the template
		/// name and unique-name columns and objectId do not.
		/// </summary>
		public const string DatabaseCaptionColumn = "clmnDatabaseName";
		public const string DatabaseUniqueNameColumn = "clmnDatabaseUniqueName";
		public const string DatabasePathColumn = "clmnDatabaseFolder";
		public const string TemplateColumn = "clmnTemplate";
		public const string ParameterNameColumn = "clmnParameterName";
		public const string ParameterValueColumn = "clmnParameterValue";
		public const string TemplateNameColumn = "name";
		public const string TemplateUniqueNameColumn = "uniqueName";
		public const string GuidColumn = "clmnGuid";
		public const string ActionColumn = "clmnAction";
		public const string TimestampColumn = "clmnTimestamp";
		public const string TableUniqueNameColumn = "clmnTableUniqueName";
		public const string ColumnUniqueNameColumn = "clmnColumnUniqueName";
		public const string RecordGuidColumn = "clmnRecordGuid";
		public const string IsExternalColumn = "clmnIsExternal";
		public const string IsActualColumn = "clmnIsActual";
		public const string ExpressionUniqueNameColumn = "clmnExpressionUniqueName";
		public const string StoredFilterUniqueNameColumn = "clmnStoredFilterUniqueName";

		public const string ObjectIdColumn = "objectId";

		//StoredFilter Table
		public const string Element1UniqueNameColumn = "Element1UniqueName";
		public const string Element2UniqueNameColumn = "Element2UniqueName";
		public const string Element3UniqueNameColumn = "Element3UniqueName";

		/// <summary>
		/// Assigned only in the static constructor, so GetScheme and the properties always return
		/// what these fields were given there.
		/// </summary>
		private static TableScheme _applicationBaseTableScheme;
		private static TableScheme _templatesTableScheme;
		private static TableScheme _templateForCurrentDBTableScheme;

		/// <summary>
		/// Adds one scheme per argument in argument order; no arguments give an empty Template, and
		/// an unsupported value throws before any template is returned.
		/// </summary>
		public static Template GetTemplateForTables(params SystemTables[] tables)
		{
			var template = new Template();
			foreach (var table in tables)
			{
				template.Schemes.Add(GetScheme(table));
			}
			return template;
		}

		private static TableScheme GetScheme(SystemTables table)
		{
			switch (table)
			{
				case SystemTables.ApplicationDatabases:
					return _applicationBaseTableScheme;
				case SystemTables.ApplicationTemplatesGallery:
					return _templatesTableScheme;
				case SystemTables.DatabaseTemplate:
					return _templateForCurrentDBTableScheme;
				default:
					// Only the three prebuilt schemes are mapped; any other SystemTables value
					// ends here with an ArgumentException naming the value.
					throw new ArgumentException("Unsupported system table " + table);
			}
		}

		public static TableScheme ApplicationBaseTableScheme => _applicationBaseTableScheme;

		static SystemTablesInfo()
		{
			// Each scheme is created, filled with its columns, and only then given its unique
			// name.
			_applicationBaseTableScheme = new TableScheme();
			CreateDatabasesTableColumns(_applicationBaseTableScheme.Columns);
			_applicationBaseTableScheme.UniqueName = TableUniqueNameDatabases;

			_templatesTableScheme = new TableScheme();
			CreateTemplatesTableColumns(_templatesTableScheme.Columns);
			_templatesTableScheme.UniqueName = TableUniqueNameTemplates;

			_templateForCurrentDBTableScheme = new TableScheme();
			CreateDatabaseSystemTableColumns(_templateForCurrentDBTableScheme.Columns);
			_templateForCurrentDBTableScheme.UniqueName = TableUniqueNameDatabases;
		}

		/// <summary>
		/// Gives the current-database template scheme a single nullable blob column, under the same
		/// clmnTemplate name the templates gallery uses for its blob.
		/// </summary>
		private static void CreateDatabaseSystemTableColumns(ColumnCollection columnCollection)
		{
			columnCollection.Add(new Column()
			{
				MetaType = new BlobMetaType()
				{
					IsNullable = true
				},
				UniqueName = TemplateColumn,
			});
		}

		/// <summary>
		/// Three string columns for a database's caption, unique name and folder; IsNullable is
		/// left at the StringMetaType default.
		/// </summary>
		private static void CreateDatabasesTableColumns(ColumnCollection columnCollection)
		{
			columnCollection.Add(new Column
			{
				MetaType = new StringMetaType(),
				UniqueName = DatabaseCaptionColumn,
			});
			columnCollection.Add(new Column
			{
				MetaType = new StringMetaType(),
				UniqueName = DatabaseUniqueNameColumn,
			});
			columnCollection.Add(new Column
			{
				MetaType = new StringMetaType(),
				UniqueName = DatabasePathColumn,
			});
		}

		private static void CreateDatabaseParametersTableColumns(ColumnCollection columnCollection)
		{
			columnCollection.Add(new Column
			{
				MetaType = new StringMetaType(),
				UniqueName = ParameterNameColumn,
			});
			columnCollection.Add(new Column
			{
				MetaType = new StringMetaType(),
				UniqueName = ParameterValueColumn,
			});
		}

		/// <summary>
		/// Both gallery columns are nullable, so a row may hold a name without a blob or a blob
		/// without a name.
		/// </summary>
		private static void CreateTemplatesTableColumns(ColumnCollection columnCollection)
		{
			columnCollection.Add(new Column()
			{
				MetaType = new StringMetaType()
				{
					IsNullable = true
				},
				UniqueName = TemplateNameColumn,
			});
			columnCollection.Add(new Column()
			{
				MetaType = new BlobMetaType()
				{
					IsNullable = true
				},
				UniqueName = TemplateColumn,
			});
		}

		/// <summary>
		/// Read-only access to the prebuilt gallery and current-database schemes, the same ones
		/// GetScheme returns for ApplicationTemplatesGallery and DatabaseTemplate.
		/// </summary>
		public static TableScheme TemplatesTableScheme => _templatesTableScheme;
		public static TableScheme TemplateForCurrentDBTableScheme => _templateForCurrentDBTableScheme;
	}
}
