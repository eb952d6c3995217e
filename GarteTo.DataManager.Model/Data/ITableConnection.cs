/*
 * Per-table handle, identified by TableID, that combines row operations, stored filters, row data
 * and simple dropdown updates. Most getters return a DatabaseOperationResult and deliver their
 * value through an out parameter, so callers should check the result before using that value.
 */
using System.Collections.Generic;
using GarteTo.DataManager.Model.Data.ViewData;
using GarteTo.DataManager.Model.MetaTypes;
using GarteTo.DataManager.Model.ModelPropertyValidation;
using GarteTo.DataManager.Model.Template;

namespace GarteTo.DataManager.Model.Data
{
	public interface ITableConnection : IDataRowOperator, ITableFiltersManager, ITableData, ISimpleDropdownUpdater
	{
		TableID TableID { get; }
		
		DatabaseOperationResult GetColumns(out IEnumerable<Column> columns);

		DatabaseOperationResult GetTitle(out string title);

		DatabaseOperationResult SetTitle(string title);

		DatabaseOperationResult GetDefaultForm(FormKind formKind, out EditForm editForm);


		/// <summary>
		/// Raw field bytes are addressed by column and row id, with a maximum length;
		/// TryGetRawFieldValue instead reports the outcome as a DatabaseOperationResult.
		/// </summary>
		byte[] GetRawFieldValue(string columnUniqueName, string rowId, int maxlength);

		void SetRawFieldValue(byte[] bytes, string columnUniqueName, string rowId);

		DatabaseOperationResult UpdateTableViewSettings(TableViewSettings tableViewSettings);

		DatabaseOperationResult GetTableViewSettings(out TableViewSettings settings);

		DatabaseOperationResult GetImageHolder(out ImageHolder imageHolder);

		DatabaseOperationResult GetCaptionFontProperties(out TextFormatDescriptor descriptor);

		RowID ForeignKey { get; }

		DatabaseOperationResult TryGetRawFieldValue(string columnUniqueName, string rowId, int maxLenght,
			out byte[] result);

		/// <summary>
		/// Both obsolete members raise warnings and steer callers to narrower getters such as
		/// GetColumns or GetTitle.
		/// </summary>
		[System.Obsolete("Do not use GetTable(). Use appropriate methods to get necessary parts.")]
		Table GetTable();

		[System.Obsolete("Do not read full scheme. Use appropriate methods to get necessary parts.")]
		TableScheme Scheme { get; }
	}
}
