/*
 * Builds SQLite statement text and named parameter values for user tables that carry guid,
 * timestamp and optional parent id columns, and for the record journal, template journal, patches
 * and parameters tables kept beside them. Each static builder assembles SQL with StringBuilder or
 * String.Format, creates a SQLiteCommandData around that text, and then fills its dictionary
 * through the private AddParameterWithValue, which stores every name with an "@" prefix. Table and
 * column names are mostly written straight into the text, while most values are passed as
 * parameters whose keys must match the "@name" placeholders in that text. Nothing is executed
 * here; the returned object only carries the text and the dictionary to the code that runs it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using GarteTo.DataManager.Model.Data;
using GarteTo.DataManager.Model.MetaTypes;
using GarteTo.DataManager.Model.Template;

namespace GarteTo.DataManager.DataLayer.Engine
{
	/// <summary>
	/// Holds one statement's text and its parameter values. Both setters are private, so only this
	/// class assigns them, but Parameters returns the dictionary itself, so its entries can still
	/// be changed through the property, as the template journal deletion builder does with the
	/// indexer.
	/// </summary>
	public class SQLiteCommandData
	{
		/// <summary>
		/// The text is stored exactly as given, and a null string is accepted without a check. The
		/// parameter dictionary is not touched here because the field initializer has already
		/// created it empty.
		/// </summary>
		public SQLiteCommandData(string queryString)
		{
			QueryString = queryString;
		}

		/// <summary>
		/// The full SQL text for one statement, or for a UNION of several SELECTs when it comes
		/// from BuildSelectStatesRequest.
		/// </summary>
		public string QueryString
		{
			get { return _queryString; }
			private set { _queryString = value; }
		}

		public Dictionary<string, object> Parameters
		{
			get { return _parameters; }
			private set { _parameters = value; }
		}

		/// <summary>
		/// Private, so only this class's static builders fill a command, and in every builder here
		/// they do it on a command they have just created.
		/// </summary>
		void AddParameterWithValue(string name, object value)
		{
			// Names are stored with the "@" prefix. Adding the same name twice throws, because
			// Dictionary.Add rejects duplicate keys.
			Parameters.Add(String.Format("@{0}", name), value);
		}

		/// <summary>
		/// Adds the parameters in enumeration order, so a repeated name inside the sequence throws
		/// at that element and leaves the parameters before it already added.
		/// </summary>
		void AddParametersRange(IEnumerable<SQLiteParameterData> parameters)
		{
			foreach (var parameter in parameters)
				AddParameterWithValue(parameter.Name, parameter.Value);
		}

		/// <summary>
		/// Answers several field state requests with one statement. Every SELECT in it returns two
		/// columns: the request's position in the list, then either NULL or a prefix of the field's
		/// text.
		/// </summary>
		internal static SQLiteCommandData BuildSelectStatesRequest(List<FieldStateRequest> fields)
		{
			StringBuilder selectText = new StringBuilder();
			// Parameters are collected here and attached only after the loop, because the command
			// object can be created only once its text is complete; a throwing request therefore
			// leaves no half-built command behind.
			var rowIds = new List<SQLiteParameterData>();
			// An empty list gives empty SQL text with no parameters, and running it fails in
			// SQLite.
			for (int i = 0; i < fields.Count; ++i)
			{
				// UNION, not UNION ALL, drops duplicate rows. The leading index keeps every branch
				// distinct unless two fields share an index.
				if (i > 0)
					selectText.Append(" UNION ");

				// Example: two size requests for rows A and B give "SELECT 0, NULL FROM ... WHERE
				// guid = @rowId0 ... UNION SELECT 1, NULL FROM ... WHERE guid = @rowId1 ...", with
				// the real table, guid and column names in place, and parameters @rowId0 and
				// @rowId1 holding the two row ids as strings.
				if (fields[i].Request == StateRequest.GetSize)
				{
					// A size request returns only the index with a NULL value. The row appears
					// only when the field is not NULL, so a missing row means the field is empty
					// or the record is absent.
					selectText.AppendFormat("SELECT {0}, NULL FROM {1} WHERE {2} = @rowId{0} AND {3} IS NOT NULL",
						i, fields[i].TableUniqueName, TableScheme.GuidColumnName, fields[i].ColumnUniqueName);
				}
				else if (fields[i].Request == StateRequest.GetPrefix)
				{
					// PrefixLength is written straight into the text. SUBSTR is 1-based here, so a
					// length of 10 returns characters 1 to 10.
					selectText.AppendFormat("SELECT {0}, SUBSTR({3}, 1, {4}) FROM {1} WHERE {2} = @rowId{0} AND {3} IS NOT NULL",
						i, fields[i].TableUniqueName, TableScheme.GuidColumnName, fields[i].ColumnUniqueName, fields[i].PrefixLength);
				}
				else
				{
					// Any request kind other than size or prefix throws, even when earlier fields
					// have already been appended.
					throw new NotSupportedException();
				}

				// Every branch of the UNION gets its own parameter @rowId0, @rowId1, and so on,
				// matching the index in its SELECT. The first column of each result row is that
				// index, so callers map rows back to the request list by it. Three requests give
				// @rowId0 to @rowId2.
				rowIds.Add(new SQLiteParameterData("rowId" + i, Convert.ToString(fields[i].RowId)));
			}

			// The text is fixed before any parameter is added; the order of parameters in the
			// dictionary does not matter because they are bound by name.
			var command = new SQLiteCommandData(selectText.ToString());
			command.AddParametersRange(rowIds);

			return command;
		}

		/// <summary>
		/// Returns plain text, not a command, so the caller adds the parent id parameter when
		/// filtering, as BuildSelectCommand does. selectAllDataMode only matters for child tables;
		/// for any other table no WHERE is ever written.
		/// </summary>
		public static string BuildSelectQuery(TableScheme scheme, bool selectAllDataMode)
		{
			var query = new StringBuilder();
			query.Append("SELECT ");

			// Column order: loaded columns, the parent id for child tables, the timestamp, then
			// the guid last. Readers of the result rely on this order.
			var columnsToDownload = scheme.Columns.GetColumnsToBeLoadedList();
			// Each loaded column is followed by a comma and a space, so the list always ends ready
			// for the fixed columns after it; with no loaded columns the list starts at the parent
			// id for child tables, or at the timestamp otherwise.
			for (int i = 0; i < columnsToDownload.Count; i++)
				query.AppendFormat("[{0}], ", columnsToDownload[i].UniqueName);

			// The parent id is written with a trailing comma but no space, so the bracketed
			// timestamp name follows directly; SQLite accepts this since the brackets separate the
			// tokens.
			if (scheme.IsChildTable)
				query.AppendFormat("[{0}],", TableScheme.ParentIdColumnName);

			query.AppendFormat("[{0}],", TableScheme.TimestampColumnName);
			query.AppendFormat("[{0}]", TableScheme.GuidColumnName);
			// The table name is bracket-quoted here, so a name with spaces or matching a keyword
			// still parses as an identifier.
			query.Append(" FROM [");
			query.Append(scheme.UniqueName);
			query.Append("]");
			if (scheme.IsChildTable && !selectAllDataMode)
				query.AppendFormat("WHERE {0} = @{0}", TableScheme.ParentIdColumnName);
			// No space is written between the closing bracket of the table name and WHERE, so the
			// text reads "...]WHERE"; SQLite still splits the tokens at the bracket. The parameter
			// is named after the column, so a caller binds "@" plus ParentIdColumnName.
			query.AppendFormat(" ORDER BY {0}", TableScheme.TimestampColumnName);

			// Example: a child table with loaded columns A and B, with filtering on, gives SELECT
			// [A], [B], then the bracketed parent id, timestamp and guid columns, FROM the
			// bracketed table name, the WHERE on the parent id, and ORDER BY the timestamp column.
			return query.ToString();
		}

        /// <summary>
        /// Looks up a record guid by the value of one column and returns at most one row. When
        /// several rows share the value, which one comes back is left to SQLite, because the query
        /// has no ORDER BY.
        /// </summary>
        public static SQLiteCommandData BuildGetIdByCommand(string columnName, object columnValue, TableScheme scheme)
        {
            var column = scheme.Columns[columnName];
            // Only columns whose type is storable can be searched. An unknown column throws, with
            // "columnName" given as the parameter name.
            if (column == null || !column.MetaType.RepresentsStorableMetaValue)
                throw new ArgumentException("Column is not found.", "columnName");

            StringBuilder select = new StringBuilder();
            select.Append("SELECT ");
            select.AppendFormat("[{0}]", TableScheme.GuidColumnName);
            // The SQL and the parameter both use column.UniqueName from the looked-up column
            // rather than columnName itself, so the placeholder and the dictionary key "@" plus
            // that name line up.
            select.AppendFormat(" FROM [{0}] WHERE {1} = @{1} LIMIT 1", scheme.UniqueName, column.UniqueName);

            var command = new SQLiteCommandData(select.ToString());
            command.AddParameterWithValue(column.UniqueName, columnValue);

            return command;
        }

		/// <summary>
		/// CREATE TABLE IF NOT EXISTS does nothing when the table already exists, even if its
		/// columns differ from the scheme. BuildCreateTableCommand shares the same body but fails
		/// on an existing table.
		/// </summary>
		public static SQLiteCommandData BuildCreateIfNotExistCommand(TableScheme scheme)
		{
			StringBuilder createText = new StringBuilder();
			// The table name goes into the text unquoted, unlike in the select builders.
			createText.Append("CREATE TABLE IF NOT EXISTS ");
			createText.Append(scheme.UniqueName);
			BuildCreateTableBody(scheme, createText);
			return new SQLiteCommandData(createText.ToString());
		}
		/// <summary>
		/// Writes the parenthesised column list shared by both create builders. The caller must
		/// already have written "CREATE TABLE" and the table name into the same builder.
		/// </summary>
		static void BuildCreateTableBody(TableScheme scheme, StringBuilder createText)
		{
			createText.Append("(");
			// Only storable columns become table columns. The guid, timestamp and, for child
			// tables, parent id columns are always appended after them, in that order.
			var columns = scheme.Columns.GetStorableColumnsList();
			// Each column definition is followed by a comma, so the guid definition after the loop
			// completes the list; with no storable columns the body starts directly with the guid.
			for (int i = 0; i < columns.Count; i++)
			{
				createText.Append(BuildColumnDef(columns[i]));
				createText.Append(",");
			}
			createText.Append(TableScheme.GuidColumnName);
			// The guid is the primary key, so an insert with an existing guid fails instead of
			// adding a duplicate.
			createText.Append(" TEXT PRIMARY KEY, ");
			createText.Append(TableScheme.TimestampColumnName);
			// The timestamp type is followed by a space and the parent id adds its own leading
			// comma, so a plain table ends with "INTEGER );" and a child table with "INTEGER ,",
			// the parent id column name and " TEXT);". SQLite accepts both forms.
			createText.Append(" INTEGER ");
			if (scheme.IsChildTable)
			{
				createText.Append(",");
				createText.Append(TableScheme.ParentIdColumnName);
				createText.AppendFormat(" TEXT");
			}
			createText.Append(");");
		}

		/// <summary>
		/// Creates a name and value table whose name column is the primary key, so each parameter
		/// name can be stored only once and inserting a name that already exists fails.
		/// </summary>
		public static SQLiteCommandData BuildCreatePrametersTableIfNotExistCommand()
		{
			var createText = new StringBuilder();
			createText.AppendFormat("CREATE TABLE IF NOT EXISTS {0}({1} TEXT PRIMARY KEY, {2} TEXT);",
				SQLiteScheme.ParametersTableName, SQLiteScheme.ParameterNameColumnName, SQLiteScheme.ParameterValueColumnName);

			return new SQLiteCommandData(createText.ToString());
		}

		/// <summary>
		/// SQLite rejects ADD COLUMN for a column that already exists, and the template journal
		/// create statement already defines this column, so running this right after that create
		/// statement fails.
		/// </summary>
		public static SQLiteCommandData BuildAddExpressionUniqueNameColumn()
		{
			var sqlText = new StringBuilder();
			sqlText.AppendFormat("ALTER TABLE {0} ADD COLUMN {1} Text;", SQLiteScheme.TemplatesJournalTableName, SQLiteScheme.ElementUniqueNameColumnName);
			return new SQLiteCommandData(sqlText.ToString());
		}

		/// <summary>
		/// The same rule holds for the stored folder column: the create statement already includes
		/// it, so this only succeeds on a journal table that lacks it.
		/// </summary>
		public static SQLiteCommandData BuildAddStoredFolderUniqueNameColumn()
		{
			var sqlText = new StringBuilder();
			sqlText.AppendFormat("ALTER TABLE {0} ADD COLUMN {1} Text;", SQLiteScheme.TemplatesJournalTableName, SQLiteScheme.StoredFolderUniqueNameColumnName);
			return new SQLiteCommandData(sqlText.ToString());
		}
		 
		/// <summary>
		/// The column name is concatenated straight into the text and given the Text type, the same
		/// type the other template journal name columns use.
		/// </summary>
		public static SQLiteCommandData BuildAddNewTemplateJournalColumnCommand(string columnName)
		{
			var sqlText = "ALTER TABLE " + SQLiteScheme.TemplatesJournalTableName + " ADD COLUMN " + columnName + " Text;";
			return new SQLiteCommandData(sqlText);
		}
		/// <summary>
		/// The timestamp, action, IsExternal and IsActual columns are INTEGER so the journal
		/// selects and updates can compare them with numbers and bound longs or ints; every name
		/// column is Text.
		/// </summary>
		public static SQLiteCommandData BuildCreateTemplateJournalTableIfNotExistCommand()
		{
			var createText = new StringBuilder();
			// The "objectId" column is created here but is not in _templateJournalFields, so
			// journal selects never read it.
			createText.AppendFormat(@"CREATE TABLE IF NOT EXISTS {0}
                (
                    {1} TEXT PRIMARY KEY, 
                    {2} INTEGER,
                    {3} INTEGER,
                    {4} Text,
                    {5} Text,
                    {6} Text,
                    {7} Text,
                    {8} INTEGER,
                    {9} INTEGER,
                    {10} Text,
                    {11} Text,
                    {12} Text,
                    {13} Text
                );", SQLiteScheme.TemplatesJournalTableName,
					SQLiteScheme.GuidColumnName,
					SQLiteScheme.TimestampColumnName,
					SQLiteScheme.ActionColumnName,
					SQLiteScheme.TableUniqueNameColumnName,
					SQLiteScheme.ColumnUniqueNameColumnName,
					SQLiteScheme.ElementUniqueNameColumnName,
					"objectId",
					SQLiteScheme.IsExternalColumnName,
					SQLiteScheme.IsActualColumnName,
					SQLiteScheme.StoredFolderUniqueNameColumnName,
					SQLiteScheme.Element1UniqueNameColumnName,
					SQLiteScheme.Element2UniqueNameColumnName,
					SQLiteScheme.Element3UniqueNameColumnName);

			return new SQLiteCommandData(createText.ToString());
		}
		/// <summary>
		/// Record-level journal with one row per change: its guid, timestamp, action code, table,
		/// column and record guid, plus the IsExternal and IsActual flags that the select and
		/// update builders below compare with 0 and 1.
		/// </summary>
		public static SQLiteCommandData BuildCreateJournalTableIfNotExistCommand()
		{
			var createText = new StringBuilder();
			createText.AppendFormat(@"CREATE TABLE IF NOT EXISTS {0}
                (
                    {1} TEXT PRIMARY KEY, 
                    {2} INTEGER,
                    {3} INTEGER,
                    {4} Text,
                    {5} Text,
                    {6} Text,
                    {7} INTEGER,
                    {8} INTEGER
                );", SQLiteScheme.JournalTableName
					, SQLiteScheme.GuidColumnName
					, SQLiteScheme.TimestampColumnName
					, SQLiteScheme.ActionColumnName
					, SQLiteScheme.TableUniqueNameColumnName
					, SQLiteScheme.ColumnUniqueNameColumnName
					, SQLiteScheme.RecordGuidColumnName
					, SQLiteScheme.IsExternalColumnName
					, SQLiteScheme.IsActualColumnName
					);

			return new SQLiteCommandData(createText.ToString());
		}

		/// <summary>
		/// Holds only guids. BuildSelectApplyedPathesCommand reads them back, and the primary key
		/// keeps each guid at most once.
		/// </summary>
		public static SQLiteCommandData BuildCreatePatchesTableIfNotExistCommand()
		{
			var createText = new StringBuilder();
			createText.AppendFormat(@"CREATE TABLE IF NOT EXISTS {0}
                (
                    {1} TEXT PRIMARY KEY
                );", SQLiteScheme.PatchesTableName
					, SQLiteScheme.GuidColumnName
					);

			return new SQLiteCommandData(createText.ToString());
		}

		/// <summary>
		/// Produces "name type", taking the SQLite type from the column's MetaType; a column named
		/// A whose type maps to INTEGER gives "A INTEGER".
		/// </summary>
		static string BuildColumnDef(Column column)
		{
			return String.Format("{0} {1}", column.UniqueName, column.MetaType.ToSQLiteType());
		}

		/// <summary>
		/// Unlike BuildCreateIfNotExistCommand, this statement makes SQLite raise an error when the
		/// table already exists.
		/// </summary>
		public static SQLiteCommandData BuildCreateTableCommand(TableScheme scheme)
		{
			StringBuilder createText = new StringBuilder();
			createText.Append("CREATE TABLE ");
			createText.Append(scheme.UniqueName);
			BuildCreateTableBody(scheme, createText);
			return new SQLiteCommandData(createText.ToString());
		}

		/// <summary>
		/// IF EXISTS makes dropping a missing table do nothing; BuildDropTableCommand below has no
		/// IF EXISTS and reports an error instead.
		/// </summary>
		public static SQLiteCommandData BuildDropCommand(TableScheme scheme)
		{
			StringBuilder dropText = new StringBuilder();
			dropText.Append(String.Format("DROP TABLE IF EXISTS {0}", scheme.UniqueName));
			return new SQLiteCommandData(dropText.ToString());
		}

		public static SQLiteCommandData BuildSelectCommand(TableScheme scheme, string parentId)
		{
			// An empty or null parentId switches to select-all mode, so a child table returns the
			// rows of every parent and no parent parameter is bound. Only a non-empty parentId
			// adds the WHERE filter and its value.
			SQLiteCommandData select = new SQLiteCommandData(BuildSelectQuery(scheme, String.IsNullOrEmpty(parentId)));

			if (!String.IsNullOrEmpty(parentId))
				select.AddParameterWithValue(TableScheme.ParentIdColumnName, parentId);

			return select;
		}

		/// <summary>
		/// Writes every loaded column of the row, or the subset named in modifiedFields, back to
		/// the record whose guid equals row.RowId. Values pass through SaveToElementaryType, so the
		/// stored values are in that elementary form.
		/// </summary>
		public static SQLiteCommandData BuildUpdateCommand(DataRow row, IEnumerable<string> modifiedFields = null)
		{
			// The column list comes from row.Columns, while the UPDATE target comes from the row's
			// table scheme.
			var table = row.Table;
			var scheme = table.Scheme;
			StringBuilder updateText = new StringBuilder();
			updateText.Append(String.Format("UPDATE {0} SET ", scheme.UniqueName));
			var columns = row.Columns.GetColumnsToBeLoadedList();

			// With a field list, only loaded columns named in it are set; other named fields are
			// ignored. If none match, the text becomes "SET  WHERE", which SQLite rejects.
			if (modifiedFields != null)
				columns = columns.Where(x => modifiedFields.Contains(x.UniqueName)).ToList();

			// Commas are written only between entries, so two columns A and B give "A=@A,B=@B".
			for (int i = 0; i < columns.Count; i++)
			{
				updateText.Append(String.Format("{0}=@{0}", columns[i].UniqueName));
				if (i != columns.Count - 1)
					updateText.Append(",");
			}

			updateText.Append(String.Format(" WHERE {0}=@{0};", TableScheme.GuidColumnName));

			var command = new SQLiteCommandData(updateText.ToString());

			// This loop walks the same filtered list as the text loop above, so each placeholder
			// gets exactly one parameter with the same name.
			for (int i = 0; i < columns.Count; i++)
			{
				var column = columns[i];
				var name = column.UniqueName;
				var value = row[name];
				command.AddParameterWithValue(name, value.SaveToElementaryType());
			}

			// The guid parameter is added after the column values. A column with the same unique
			// name as the guid column would make Dictionary.Add throw here.
			command.AddParameterWithValue(TableScheme.GuidColumnName, row.RowId);

			return command;
		}

		/// <summary>
		/// For callers that have only a table name, a guid and raw values. Values are bound as
		/// given, without SaveToElementaryType, and each key of fieldValues serves both as the
		/// column name in the text and as the parameter name.
		/// </summary>
		public static SQLiteCommandData BuildUpdateCommand(string tableUniqueName, string rowId, Dictionary<string, object> fieldValues)
		{
			StringBuilder updateText = new StringBuilder();
			updateText.Append(String.Format("UPDATE {0} SET ", tableUniqueName));

			var fieldsStr = new List<string>();
			// An empty dictionary gives "SET  WHERE", which is invalid SQL.
			foreach (var fieldIdValuePair in fieldValues)
				fieldsStr.Add(String.Format("{0}=@{0}", fieldIdValuePair.Key));

			// Entries are joined with ", ", so keys A and B give "A=@A, B=@B"; the parameters
			// below are bound by name, so their order does not need to match the text.
			updateText.Append(String.Join(", ", fieldsStr));
			updateText.Append(String.Format(" WHERE {0}=@{0};", TableScheme.GuidColumnName));
			var command = new SQLiteCommandData(updateText.ToString());

			foreach (var fieldIdValuePair in fieldValues)
				command.AddParameterWithValue(fieldIdValuePair.Key, fieldIdValuePair.Value);

			// A key equal to the guid column name has already been added by the loop above, so
			// this call would throw for it.
			command.AddParameterWithValue(TableScheme.GuidColumnName, rowId);

			return command;
		}

		/// <summary>
		/// Deletes one record by guid. The table name comes from the row's table scheme and is
		/// written unquoted.
		/// </summary>
		public static SQLiteCommandData BuildDeleteCommand(DataRow row)
		{
			StringBuilder deleteText = new StringBuilder();
			deleteText.AppendFormat("DELETE FROM {0} WHERE {1}=@{1};", row.Table.Scheme.UniqueName, TableScheme.GuidColumnName);

			var command = new SQLiteCommandData(deleteText.ToString());
			command.AddParameterWithValue(TableScheme.GuidColumnName, row.RowId);

			return command;
		}

		/// <summary>
		/// The same statement as the row overload, for callers that have only the table name and
		/// the record guid.
		/// </summary>
		public static SQLiteCommandData BuildDeleteCommand(string tableUniqueName, string recordGuid)
		{
			StringBuilder deleteText = new StringBuilder();
			deleteText.AppendFormat("DELETE FROM {0} WHERE {1}=@{1};", tableUniqueName, TableScheme.GuidColumnName);

			var command = new SQLiteCommandData(deleteText.ToString());
			command.AddParameterWithValue(TableScheme.GuidColumnName, recordGuid);

			return command;
		}

		/// <summary>
		/// Deletes every row whose column equals the value, not only the first one. If the value
		/// ends up bound as NULL, "=" matches no row, so nothing is deleted.
		/// </summary>
		public static SQLiteCommandData BuildDeleteByFieldCommand(string tableUniqueName, string columnUniqueName, object value)
		{
			StringBuilder deleteText = new StringBuilder();
			deleteText.AppendFormat("DELETE FROM {0} WHERE {1}=@{1};", tableUniqueName, columnUniqueName);

			var command = new SQLiteCommandData(deleteText.ToString());
			command.AddParameterWithValue(columnUniqueName, value);

			return command;
		}

		public static SQLiteCommandData BuildInsertCommand(DataRow row, long timestamp)
		{
			var columnsToDownload = row.Columns.GetColumnsToBeLoadedList();
			StringBuilder insertText = new StringBuilder();
			insertText.Append("INSERT INTO ");
			insertText.Append(row.Table.Scheme.UniqueName);
			insertText.Append("(");
			// Each column is followed by a comma so the guid follows directly; a table with no
			// loaded columns inserts only the guid, the parent id if any, and the timestamp.
			for (int i = 0; i < columnsToDownload.Count; i++)
			{
				insertText.Append(columnsToDownload[i].UniqueName);
				insertText.Append(",");
			}
			insertText.Append(TableScheme.GuidColumnName);

			// Child tables carry the parent id between the guid and the timestamp, both in the
			// column list and in VALUES. These two checks must stay in step with the one that
			// binds the value further down.
			if (row.Table.Scheme.IsChildTable)
			{
				insertText.Append(",");
				insertText.Append(TableScheme.ParentIdColumnName);
			}
			// The timestamp always comes last in both the column list and the VALUES list.
			insertText.Append(",");
			insertText.Append(TableScheme.TimestampColumnName);

			insertText.Append(") ");
			insertText.Append("VALUES");
			insertText.Append("(");
			for (int i = 0; i < columnsToDownload.Count; i++)
			{
				insertText.Append("@" + columnsToDownload[i].UniqueName);
				insertText.Append(",");
			}

			insertText.Append("@" + TableScheme.GuidColumnName);
			
			if (row.Table.Scheme.IsChildTable)
			{
				insertText.Append(",@");
				insertText.Append(TableScheme.ParentIdColumnName);
			}

			insertText.Append(",@");
			insertText.Append(TableScheme.TimestampColumnName);

			insertText.Append(")");
			insertText.Append(";");


			var command = new SQLiteCommandData(insertText.ToString());

			for (int i = 0; i < columnsToDownload.Count; i++)
			{
				var column = columnsToDownload[i];
				var name = column.UniqueName;
				// The cast throws if a field does not hold a MetaValue.
				var value = (MetaValue)row[name];
				command.AddParameterWithValue(name, value.SaveToElementaryType());
			}

			command.AddParameterWithValue(TableScheme.GuidColumnName, row.RowId);

			// Bound only for child tables, matching the two text branches above, so a plain
			// table's command never carries a parent parameter without a placeholder for it.
			if (row.Table.Scheme.IsChildTable)
				command.AddParameterWithValue(TableScheme.ParentIdColumnName, row.ParentRowId);

			// A timestamp of zero means "not given": a new one is generated and written back to
			// the row, so the in-memory row and the stored record carry the same value. Any other
			// value, negative ones included, is stored as passed.
			if (timestamp == 0)
			{
				timestamp = TimestampGenerator.Generate();
				row.Timestamp = timestamp;
			}

			command.AddParameterWithValue(TableScheme.TimestampColumnName, timestamp);

			return command;
		}

		/// <summary>
		/// Produces "Alter table", the table name, then the fragment from BuildAddColumnDef. The
		/// new column has no default, so rows already in the table read NULL in it;
		/// BuildUpdateColumnWithDefaultValues can set the type defaults afterwards.
		/// </summary>
		public static SQLiteCommandData BuildAlterTableAndAddColumnCommand(Column column, TableScheme scheme)
		{
			return new SQLiteCommandData(String.Format("Alter table {0} {1}", scheme.UniqueName, BuildAddColumnDef(column, scheme)));
		}
		/// <summary>
		/// Rows already in the table get NULL in the new timestamp column, and under the ORDER BY
		/// in BuildSelectQuery they sort first, because SQLite orders NULL before other values in
		/// ascending order.
		/// </summary>
		public static SQLiteCommandData BuildAlterTableAndAddTimestampColumnCommand(TableScheme scheme)
		{
			return new SQLiteCommandData(String.Format("alter table {0} add column {1} integer",
                scheme.UniqueName, TableScheme.TimestampColumnName));
		}
		/// <summary>
		/// Returns only the fragment, for example "add column A INTEGER", to be placed after "Alter
		/// table" and the table name.
		/// </summary>
		public static string BuildAddColumnDef(Column column, TableScheme scheme)
		{
			return String.Format("add column {0}", BuildColumnDef(column));
		}
		public static SQLiteCommandData BuildDropColumnCommand(Column column, TableScheme scheme)
		{
			// DROP COLUMN needs a SQLite version that supports it; older ones reject this
			// statement.
			return new SQLiteCommandData(String.Format("Alter table {0} drop column {1}", scheme.UniqueName, column.UniqueName));
		}
		/// <summary>
		/// Delegates to the name overload with scheme.UniqueName.
		/// </summary>
		public static SQLiteCommandData BuildDropTableCommand(TableScheme scheme)
		{
			return BuildDropTableCommand(scheme.UniqueName);
		}
		/// <summary>
		/// Delegates to the name overload with scheme.UniqueName.
		/// </summary>
		public static SQLiteCommandData BuildCheckTableExistsCommand(TableScheme scheme)
		{
			return BuildCheckTableExistsCommand(scheme.UniqueName);
		}

		/// <summary>
		/// There is no IF EXISTS here, so SQLite reports an error for a table that does not exist.
		/// </summary>
		public static SQLiteCommandData BuildDropTableCommand(string tableName)
		{
			return new SQLiteCommandData(String.Format("DROP TABLE {0}", tableName));
		}

		public static SQLiteCommandData BuildCheckRecordExistsCommand(string uniqueTableName, string recordGuid)
		{
			var command = new SQLiteCommandData("SELECT [" + TableScheme.GuidColumnName + "] FROM [" + uniqueTableName + "] WHERE " + TableScheme.GuidColumnName + "=@guid");
			command.AddParameterWithValue("guid", recordGuid);

			return command;
		}

		public static SQLiteCommandData BuildCheckTableExistsCommand(string tableName)
		{
			// Only tables are matched, not views or indexes. An empty result means no table has
			// that name.
			var command = new SQLiteCommandData("SELECT name FROM sqlite_master WHERE type='table' AND name=@name");
			// Here the table name is a bound value, not part of the text, because it is compared
			// as data in sqlite_master instead of being used as an identifier.
			command.AddParameterWithValue("name", tableName);

			return command;
		}

		/// <summary>
		/// Uses the same column names on both sides of the copy.
		/// </summary>
		public static SQLiteCommandData BuildCopyFromTableToTableCommand(string sourceTableName, string destinationTableName, List<string> columnNames)
		{
			return BuildCopyFromTableToTableCommand(sourceTableName, destinationTableName, columnNames, columnNames);
		}

		/// <summary>
		/// Both names go into the text unquoted; renaming T to T_old gives "ALTER TABLE T RENAME TO
		/// T_old".
		/// </summary>
		public static SQLiteCommandData BuildRenameTableCommand(string tableName, string newTableName)
		{
			return new SQLiteCommandData(String.Format("ALTER TABLE " + tableName + " RENAME TO " + newTableName));
		}

		public static SQLiteCommandData BuildCopyFromTableToTableCommand(string sourceTableName, string destinationTableName, List<string> columnsToSelect, List<string> columnsToSet)
		{
			// The two lists are joined in their given order, so the source and destination columns
			// pair up by position.
			string selectPart = String.Join(", ", columnsToSelect);
			string insertPart = String.Join(", ", columnsToSet);
			// Lists of different lengths give an INSERT whose column count differs from the
			// SELECT's, which SQLite rejects. Example: source T1, destination T2 and columns A and
			// B give "INSERT INTO T2(A, B) SELECT A, B FROM T1".
			return new SQLiteCommandData(String.Format("INSERT INTO {0}({1}) SELECT {2} FROM {3}", destinationTableName, insertPart, selectPart, sourceTableName));
		}

		/// <summary>
		/// Sets every given column to its MetaType's default value in one UPDATE; an empty sequence
		/// leaves the text ending at "SET ".
		/// </summary>
		public static SQLiteCommandData BuildUpdateColumnWithDefaultValues(IEnumerable<Column> columns, TableScheme scheme)
		{
			StringBuilder updateText = new StringBuilder();
			updateText.Append(String.Format("UPDATE {0} SET ", scheme.UniqueName));
			List<SQLiteParameterData> columnsData = new List<SQLiteParameterData>();
			// i counts the columns already written, so a comma goes before every entry except the
			// first: columns A and B give "A=@A,B=@B".
			int i = 0;
			foreach (var column in columns)
			{
				if (i != 0)
					updateText.Append(",");

				updateText.Append(String.Format("{0}=@{0}", column.UniqueName));
				// Each column is reset to its type's default value. No WHERE clause is added, so
				// every row in the table is updated.
				columnsData.Add(new SQLiteParameterData(column.UniqueName, column.MetaType.CreateDefaultValue().SaveToElementaryType()));
				i++;
			}

			var command = new SQLiteCommandData(updateText.ToString());
			command.AddParametersRange(columnsData);

			return command;
		}

		/// <summary>
		/// Reads one field of a record. HasField is checked first, so an unknown column throws
		/// before any SQL is built. The table is taken from row.TableId and the guid from
		/// row.RowId, and LIMIT 1 keeps a single row.
		/// </summary>
		public static SQLiteCommandData BuildSelectFieldCommand(IDataRow row, string columnUniqueName)
		{
			// The ArgumentException names "columnName", not the real parameter name.
			if (!row.HasField(columnUniqueName))
				throw new ArgumentException("Column is not found.", "columnName");

			StringBuilder select = new StringBuilder();
			select.Append("SELECT ");
			select.AppendFormat("[{0}]", columnUniqueName);
			select.AppendFormat(" FROM [{0}] WHERE {1} = @{1} LIMIT 1", row.TableId, TableScheme.GuidColumnName);

			var command = new SQLiteCommandData(select.ToString());
			command.AddParameterWithValue(TableScheme.GuidColumnName, row.RowId);

			return command;
		}

		/// <summary>
		/// Writes data to one field as given, without SaveToElementaryType, so the caller must
		/// supply the value in the form it should be stored in.
		/// </summary>
		public static SQLiteCommandData BuildUpdateFieldCommand(RowID rowID, string columnUniqueName, object data)
		{
			StringBuilder updateText = new StringBuilder();
			updateText.Append(String.Format("UPDATE {0} SET ", rowID.TableID.UniqueName));

			updateText.Append(String.Format("{0}=@{0}", columnUniqueName));

			updateText.Append(String.Format(" WHERE {0}=@{0};", TableScheme.GuidColumnName));

			// The guid is bound from rowID.UniqueName, while the table comes from rowID.TableID.
			var sqliteDatas = new SQLiteParameterData[] { new SQLiteParameterData(columnUniqueName, data), new SQLiteParameterData(TableScheme.GuidColumnName, rowID.UniqueName) };

			// AddParametersRange adds the field value before the guid, so a columnUniqueName equal
			// to the guid column name makes the second add throw.
			SQLiteCommandData command = new SQLiteCommandData(updateText.ToString());
			command.AddParametersRange(sqliteDatas);

			return command;
		}

		/// <summary>
		/// Counts all rows of a bracket-quoted table; BuildSelectTableRowsCount does the same with
		/// the name unquoted.
		/// </summary>
		public static SQLiteCommandData BuildGetRowsCountCommand(string name)
		{
			return new SQLiteCommandData(String.Format("SELECT Count(*) FROM [{0}]", name));
		}

		/// <summary>
		/// Counts the rows whose column equals the given key; the column name also serves as the
		/// parameter name.
		/// </summary>
		public static SQLiteCommandData BuildCountRowsWithFKCommand(string tableId, string columnId, string foreignKey)
		{
			SQLiteCommandData commandData = new SQLiteCommandData(String.Format("select count(*) from {0} where {1}=@{1}", tableId, columnId));
			commandData.AddParameterWithValue(columnId, foreignKey);
			return commandData;
		}

		public static SQLiteCommandData BuildReplaceValueCommand(string tableUniqueName, string columnUniqueName, object fromValue, object toValue)
		{
			var replaceValueCommandText = new StringBuilder();
			var newValueParameterName = "newValue";
			var oldValueParameterName = "oldValue";
			replaceValueCommandText.Append(String.Format("UPDATE {0} SET ", tableUniqueName));
			// Fixed parameter names @newValue and @oldValue are used, so the column name cannot
			// clash with them. Every row holding the old value is changed.
			replaceValueCommandText.Append(String.Format("{0}=@{1}", columnUniqueName, newValueParameterName));
			replaceValueCommandText.Append(String.Format(" WHERE {0}=@{1};", columnUniqueName, oldValueParameterName));

			// Example: replacing "x" with "y" in column C of table T gives "UPDATE T SET
			// C=@newValue WHERE C=@oldValue;" with @newValue bound to "y" and @oldValue to "x".
			var sqliteDatas = new SQLiteParameterData[] { new SQLiteParameterData(newValueParameterName, toValue), new SQLiteParameterData(oldValueParameterName, fromValue) };

			SQLiteCommandData command = new SQLiteCommandData(replaceValueCommandText.ToString());
			command.AddParametersRange(sqliteDatas);

			return command;
		}

		/// <summary>
		/// Returns the guid of every row whose column equals the value; there is no LIMIT, so all
		/// matches come back.
		/// </summary>
		public static SQLiteCommandData BuildSelectRecordGuidsByFieldValueCommand(string tableUniqueName, string columnUniqueName, object value)
		{
			var querytText = new StringBuilder();
			querytText.Append(String.Format("SELECT {0} FROM {1} WHERE {2} = @{2};", TableScheme.GuidColumnName, tableUniqueName, columnUniqueName));

			var sqliteDatas = new SQLiteParameterData[] { new SQLiteParameterData(columnUniqueName, value)};

			SQLiteCommandData command = new SQLiteCommandData(querytText.ToString());
			command.AddParametersRange(sqliteDatas);

			return command;
		}

		public static SQLiteCommandData BuildInsertCommand(string tableUniqueName, List<KeyValuePair<string, object>> values)
		{
			var columnNames = values.Select(x => x.Key).ToList();

			var columns = String.Join(", ", columnNames);
			var valueParameters = String.Join(", ", columnNames.Select(x => '@' + x));
			var query = new SQLiteCommandData(String.Format("INSERT INTO {0}({1}) VALUES ({2});", tableUniqueName, columns, valueParameters));

			foreach (var pair in values)
				query.AddParameterWithValue(pair.Key, pair.Value);

			return query;
		}

		/// <summary>
		/// Returns one column of the first matching row; which row counts as first is up to SQLite,
		/// since there is no ORDER BY.
		/// </summary>
		public static SQLiteCommandData BuildSelectFieldByFieldCommand(string tableUniqueName, string columnToSelect, string conditionColumn, Object conditionColumnValue)
		{
			StringBuilder select = new StringBuilder();

			select.Append("SELECT ");
			select.AppendFormat("[{0}]", columnToSelect);
			select.AppendFormat(" FROM [{0}] WHERE {1} = @{1} LIMIT 1", tableUniqueName, conditionColumn);

			var command = new SQLiteCommandData(select.ToString());
			command.AddParameterWithValue(conditionColumn, conditionColumnValue);

			return command;
		}

		/// <summary>
		/// Works like the overload above but returns at most limit characters from the start
		/// through SUBSTR; the limit is written into the text as a number, not bound. With limit 5
		/// and a stored "abcdefgh" the result is "abcde".
		/// </summary>
		public static SQLiteCommandData BuildSelectFieldByFieldCommand(string tableUniqueName, string columnToSelect, string conditionColumn, object conditionColumnValue, int limit)
		{
			StringBuilder select = new StringBuilder();

			select.Append("SELECT ");
			select.AppendFormat("SUBSTR([{0}], 1, {1})", columnToSelect, limit);
			select.AppendFormat(" FROM [{0}] WHERE {1} = @{1} LIMIT 1", tableUniqueName, conditionColumn);

			var command = new SQLiteCommandData(select.ToString());
			command.AddParameterWithValue(conditionColumn, conditionColumnValue);

			return command;
		}

		/// <summary>
		/// The column order here is the order of the result columns, so readers of journal rows
		/// depend on it. IsActual is not selected.
		/// </summary>
		static string[] _journalFields = { SQLiteScheme.GuidColumnName, SQLiteScheme.TimestampColumnName, SQLiteScheme.ActionColumnName,  
						SQLiteScheme.TableUniqueNameColumnName, SQLiteScheme.ColumnUniqueNameColumnName, SQLiteScheme.RecordGuidColumnName, SQLiteScheme.IsExternalColumnName};

		/// <summary>
		/// Unlike the create statement, this list leaves out "objectId" and IsActual.
		/// </summary>
		static string[] _templateJournalFields = { SQLiteScheme.GuidColumnName, SQLiteScheme.TimestampColumnName, SQLiteScheme.ActionColumnName,  
						SQLiteScheme.TableUniqueNameColumnName, SQLiteScheme.ColumnUniqueNameColumnName, SQLiteScheme.ElementUniqueNameColumnName, SQLiteScheme.StoredFolderUniqueNameColumnName, SQLiteScheme.IsExternalColumnName,
                        SQLiteScheme.Element1UniqueNameColumnName, SQLiteScheme.Element2UniqueNameColumnName, SQLiteScheme.Element3UniqueNameColumnName};
		public static SQLiteCommandData BuildSelectInternalJournalRecordsCommand(long lastSyncMoment)
		{
			StringBuilder select = new StringBuilder();

			select.Append("SELECT ");
			select.AppendFormat("{0}", string.Join(", ", _journalFields));
			// Only entries newer than the last sync, made locally (IsExternal = 0) and still
			// actual are returned. The comparison is strict, so an entry stamped exactly at
			// lastSyncMoment is not sent again.
			select.AppendFormat(" FROM [{0}] WHERE {1} > @{1} AND {2} = 0 AND {3} = 1",
				SQLiteScheme.JournalTableName, SQLiteScheme.TimestampColumnName, SQLiteScheme.IsExternalColumnName, SQLiteScheme.IsActualColumnName);
			
			var command = new SQLiteCommandData(select.ToString());
			// The timestamp parameter is a long, matching the INTEGER column, so the "greater
			// than" comparison is numeric.
			command.AddParameterWithValue(SQLiteScheme.TimestampColumnName, lastSyncMoment);

			return command;
		}
		/// <summary>
		/// Applies the same filters as the record journal version, reading the template journal
		/// with its longer field list.
		/// </summary>
		public static SQLiteCommandData BuildSelectInternalTemplateJournalRecordsCommand(long lastSyncMoment)
		{
			StringBuilder select = new StringBuilder();

			select.Append("SELECT ");
			select.AppendFormat("{0}", string.Join(", ", _templateJournalFields));
			select.AppendFormat(" FROM [{0}] WHERE {1} > @{1} AND {2} = 0 AND {3} = 1",
				SQLiteScheme.TemplatesJournalTableName, SQLiteScheme.TimestampColumnName, SQLiteScheme.IsExternalColumnName, SQLiteScheme.IsActualColumnName);
			var command = new SQLiteCommandData(select.ToString());
			command.AddParameterWithValue(SQLiteScheme.TimestampColumnName, lastSyncMoment);

			return command;
		}

		/// <summary>
		/// Returns every actual entry of the record journal, local and external alike, with no
		/// timestamp filter and no ORDER BY.
		/// </summary>
		public static SQLiteCommandData BuildSelectJournalRecordsCommand()
		{
			StringBuilder select = new StringBuilder();

			select.Append("SELECT ");
			select.AppendFormat("{0}", string.Join(", ", _journalFields));
			select.AppendFormat(" FROM [{0}] WHERE {1} = 1", SQLiteScheme.JournalTableName, SQLiteScheme.IsActualColumnName);
			return new SQLiteCommandData(select.ToString());
		}


		public static SQLiteCommandData BuildSelectJournalRecordsCountCommand()
		{
			StringBuilder select = new StringBuilder();

			select.Append("SELECT ");
			// The joined field list is passed but never used by the format, so this selects only
			// Count(*).
			select.AppendFormat("Count(*)", string.Join(", ", _journalFields));
			select.AppendFormat(" FROM [{0}]  WHERE {1} = 1", SQLiteScheme.JournalTableName, SQLiteScheme.IsActualColumnName);
			return new SQLiteCommandData(select.ToString());
		}

		/// <summary>
		/// Removes the entries that the actuality builders below have marked with IsActual = 0.
		/// </summary>
		public static SQLiteCommandData BuildDeleteInactiveJournalRecordsCommand()
		{
			StringBuilder select = new StringBuilder();

			select.Append("DELETE ");
			select.AppendFormat(" FROM [{0}]  WHERE {1} = 0", SQLiteScheme.JournalTableName, SQLiteScheme.IsActualColumnName);
			return new SQLiteCommandData(select.ToString());
		}

		/// <summary>
		/// Lists every guid stored in the patches table.
		/// </summary>
		public static SQLiteCommandData BuildSelectApplyedPathesCommand()
		{
			StringBuilder select = new StringBuilder();

			select.Append("SELECT ");
			select.AppendFormat("{0}", SQLiteScheme.GuidColumnName);
			select.AppendFormat(" FROM [{0}]", SQLiteScheme.PatchesTableName);
			return new SQLiteCommandData(select.ToString());
		}

        /// <summary>
        /// The column names are joined unquoted and the columns come back in list order; LIMIT 1
        /// keeps only one matching row.
        /// </summary>
        public static SQLiteCommandData BuildSelectFieldsByFieldCommand(string tableUniqueName, List<string> columnsList, string conditionColumn, Object conditionColumnValue)
        {
            StringBuilder select = new StringBuilder();
            
            select.Append("SELECT ");
            select.AppendFormat("{0}", string.Join(", ", columnsList));
            select.AppendFormat(" FROM [{0}] WHERE {1} = @{1} LIMIT 1", tableUniqueName, conditionColumn);

            var command = new SQLiteCommandData(select.ToString());
            command.AddParameterWithValue(conditionColumn, conditionColumnValue);

            return command;
        }

        /// <summary>
        /// Returns the same kind of column list for every row of the table, with no filter.
        /// </summary>
        public static SQLiteCommandData BuildSelectFieldsCommand(string tableUniqueName, List<string> columnsList)
        {
            StringBuilder select = new StringBuilder();

            select.Append("SELECT ");
            select.AppendFormat("{0}", string.Join(", ", columnsList));
            select.AppendFormat(" FROM [{0}]", tableUniqueName);

            return new SQLiteCommandData(select.ToString());
        }


        /// <summary>
        /// Finds the guid of a Delete entry for the record, if one exists. The action is bound as
        /// the enum's integer value, which matches the INTEGER action column. IsActual is not
        /// filtered here.
        /// </summary>
        public static SQLiteCommandData BuildSelectDeleteJournalRecordGuidsCommand(string tableUniqueName, string recordGuid)
		{
			StringBuilder select = new StringBuilder();

			select.Append("SELECT ");
			select.AppendFormat("{0}", SQLiteScheme.GuidColumnName);
			select.AppendFormat(" FROM [{0}] WHERE {1} = @{1} AND {2} = @{2} AND {3} = @{3} LIMIT 1",
				SQLiteScheme.JournalTableName, SQLiteScheme.TableUniqueNameColumnName, SQLiteScheme.RecordGuidColumnName, SQLiteScheme.ActionColumnName);

			var command = new SQLiteCommandData(select.ToString());
			command.AddParameterWithValue(SQLiteScheme.TableUniqueNameColumnName, tableUniqueName);
			command.AddParameterWithValue(SQLiteScheme.RecordGuidColumnName, recordGuid);  
			command.AddParameterWithValue(SQLiteScheme.ActionColumnName, (int)DatabaseJournalAction.Delete);  

			return command;
		}

		/// <summary>
		/// Uses the same filter as the guid lookup above but returns the full journal field list,
		/// in the order of _journalFields.
		/// </summary>
		public static SQLiteCommandData BuildSelectDeleteJournalRecordsCommand(string tableUniqueName, string recordGuid)
		{
			StringBuilder select = new StringBuilder();

			select.Append("SELECT ");
			select.AppendFormat("{0}", string.Join(", ", _journalFields));
			select.AppendFormat(" FROM [{0}] WHERE {1} = @{1} AND {2} = @{2} AND {3} = @{3} LIMIT 1",
				SQLiteScheme.JournalTableName, SQLiteScheme.TableUniqueNameColumnName, SQLiteScheme.RecordGuidColumnName, SQLiteScheme.ActionColumnName);

			var command = new SQLiteCommandData(select.ToString());
			command.AddParameterWithValue(SQLiteScheme.TableUniqueNameColumnName, tableUniqueName);
			command.AddParameterWithValue(SQLiteScheme.RecordGuidColumnName, recordGuid);  
			command.AddParameterWithValue(SQLiteScheme.ActionColumnName, (int)DatabaseJournalAction.Delete);

			return command;
		}

		/// <summary>
		/// Returns the latest UpdateIcon timestamp in the template journal, with the action bound
		/// as the enum's integer value.
		/// </summary>
		public static SQLiteCommandData BuildSelectLocalTimeStampUpdateIconCommand()
		{
			StringBuilder select = new StringBuilder();

			select.Append("SELECT ");
			select.AppendFormat("Max({0})", SQLiteScheme.TimestampColumnName);
			// MAX is an aggregate, so the query always returns one row. Its value is NULL when no
			// entry matches, and LIMIT 1 has no effect.
			select.AppendFormat(" FROM [{0}] WHERE {1} = @{1} LIMIT 1",
				SQLiteScheme.TemplatesJournalTableName, SQLiteScheme.ActionColumnName);

			var command = new SQLiteCommandData(select.ToString());
			command.AddParameterWithValue(SQLiteScheme.ActionColumnName, (int)DatabaseTemplateAction.UpdateIcon);

			return command;
		}


		public static SQLiteCommandData BuildSelectLocalFieldTimestampCommand(string tableUniqueName, string columnUniqueName, string recordGuid)
		{
			StringBuilder select = new StringBuilder();

			select.Append("SELECT ");
			select.AppendFormat("Max({0})", SQLiteScheme.TimestampColumnName);
			select.AppendFormat(" FROM [{0}] WHERE {1} = @{1} AND {2} = @{2} AND (",
				SQLiteScheme.JournalTableName, SQLiteScheme.TableUniqueNameColumnName, SQLiteScheme.RecordGuidColumnName);

			// The Add action needs a parameter name of its own because the action column's name
			// already holds the Edit value; five parameters are bound in total.
			var addActionParameterName = "clmnActionAdd";
			// AND binds tighter than OR, so this reads (table and record match) AND ((column
			// matches AND action is Edit) OR action is Add). An Add entry for the record counts
			// whatever its column is.
			select.AppendFormat("{0} = @{0} AND {1}=@{1} OR {1}=@{2}) LIMIT 1",
				SQLiteScheme.ColumnUniqueNameColumnName, SQLiteScheme.ActionColumnName, addActionParameterName);

			var command = new SQLiteCommandData(select.ToString());
			command.AddParameterWithValue(SQLiteScheme.TableUniqueNameColumnName, tableUniqueName);
			command.AddParameterWithValue(SQLiteScheme.RecordGuidColumnName, recordGuid);  
			command.AddParameterWithValue(SQLiteScheme.ColumnUniqueNameColumnName, columnUniqueName);  
			command.AddParameterWithValue(SQLiteScheme.ActionColumnName, (int)DatabaseJournalAction.Edit); 
			command.AddParameterWithValue(addActionParameterName, (int)DatabaseJournalAction.Add);  


			return command;
		}

        /// <summary>
        /// Counts rows like BuildGetRowsCountCommand, but the name is not bracket-quoted and the
        /// text ends with a semicolon.
        /// </summary>
        public static SQLiteCommandData BuildSelectTableRowsCount(string uniqueName)
        {
            return new SQLiteCommandData(string.Format("SELECT Count(*) FROM {0};", uniqueName));
        }

		/// <summary>
		/// Returns the latest Filter entry timestamp for one stored filter of a table; the filter
		/// name is matched against the stored folder column.
		/// </summary>
		public static SQLiteCommandData BuildSelectLocalFilterTimestampCommand(string tableUniqueName, string filterUniqueName)
		{
			StringBuilder select = new StringBuilder();

			select.Append("SELECT ");
			select.AppendFormat("Max({0})", SQLiteScheme.TimestampColumnName);
			select.AppendFormat(" FROM [{0}] WHERE {1} = @{1} AND ",
				SQLiteScheme.TemplatesJournalTableName, SQLiteScheme.TableUniqueNameColumnName);
			select.AppendFormat("{0} = @{0} AND {1}=@{1} LIMIT 1",
				SQLiteScheme.StoredFolderUniqueNameColumnName, SQLiteScheme.ActionColumnName);

			var command = new SQLiteCommandData(select.ToString());
			command.AddParameterWithValue(SQLiteScheme.TableUniqueNameColumnName, tableUniqueName);
			command.AddParameterWithValue(SQLiteScheme.StoredFolderUniqueNameColumnName, filterUniqueName);
			command.AddParameterWithValue(SQLiteScheme.ActionColumnName, (int)DatabaseTemplateAction.Filter);

			return command;
		}

        public static SQLiteCommandData BuildSelectLocalElementTimeStampCommand(string element1UniqueName, string element2UniqueName, string element3UniqueName)
        {
            StringBuilder select = new StringBuilder();

            select.Append("SELECT ");
            select.AppendFormat("Max({0})", SQLiteScheme.TimestampColumnName);
            select.AppendFormat(" FROM [{0}] WHERE ",
                SQLiteScheme.TemplatesJournalTableName);
            // "X = @X OR X IS NULL AND @X IS NULL" treats two NULLs as equal, which plain "="
            // never does. A null element name therefore matches journal rows where that element is
            // NULL.
            select.AppendFormat("({0} = @{0} OR {0} IS NULL AND @{0} IS NULL)", SQLiteScheme.Element1UniqueNameColumnName);
            select.AppendFormat(" AND ({0} = @{0} OR {0} IS NULL AND @{0} IS NULL)", SQLiteScheme.Element2UniqueNameColumnName);
            select.AppendFormat(" AND ({0} = @{0} OR {0} IS NULL AND @{0} IS NULL)", SQLiteScheme.Element3UniqueNameColumnName);

            // All three names are bound even when null, because each appears twice in the text,
            // once in the equality and once in the IS NULL test. Example: names R, null and null
            // match rows with Element1 equal to R and both other element columns NULL.
            var command = new SQLiteCommandData(select.ToString());
			command.AddParameterWithValue(SQLiteScheme.Element1UniqueNameColumnName, element1UniqueName);
            command.AddParameterWithValue(SQLiteScheme.Element2UniqueNameColumnName, element2UniqueName);
            command.AddParameterWithValue(SQLiteScheme.Element3UniqueNameColumnName, element3UniqueName);

            return command;
        }
        /// <summary>
        /// Uses the same null-safe element match, narrowed to one action, so the result is the
        /// latest timestamp of that action for exactly that set of element names.
        /// </summary>
        public static SQLiteCommandData BuildSelectLocalElementTimeStampCommand(string element1UniqueName, string element2UniqueName, string element3UniqueName, DatabaseTemplateAction action)
        {
            StringBuilder select = new StringBuilder();

            select.Append("SELECT ");
            select.AppendFormat("Max({0})", SQLiteScheme.TimestampColumnName);
            select.AppendFormat(" FROM [{0}] WHERE ",
                SQLiteScheme.TemplatesJournalTableName);
            select.AppendFormat("({0} = @{0} OR {0} IS NULL AND @{0} IS NULL)", SQLiteScheme.Element1UniqueNameColumnName);
            select.AppendFormat(" AND ({0} = @{0} OR {0} IS NULL AND @{0} IS NULL)", SQLiteScheme.Element2UniqueNameColumnName);
            select.AppendFormat(" AND ({0} = @{0} OR {0} IS NULL AND @{0} IS NULL)", SQLiteScheme.Element3UniqueNameColumnName);
			select.AppendFormat(" AND {0} = @{0}", SQLiteScheme.ActionColumnName);

            var command = new SQLiteCommandData(select.ToString());
            command.AddParameterWithValue(SQLiteScheme.Element1UniqueNameColumnName, element1UniqueName);
            command.AddParameterWithValue(SQLiteScheme.Element2UniqueNameColumnName, element2UniqueName);
            command.AddParameterWithValue(SQLiteScheme.Element3UniqueNameColumnName, element3UniqueName);
            command.AddParameterWithValue(SQLiteScheme.ActionColumnName, (int)action);

            return command;
        }
		/// <summary>
		/// Returns the latest Field action timestamp for one column of a table in the template
		/// journal; MAX yields one row holding NULL when nothing matches.
		/// </summary>
		public static SQLiteCommandData BuildSelectLocalColumnTimestampCommand(string tableUniqueName, string columnUniqueName)
		{
			StringBuilder select = new StringBuilder();

			select.Append("SELECT ");
			select.AppendFormat("Max({0})", SQLiteScheme.TimestampColumnName);
			select.AppendFormat(" FROM [{0}] WHERE {1} = @{1} AND ",
				SQLiteScheme.TemplatesJournalTableName, SQLiteScheme.TableUniqueNameColumnName);
			select.AppendFormat("{0} = @{0} AND {1}=@{1} LIMIT 1",
				SQLiteScheme.ColumnUniqueNameColumnName, SQLiteScheme.ActionColumnName);

			var command = new SQLiteCommandData(select.ToString());
			command.AddParameterWithValue(SQLiteScheme.TableUniqueNameColumnName, tableUniqueName);
			command.AddParameterWithValue(SQLiteScheme.ColumnUniqueNameColumnName, columnUniqueName);
			command.AddParameterWithValue(SQLiteScheme.ActionColumnName, (int)DatabaseTemplateAction.Field);

			return command;
		}
		/// <summary>
		/// Same pattern, matching the expression name against the element unique name column
		/// together with the Element action.
		/// </summary>
		public static SQLiteCommandData BuildSelectLocalExpressionTimestampCommand(string tableUniqueName, string expressionUniqueName)
		{
			StringBuilder select = new StringBuilder();

			select.Append("SELECT ");
			select.AppendFormat("Max({0})", SQLiteScheme.TimestampColumnName);
			select.AppendFormat(" FROM [{0}] WHERE {1} = @{1} AND ",
				SQLiteScheme.TemplatesJournalTableName, SQLiteScheme.TableUniqueNameColumnName);
			select.AppendFormat("{0} = @{0} AND {1}=@{1} LIMIT 1",
				SQLiteScheme.ElementUniqueNameColumnName, SQLiteScheme.ActionColumnName);

			var command = new SQLiteCommandData(select.ToString());
			command.AddParameterWithValue(SQLiteScheme.TableUniqueNameColumnName, tableUniqueName);
			command.AddParameterWithValue(SQLiteScheme.ElementUniqueNameColumnName, expressionUniqueName);
			command.AddParameterWithValue(SQLiteScheme.ActionColumnName, (int)DatabaseTemplateAction.Element);

			return command;
		}
		/// <summary>
		/// Matches table-level entries only, by table name and the Table action, whatever the other
		/// name columns hold.
		/// </summary>
		public static SQLiteCommandData BuildSelectLocalTableTimestampCommand(string tableUniqueName)
		{
			StringBuilder select = new StringBuilder();

			select.Append("SELECT ");
			select.AppendFormat("Max({0})", SQLiteScheme.TimestampColumnName);
			select.AppendFormat(" FROM [{0}] WHERE {1} = @{1} AND ",
				SQLiteScheme.TemplatesJournalTableName, SQLiteScheme.TableUniqueNameColumnName);
			select.AppendFormat("{0} = @{0} LIMIT 1",
				SQLiteScheme.ActionColumnName);

			var command = new SQLiteCommandData(select.ToString());
			command.AddParameterWithValue(SQLiteScheme.TableUniqueNameColumnName, tableUniqueName);
			command.AddParameterWithValue(SQLiteScheme.ActionColumnName, (int)DatabaseTemplateAction.Table);

			return command;
		}
        /// <summary>
        /// The Form counterpart of the table query, with the same shape and only the action value
        /// changed.
        /// </summary>
        public static SQLiteCommandData BuildSelectLocalFormTimestampCommand(string tableUniqueName)
        {
            StringBuilder select = new StringBuilder();

            select.Append("SELECT ");
            select.AppendFormat("Max({0})", SQLiteScheme.TimestampColumnName);
            select.AppendFormat(" FROM [{0}] WHERE {1} = @{1} AND ",
                SQLiteScheme.TemplatesJournalTableName, SQLiteScheme.TableUniqueNameColumnName);
            select.AppendFormat("{0}=@{0} LIMIT 1",
                SQLiteScheme.ActionColumnName);

            var command = new SQLiteCommandData(select.ToString());
            command.AddParameterWithValue(SQLiteScheme.TableUniqueNameColumnName, tableUniqueName);
            command.AddParameterWithValue(SQLiteScheme.ActionColumnName, (int)DatabaseTemplateAction.Form);

            return command;
        }

        public static SQLiteCommandData BuildSelectRecordGuidsByBrokenReferencesCommand(string tableUniqueName, string columnUniqueName, string relatedTableUniqueName)
        {
            StringBuilder select = new StringBuilder();

            select.Append("SELECT ");
            // The LEFT JOIN plus "related guid IS NULL" finds rows whose foreign key points at a
            // missing record. Rows whose key itself is NULL are excluded, and at most one offender
            // is returned.
            select.AppendFormat("{1}.{0} AS id, {1}.{3} AS fk FROM {1} LEFT JOIN {2} ON {1}.{3} = {2}.{0} WHERE {2}.{0} IS NULL " +
                " AND NOT({1}.{3} IS NULL) LIMIT 1", TableScheme.GuidColumnName, tableUniqueName, relatedTableUniqueName, columnUniqueName);

            // No parameters are bound because all three names are written into the text. The
            // result row gives the offending row's guid as id and its foreign key as fk.
            var command = new SQLiteCommandData(select.ToString());

            return command;
        }

        public static SQLiteCommandData BuildChangeJournalRecordsActualityOnDeletion(string tableUniqueName, string recordGuid)
		{
			StringBuilder update = new StringBuilder();

			// Every journal entry for the record except the Delete entry is marked not actual, so
			// only the deletion takes part in later syncs.
			update.AppendFormat("UPDATE {0} SET {1} = 0 WHERE {2} = @{2} AND {3}=@{3} AND {4}<>@{4} ",
				SQLiteScheme.JournalTableName, SQLiteScheme.IsActualColumnName, SQLiteScheme.TableUniqueNameColumnName, SQLiteScheme.RecordGuidColumnName
				, SQLiteScheme.ActionColumnName);

			var command = new SQLiteCommandData(update.ToString());
			command.AddParameterWithValue(SQLiteScheme.TableUniqueNameColumnName, tableUniqueName);
			command.AddParameterWithValue(SQLiteScheme.RecordGuidColumnName, recordGuid);
			command.AddParameterWithValue(SQLiteScheme.ActionColumnName, (int)DatabaseJournalAction.Delete);

			return command;
		}

		public static SQLiteCommandData BuildChangeJournalRecordsActualityOnUpdate(string tableUniqueName, string columnUniqueName, string recordGuid, long timeStamp)
		{
			StringBuilder update = new StringBuilder();

			// Only entries for the same table, column and record with a strictly older timestamp
			// are cleared, so the newest edit stays actual. An entry with the same timestamp is
			// kept too.
			update.AppendFormat("UPDATE {0} SET {1} = 0 WHERE {2} = @{2} AND {3}=@{3} AND {4}=@{4} AND {5}<@{5};",
				SQLiteScheme.JournalTableName, SQLiteScheme.IsActualColumnName, SQLiteScheme.TableUniqueNameColumnName, SQLiteScheme.ColumnUniqueNameColumnName
				, SQLiteScheme.RecordGuidColumnName, SQLiteScheme.TimestampColumnName);

			// Example: with timeStamp 100, entries for the same table, column and record stamped
			// 90 or 99 get IsActual 0, while those stamped 100 or later keep their value.
			var command = new SQLiteCommandData(update.ToString());
			command.AddParameterWithValue(SQLiteScheme.TableUniqueNameColumnName, tableUniqueName);
			command.AddParameterWithValue(SQLiteScheme.RecordGuidColumnName, recordGuid);
			command.AddParameterWithValue(SQLiteScheme.ColumnUniqueNameColumnName, columnUniqueName);
			command.AddParameterWithValue(SQLiteScheme.TimestampColumnName, timeStamp);

			return command;
		}
        /// <summary>
        /// Clears the actuality of template journal entries that describe the element being
        /// removed, chosen by which names are set on the record. The parameters bound below must
        /// cover every placeholder that the optional clauses add.
        /// </summary>
        public static SQLiteCommandData BuildChangeTableJournalRecordsActualtyOnDeletion(DatabaseTemplateJournalRecord record)
		{
			StringBuilder update = new StringBuilder();

			// The table name is compared null-safely, so a record with no table matches rows that
			// also have no table. Rows with the add action of the record being deleted stay
			// actual.
			update.AppendFormat(@"UPDATE {0} SET {1} = 0 WHERE ({2} IS NULL AND @{2} IS NULL OR {2} = @{2}) AND {3}<>@{3} ",
				   SQLiteScheme.TemplatesJournalTableName, SQLiteScheme.IsActualColumnName, SQLiteScheme.TableUniqueNameColumnName, SQLiteScheme.ActionColumnName);

			// Each optional clause is added only for a non-empty name, so a record with only a
			// table name affects every row of that table except those whose action equals the
			// chosen one.
			if (!string.IsNullOrEmpty(record.ColumnUniqueName))
				update.AppendFormat(" AND {0} = @{0}", SQLiteScheme.ColumnUniqueNameColumnName);

			if (!string.IsNullOrEmpty(record.ExpressionUniqueName))
				update.AppendFormat(" AND {0} = @{0}", SQLiteScheme.ElementUniqueNameColumnName);

			if (!string.IsNullOrEmpty(record.StoredFiterUniqueName))
				update.AppendFormat(" AND {0} = @{0}", SQLiteScheme.StoredFolderUniqueNameColumnName);

            if (!string.IsNullOrEmpty(record.Element1UniqueName))
                update.AppendFormat(" AND {0} = @{0}", SQLiteScheme.Element1UniqueNameColumnName);
            if (!string.IsNullOrEmpty(record.Element2UniqueName))
                update.AppendFormat(" AND {0} = @{0}", SQLiteScheme.Element2UniqueNameColumnName);
            if (!string.IsNullOrEmpty(record.Element3UniqueName))
                update.AppendFormat(" AND {0} = @{0}", SQLiteScheme.Element3UniqueNameColumnName);

			var command = new SQLiteCommandData(update.ToString());
			command.AddParameterWithValue(SQLiteScheme.TableUniqueNameColumnName, record.TableUniqueName);


            // The action is chosen in this order, and a later match overrides an earlier one:
            // table, field, element, filter, then the explicit actions. A record with both a
            // column and an element name is therefore compared as AddElement. The extra AND
            // clauses above depend only on which names are non-empty.
            DatabaseTemplateAction action = DatabaseTemplateAction.AddTable;
			if (!string.IsNullOrEmpty(record.ColumnUniqueName))
			{
				action = DatabaseTemplateAction.AddField;
				command.AddParameterWithValue(SQLiteScheme.ColumnUniqueNameColumnName, record.ColumnUniqueName);
			}

			if (!string.IsNullOrEmpty(record.ExpressionUniqueName))
			{
				action = DatabaseTemplateAction.AddElement;
				command.AddParameterWithValue(SQLiteScheme.ElementUniqueNameColumnName, record.ExpressionUniqueName);
			}

			if (!string.IsNullOrEmpty(record.StoredFiterUniqueName))
			{
				action = DatabaseTemplateAction.AddFilter;
				command.AddParameterWithValue(SQLiteScheme.StoredFolderUniqueNameColumnName, record.StoredFiterUniqueName);
			}

            // For AddReport, AddImage and AddIcon the element parameters are bound from the
            // action, while the WHERE clauses above were added only for non-empty names. A
            // parameter with no clause is unused; every clause gets its value bound below.
            if (record.Action == DatabaseTemplateAction.AddReport)
            {
                action = DatabaseTemplateAction.AddReport;
                command.AddParameterWithValue(SQLiteScheme.Element1UniqueNameColumnName, record.Element1UniqueName);

            }
            if (record.Action == DatabaseTemplateAction.AddImage)
            {
                action = DatabaseTemplateAction.AddImage;
                command.AddParameterWithValue(SQLiteScheme.Element1UniqueNameColumnName, record.Element1UniqueName);
                command.AddParameterWithValue(SQLiteScheme.Element2UniqueNameColumnName, record.Element2UniqueName);
                command.AddParameterWithValue(SQLiteScheme.Element3UniqueNameColumnName, record.Element3UniqueName);

            }
            if (record.Action == DatabaseTemplateAction.AddIcon)
            {
                action = DatabaseTemplateAction.AddIcon;
                command.AddParameterWithValue(SQLiteScheme.Element1UniqueNameColumnName, record.Element1UniqueName);
                command.AddParameterWithValue(SQLiteScheme.Element2UniqueNameColumnName, record.Element2UniqueName);

            }
            // AddFilter can also be set by a stored filter name above; this branch keeps it and
            // also binds Element1 and Element2.
            if (record.Action == DatabaseTemplateAction.AddReportTemplate || record.Action == DatabaseTemplateAction.AddFormTemplate
                || record.Action == DatabaseTemplateAction.AddFilterTemplate || record.Action == DatabaseTemplateAction.AddFilter)
            {
                action = record.Action;
                command.AddParameterWithValue(SQLiteScheme.Element1UniqueNameColumnName, record.Element1UniqueName);
                command.AddParameterWithValue(SQLiteScheme.Element2UniqueNameColumnName, record.Element2UniqueName);
            }
            // The indexer adds a missing key or replaces an existing one, so these three lines
            // never throw on duplicates, unlike AddParameterWithValue, and they leave each element
            // parameter holding the record's value whether or not a branch above added it.
            command.Parameters["@" + SQLiteScheme.Element1UniqueNameColumnName] = record.Element1UniqueName;
            command.Parameters["@" + SQLiteScheme.Element2UniqueNameColumnName] = record.Element2UniqueName;
            command.Parameters["@" + SQLiteScheme.Element3UniqueNameColumnName] = record.Element3UniqueName;
			// The action is added last, after the chain of checks above has settled its final
			// value.
			command.AddParameterWithValue(SQLiteScheme.ActionColumnName, (int)action);

			return command;
		}

		public static SQLiteCommandData BuildChangeTableJournalRecordsActualityOnUpdate(DatabaseTemplateJournalRecord record)
		{
			StringBuilder update = new StringBuilder();

			// Every name is compared null-safely, so only entries for the same element set lose
			// actuality. The comparison is against older timestamps of the same action; the record
			// itself, with an equal timestamp, is left as is.
			update.AppendFormat(@"
                UPDATE {0} 
                    SET {1} = 0 
                WHERE 
                    (@{2} IS NULL AND {2} IS NULL OR {2} = @{2})
                    AND (@{3} IS NULL AND {3} IS NULL OR {3} = @{3}) 
                    AND {4}<@{4} 
                    AND {5} = @{5} 
                    AND (@{6} IS NULL AND {6} IS NULL OR {6} = @{6}) 
                    AND (@{7} IS NULL AND {7} IS NULL OR {7} = @{7})
                    AND (@{8} IS NULL AND {8} IS NULL OR {8} = @{8})
                    AND (@{9} IS NULL AND {9} IS NULL OR {9} = @{9})
                    AND (@{10} IS NULL AND {10} IS NULL OR {10} = @{10})
                ", SQLiteScheme.TemplatesJournalTableName, SQLiteScheme.IsActualColumnName, SQLiteScheme.TableUniqueNameColumnName, SQLiteScheme.ColumnUniqueNameColumnName
				, SQLiteScheme.TimestampColumnName, SQLiteScheme.ActionColumnName, SQLiteScheme.ElementUniqueNameColumnName, SQLiteScheme.StoredFolderUniqueNameColumnName
                , SQLiteScheme.Element1UniqueNameColumnName, SQLiteScheme.Element2UniqueNameColumnName, SQLiteScheme.Element3UniqueNameColumnName);

			// All seven names plus the timestamp and the action are bound, nulls included, because
			// every one of these placeholders appears in the text whatever the record holds.
			var command = new SQLiteCommandData(update.ToString());
			command.AddParameterWithValue(SQLiteScheme.TableUniqueNameColumnName, record.TableUniqueName);
			command.AddParameterWithValue(SQLiteScheme.ColumnUniqueNameColumnName, record.ColumnUniqueName);
			command.AddParameterWithValue(SQLiteScheme.ElementUniqueNameColumnName, record.ExpressionUniqueName);
			command.AddParameterWithValue(SQLiteScheme.StoredFolderUniqueNameColumnName, record.StoredFiterUniqueName);
            command.AddParameterWithValue(SQLiteScheme.Element1UniqueNameColumnName, record.Element1UniqueName);
            command.AddParameterWithValue(SQLiteScheme.Element2UniqueNameColumnName, record.Element2UniqueName);
            command.AddParameterWithValue(SQLiteScheme.Element3UniqueNameColumnName, record.Element3UniqueName);
			command.AddParameterWithValue(SQLiteScheme.TimestampColumnName, record.TimeStamp);
			command.AddParameterWithValue(SQLiteScheme.ActionColumnName, (int)record.Action);
			return command;
		}
		/// <summary>
		/// Clears every record journal entry for one column of a table, whatever its action or
		/// timestamp.
		/// </summary>
		public static SQLiteCommandData BuildChangeJournalRecordsActualityOnColumnDeletion(string tableUniqueName, string columnUniqueName)
		{
			StringBuilder update = new StringBuilder();

			update.AppendFormat("UPDATE {0} SET {1} = 0 WHERE {2} = @{2} AND {3}=@{3}",
				SQLiteScheme.JournalTableName, SQLiteScheme.IsActualColumnName, SQLiteScheme.TableUniqueNameColumnName, SQLiteScheme.ColumnUniqueNameColumnName);

			var command = new SQLiteCommandData(update.ToString());
			command.AddParameterWithValue(SQLiteScheme.TableUniqueNameColumnName, tableUniqueName);
			command.AddParameterWithValue(SQLiteScheme.ColumnUniqueNameColumnName, columnUniqueName);

			return command;
		}

		/// <summary>
		/// Clears every record journal entry of the table, whatever its column, record or action.
		/// </summary>
		public static SQLiteCommandData BuildChangeJournalRecordsActualityOnTableDeletion(string tableUniqueName)
		{
			StringBuilder update = new StringBuilder();

			update.AppendFormat("UPDATE {0} SET {1} = 0 WHERE {2} = @{2}",
				SQLiteScheme.JournalTableName, SQLiteScheme.IsActualColumnName, SQLiteScheme.TableUniqueNameColumnName);

			var command = new SQLiteCommandData(update.ToString());
			command.AddParameterWithValue(SQLiteScheme.TableUniqueNameColumnName, tableUniqueName);

			return command;
		}

		public static SQLiteCommandData BuildChangeJournalRecordsActualityOnReportDeletion(string reportName)
		{
			StringBuilder update = new StringBuilder();

			// Entries for the report keep actuality only for the AddReport action itself.
			update.AppendFormat("UPDATE {0} SET {1} = 0 WHERE {2} = @{2} AND {3} <> @{3}",
				SQLiteScheme.TemplatesJournalTableName, SQLiteScheme.IsActualColumnName, SQLiteScheme.Element1UniqueNameColumnName, SQLiteScheme.ActionColumnName);

			var command = new SQLiteCommandData(update.ToString());
			// Matching is on Element1 alone, so any non-AddReport entry whose Element1 equals the
			// report name is cleared, whatever its other names are.
			command.AddParameterWithValue(SQLiteScheme.Element1UniqueNameColumnName, reportName);
			command.AddParameterWithValue(SQLiteScheme.ActionColumnName, (int)DatabaseTemplateAction.AddReport);

			return command;
		}
        public static SQLiteCommandData BuildChangeJournalRecordsActualityOnFormChanged(string tableUniqueName, long timeStamp)
		{
			StringBuilder update = new StringBuilder();

			// Placeholders are used out of order on purpose: {4} is the action and {3} the
			// timestamp. Only older Form entries of the table are cleared.
			update.AppendFormat("UPDATE {0} SET {1} = 0 WHERE {2} = @{2} AND {4} = @{4} AND {3}<@{3};",
				SQLiteScheme.TemplatesJournalTableName, SQLiteScheme.IsActualColumnName, SQLiteScheme.TableUniqueNameColumnName, SQLiteScheme.TimestampColumnName,
				SQLiteScheme.ActionColumnName);

			var command = new SQLiteCommandData(update.ToString());
			command.AddParameterWithValue(SQLiteScheme.TableUniqueNameColumnName, tableUniqueName);
			// Example: with timeStamp 50, Form entries of the table stamped 40 become not actual,
			// while one stamped 50 keeps its value.
			command.AddParameterWithValue(SQLiteScheme.TimestampColumnName, timeStamp);
            command.AddParameterWithValue(SQLiteScheme.ActionColumnName, (int)DatabaseTemplateAction.Form);

			return command;
		}

		public static SQLiteCommandData BuildPragmaCommand(string tableUniqueName)
		{
			var commandText = String.Format("PRAGMA table_info({0})", tableUniqueName);
			return new SQLiteCommandData(commandText);
		}

		/// <summary>
		/// These are compile-time copies of the SQLiteScheme names. Being const, their values are
		/// built into the code that uses them when it is compiled.
		/// </summary>
		internal const string __tblParameters = SQLiteScheme.ParametersTableName;
		internal const string __tblJournal = SQLiteScheme.JournalTableName;
		internal const string __tblPatches = SQLiteScheme.PatchesTableName;
		internal const string __tblTemplatesJournal = SQLiteScheme.TemplatesJournalTableName;
		internal const string __clmnParameterName = SQLiteScheme.ParameterNameColumnName;
		internal const string __clmnParameterValue = SQLiteScheme.ParameterValueColumnName;
		internal const string __clmnGuid = SQLiteScheme.GuidColumnName;
		internal const string __clmnTimestamp = SQLiteScheme.TimestampColumnName;
		internal const string __clmnAction = SQLiteScheme.ActionColumnName;
		internal const string __clmnTableUniqueName = SQLiteScheme.TableUniqueNameColumnName;
		internal const string __clmnColumnUniqueName = SQLiteScheme.ColumnUniqueNameColumnName;
		internal const string __clmnRecordGuid = SQLiteScheme.RecordGuidColumnName;
		internal const string __clmnIsExternal = SQLiteScheme.IsExternalColumnName;
		internal const string __clmnIsActual = SQLiteScheme.IsActualColumnName;
		internal const string __clmnExpressionUniqueName = SQLiteScheme.ElementUniqueNameColumnName;
		internal const string __clmnStoredFilterUniqueName = SQLiteScheme.StoredFolderUniqueNameColumnName;

		/// <summary>
		/// Backing field for QueryString, assigned once by the constructor.
		/// </summary>
		string _queryString;
		/// <summary>
		/// Parameters start empty and are filled only by the builders, since the setters are
		/// private.
		/// </summary>
		Dictionary<string, object> _parameters = new Dictionary<string, object>();
	}
}
