/*
 * Holds a second set of names for the service tables and columns that the SQLite command builders
 * write. Each name is a compile-time constant equal to its SystemTablesInfo counterpart. Because
 * C# constants are copied into the code that uses them, a change in SystemTablesInfo reaches
 * callers only when they are rebuilt.
 */
namespace GarteTo.DataManager.DataLayer.Engine
{
	/// <summary>
	/// Names of the service tables and columns the command builders write; the values are those of
	/// SystemTablesInfo.
	/// </summary>
	public static class SQLiteScheme
	{
		/// <summary>
		/// The parameters table holds name and value pairs. The database manager stores each
		/// database's data version there.
		/// </summary>
		public const string ParametersTableName = SystemTablesInfo.TableUniqueNameParameters;
		public const string ParameterNameColumnName = SystemTablesInfo.ParameterNameColumn;
		public const string ParameterValueColumnName = SystemTablesInfo.ParameterValueColumn;
		public const string JournalTableName = SystemTablesInfo.TableUniqueNameJournal;
		public const string PatchesTableName = SystemTablesInfo.TableUniqueNamePatches;
		public const string TemplatesJournalTableName = SystemTablesInfo.TableUniqueNameJournalTemplates;

		public const string GuidColumnName = SystemTablesInfo.GuidColumn;
		public const string TimestampColumnName = SystemTablesInfo.TimestampColumn;
		public const string ActionColumnName = SystemTablesInfo.ActionColumn;
		public const string TableUniqueNameColumnName = SystemTablesInfo.TableUniqueNameColumn;
		public const string ColumnUniqueNameColumnName = SystemTablesInfo.ColumnUniqueNameColumn;
		public const string RecordGuidColumnName = SystemTablesInfo.RecordGuidColumn;
		public const string IsExternalColumnName = SystemTablesInfo.IsExternalColumn;
		public const string IsActualColumnName = SystemTablesInfo.IsActualColumn;
		public const string ElementUniqueNameColumnName = SystemTablesInfo.ExpressionUniqueNameColumn;
		/// <summary>
		/// This name holds the value of StoredFilterUniqueNameColumn. The database manager passes
		/// it as the template-journal column added by the TemplateStoredFunctionColumnUpdateVersion
		/// update. Each of the three element columns below is added by its own template-journal
		/// column update in the same way.
		/// </summary>
		public const string StoredFolderUniqueNameColumnName = SystemTablesInfo.StoredFilterUniqueNameColumn;
		public const string Element1UniqueNameColumnName = SystemTablesInfo.Element1UniqueNameColumn;
		public const string Element2UniqueNameColumnName = SystemTablesInfo.Element2UniqueNameColumn;
		public const string Element3UniqueNameColumnName = SystemTablesInfo.Element3UniqueNameColumn;
	}
}
