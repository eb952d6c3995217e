/*
 * Gives access to one table of a database held by a DatabaseManager, identified by TableID and
 * tied to a parent row through ForeignKey. Metadata reads (title, forms, image holder, caption
 * font, columns, view settings, stored filters, dropdowns) first call TryGetTemplate, which opens
 * the table's database when it is not the manager's current one. They then look up this table's
 * scheme by name and report LocatingEntityError or null when it is missing. Row reads go through
 * GetTable, which reloads the table on each call, while row writes go straight to the manager.
 * Template edits are sent back through UpdateTemplate, on a clone for dropdowns and in place for
 * filters and view settings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GarteTo.DataManager.Model.Data;
using GarteTo.DataManager.Model.Data.Filtering;
using GarteTo.DataManager.Model.Data.ViewData;
using GarteTo.DataManager.Model.MetaTypes;
using GarteTo.DataManager.Model.Template;

namespace GarteTo.DataManager.DataLayer
{
    internal class TableConnection : ITableConnection
    {
        /// <summary>
        /// Shared with other callers; TryGetTemplate may call OpenDatabase on it and then reads its
        /// CurrentDatabase, so calls here both depend on and can change which database the manager
        /// has open.
        /// </summary>
        private readonly DatabaseManager _databaseManager;

        /// <summary>
        /// parentRowId may be null; GetTable then passes a null parent name to the manager.
        /// </summary>
        public TableConnection(DatabaseManager databaseManager, TableID tableID, RowID parentRowId)
        {
            _databaseManager = databaseManager;
            TableID = tableID;
            ForeignKey = parentRowId;
        }	

		IEnumerable<Column> ITableData.FilterableColumns
		{
			// Gives null, not an empty sequence, when the scheme cannot be found; otherwise the
			// filter on MetaType.Filterable runs lazily when enumerated.
			get { return GetColumns(out var allColumns) != DatabaseOperationResult.Success ? null : allColumns.Where(column => column.MetaType.Filterable); }
		}

		IEnumerable<IDataRow> ITableData.Rows
		{
		    get { return GetTable().Rows.AllItems; }
		}

		public RowID ForeignKey { get; }
		public TableID TableID { get; }

		public TableScheme Scheme
		{
			get { return _databaseManager.GetTableScheme(TableID.DatabaseId.UniqueName, TableID.UniqueName); }
		}

		IEnumerable<TableFilter> ITableFiltersManager.StoredFilters
		{
			get
			{
				// The bool from TryGetTemplate is ignored because template stays null on failure,
				// and the null-conditional chain then yields null.
				TryGetTemplate(out var template);
				var scheme = template?.GetSchemeByName(TableID.UniqueName);
				return scheme?.StoredFilters;
			}
		}

		public DatabaseOperationResult GetTitle(out string title)
		{
			// On failure template is null, the ?. chain gives a null scheme, title becomes null
			// and the result is LocatingEntityError; GetDefaultForm, GetImageHolder and
			// GetCaptionFontProperties use the same pattern.
			TryGetTemplate(out var template);
			var tableScheme = template?.GetSchemeByName(TableID.UniqueName);
			title = tableScheme?.Title;
		    return tableScheme == null ? DatabaseOperationResult.LocatingEntityError : DatabaseOperationResult.Success;
		}

		public DatabaseOperationResult SetTitle(string title)
		{
			TryGetTemplate(out var template);
            // The scheme lookup is only a guard; the caption itself is changed through
            // ChangeTableCaption by database and table names, not by editing the template.
            if (template?.GetSchemeByName(TableID.UniqueName) == null)
				return DatabaseOperationResult.LocatingEntityError;
			_databaseManager.ChangeTableCaption(TableID.DatabaseId.UniqueName, TableID.UniqueName, title);
		    return DatabaseOperationResult.Success;
		}

		public DatabaseOperationResult GetDefaultForm(FormKind formKind, out EditForm editForm)
		{
			TryGetTemplate(out var template);
			var tableScheme = template?.GetSchemeByName(TableID.UniqueName);
			// Success only means the scheme was found; editForm is whatever
			// EditForms.GetDefaultForm returns for formKind.
			editForm = tableScheme?.EditForms.GetDefaultForm(formKind);
		    return tableScheme == null ? DatabaseOperationResult.LocatingEntityError : DatabaseOperationResult.Success;
		}

		public DatabaseOperationResult GetImageHolder(out ImageHolder imageHolder)
		{
			TryGetTemplate(out var template);
			var tableScheme = template?.GetSchemeByName(TableID.UniqueName);
			imageHolder = tableScheme?.ImageHolder;
		    return tableScheme == null ? DatabaseOperationResult.LocatingEntityError : DatabaseOperationResult.Success;
		}

		public DatabaseOperationResult GetCaptionFontProperties(out TextFormatDescriptor descriptor)
		{
			TryGetTemplate(out var template);
			var tableScheme = template?.GetSchemeByName(TableID.UniqueName);
			descriptor = tableScheme?.CaptionFontProperties;
		    return tableScheme == null ? DatabaseOperationResult.LocatingEntityError : DatabaseOperationResult.Success;
		}

		public virtual void AddDataRow(DataRow data)
		{
			_databaseManager.AddDataRow(data);
		}

		public DatabaseOperationResult GetColumns(out IEnumerable<Column> columns)
		{
			TryGetTemplate(out var template);
			var scheme = template?.GetSchemeByName(TableID.UniqueName);
			columns = scheme?.GetColumns();
		    // Here the status follows columns, not the scheme, so a scheme whose GetColumns
		    // returns null also reports LocatingEntityError.
		    return columns == null ? DatabaseOperationResult.LocatingEntityError : DatabaseOperationResult.Success;
		}

		public byte[] GetRawFieldValue(string columnUniqueName, string rowId, int maxlength)
		{
			// A maxlength of 0 selects the manager overload without a length; any other value,
			// negative included, is passed on as the limit.
			return maxlength == 0 ?
					(byte[])_databaseManager.GetRawFieldValue(TableID.DatabaseId.UniqueName, TableID.UniqueName, columnUniqueName, rowId) :
					(byte[])_databaseManager.GetRawFieldValue(TableID.DatabaseId.UniqueName, TableID.UniqueName, columnUniqueName, rowId, maxlength);
		}

		public SimpleDropdownValueItemsDescriptor GetSimpleDropdown(string dropdownUniqueName)
		{
			SimpleDropdownValueItemsDescriptor itemsDescriptor = null;
			if (TryGetTemplate(out var template))
			{
				var scheme = template.GetSchemeByName(TableID.UniqueName); 
				// Stays null when the template cannot be had or the name is not in
				// DropdownCollection.
				scheme.DropdownCollection.TryGetValue(dropdownUniqueName, out itemsDescriptor);
			}

			return itemsDescriptor;
		}

		public Table GetTable()
		{
			return _databaseManager.GetTable(TableID.DatabaseId.UniqueName, TableID.UniqueName, ForeignKey?.UniqueName);
		}

		public DatabaseOperationResult GetTableViewSettings(out TableViewSettings settings)
		{
			TryGetTemplate(out var template);
			// A null at any step (template, scheme, TableViews or Default) leaves settings null
			// and gives LocatingEntityError.
			settings = template?.GetSchemeByName(TableID.UniqueName)?.TableViews?.Default;
		    return settings == null ? DatabaseOperationResult.LocatingEntityError : DatabaseOperationResult.Success;
		}

		public IEnumerable<DataRow> LoadAllRows()
		{
		    return GetTable().Rows.AllItems;
		}

		public DataRow LoadDataRow(string rowId)
		{
			// Reloads the table, then scans rows in order for the first whose ID.UniqueName equals
			// rowId with ordinal string equality; null when none match.
			return GetTable().Rows.FirstOrDefault(dataRow => dataRow.ID.UniqueName == rowId);
		}

		public void RemoveDataRow(DataRow data)
		{
			_databaseManager.RemoveDataRow(data);
		}

		public void RemoveSimpleDropdown(string dropdownUniqueName)
		{
			if (TryGetTemplate(out var template))
			{
				// Edits a clone, so the live template only changes through UpdateTemplate.
				var updatedTemplate = template.Clone();
				var scheme = updatedTemplate.GetSchemeByName(TableID.UniqueName); 
				if (scheme.DropdownCollection.Contains(dropdownUniqueName))
				{
					scheme.DropdownCollection.Remove(dropdownUniqueName);
					// Climbs ParentUniqueName to the top scheme, whose name is what UpdateTemplate
					// receives; for example, if this scheme's parent is A and A has no parent, the
					// update names A. Nothing is sent when the dropdown name is absent.
					while (scheme.ParentUniqueName != null)
					{
						scheme = updatedTemplate.GetSchemeByName(scheme.ParentUniqueName);
					}
					_databaseManager.UpdateTemplate(TableID.DatabaseId.UniqueName, scheme.UniqueName, updatedTemplate, false);
				}
			}
		}

		public void SetRawFieldValue(byte[] bytes, string columnUniqueName, string rowId)
		{
			// The row is looked up by rowId first; for an unknown id LoadDataRow returns null, and
			// that null is what WriteFieldValue receives.
			_databaseManager.WriteFieldValue(TableID.DatabaseId.UniqueName,	LoadDataRow(rowId), columnUniqueName, bytes);
		}

		public void SetSimpleDropdown(SimpleDropdownValueItemsDescriptor updatedValuesDescriptor)
		{
			// Same clone-and-climb steps as RemoveSimpleDropdown, but UpdateTemplate is called
			// whenever the template is found.
			if (TryGetTemplate(out var databaseTemplate))
			{
			    var updatedTemplate = databaseTemplate.Clone();
				var scheme = updatedTemplate.GetSchemeByName(TableID.UniqueName); 
				scheme.DropdownCollection.UpdateItems(updatedValuesDescriptor);
				while (scheme.ParentUniqueName != null)
				{
					scheme = updatedTemplate.GetSchemeByName(scheme.ParentUniqueName);
				}
				_databaseManager.UpdateTemplate(TableID.DatabaseId.UniqueName, scheme.UniqueName, updatedTemplate, false);	
			}
		}

		public void UpdateDataRow(DataRow data, IEnumerable<string> modifiedFields)
		{	
			_databaseManager.UpdateDataRow(data, modifiedFields);
		}

		public DatabaseOperationResult UpdateTableViewSettings(TableViewSettings tableViewSettings)
		{
			TryGetTemplate(out var template);
			var scheme = template?.GetSchemeByName(TableID.UniqueName);
		    if (scheme == null)
		        return DatabaseOperationResult.LocatingEntityError;
			// Unlike the dropdown methods, this changes the template from TryGetTemplate directly
			// and sends an empty descriptor list.
			scheme.TableViews.Default = tableViewSettings;
			_databaseManager.UpdateTemplate(TableID.DatabaseId.UniqueName, template, Enumerable.Empty<UpdateDescriptor>());
		    return DatabaseOperationResult.Success;
		}

	    private bool TryGetTemplate(out Template template)
		{
			template = null;
			// Opens the table's database only when its ID differs from the current database's; a
			// null CurrentDatabase also counts as different.
			if (TableID.DatabaseId != _databaseManager.CurrentDatabase?.ID)
			{
				try
				{
					_databaseManager.OpenDatabase(TableID.DatabaseId.UniqueName);
				}
				catch (Exception)
				{
					// Any exception from OpenDatabase is swallowed and reported as false, with
					// template left null.
					return false;
				}
			}
			var currentDatabase = _databaseManager.CurrentDatabase;
			template = currentDatabase.Template;
			return true;
		}

		public DataRow CreateNewRow()
		{
		    return GetTable().NewRow();
		}

		void ITableFiltersManager.RemoveStoredFilter(TableFilter filterToRemove)
		{
			if (TryGetTemplate(out var template))
			{
				var tableScheme = template.GetSchemeByName(TableID.UniqueName);
				// Nothing is changed or sent when no filter of that name is stored; otherwise the
				// scheme is edited in place and a RemoveStoredTableFilter descriptor naming table
				// and filter is sent.
				if (tableScheme.StoredFilters.Contains(filterToRemove.UniqueName))
				{
					tableScheme.StoredFilters.Remove(filterToRemove.UniqueName);
					var descriptor = new UpdateDescriptor
					                 {
					                     Action = DatabaseTemplateAction.RemoveStoredTableFilter,
					                     Element1UniqueName = TableID.UniqueName,
					                     Element2UniqueName = filterToRemove.UniqueName
					                 };
					_databaseManager.UpdateTemplate(TableID.DatabaseId.UniqueName, template, descriptor);
				}
			}
		}

		void ITableFiltersManager.SaveStoredFilter(TableFilter filterToSave)
		{
			if (TryGetTemplate(out var template))
			{
				var tableScheme = template.GetSchemeByName(TableID.UniqueName);
				var updateDescriptor = new UpdateDescriptor
				                       {
				                           Element1UniqueName = TableID.UniqueName,
				                           Element2UniqueName = filterToSave.UniqueName
				                       };
				// Saving under an existing name replaces the filter; for example, saving a filter
				// twice first sends AddStoredTableFilter, then UpdateStoredTableFilter.
				if (tableScheme.StoredFilters.Contains(filterToSave.UniqueName))
				{
					tableScheme.StoredFilters.Remove(filterToSave.UniqueName);
					tableScheme.StoredFilters.Add(filterToSave);
					updateDescriptor.Action = DatabaseTemplateAction.UpdateStoredTableFilter;
				}
				else
				{
					tableScheme.StoredFilters.Add(filterToSave);
					updateDescriptor.Action = DatabaseTemplateAction.AddStoredTableFilter;	
				}
				_databaseManager.UpdateTemplate(TableID.DatabaseId.UniqueName, template, updateDescriptor);
			}
		}

		public DatabaseOperationResult TryGetRawFieldValue(string columnUniqueName, string rowId, int maxLenght, out byte[] result)
		{
			// Checks that the column is among the manager's column descriptors, by case-sensitive
			// name, before reading; rowId is not checked here.
			if (_databaseManager.GetColumnDescriptors(TableID.DatabaseId.UniqueName, TableID.UniqueName)
			                    .FirstOrDefault(ed => ed.UniqueName.Equals(columnUniqueName)) != null)
			{
				// Goes through GetRawFieldValue, so maxLenght 0 still means no limit.
				result = GetRawFieldValue(columnUniqueName, rowId, maxLenght);
				return DatabaseOperationResult.Success;
			}
			result = null;
			return DatabaseOperationResult.LocatingEntityError;
		}
	}
}
