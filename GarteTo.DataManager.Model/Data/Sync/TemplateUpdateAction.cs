/*
 * Kinds of template change, covering tables, columns, forms, expressions, stored filters, icons,
 * reports, register parts, simple dropdowns and charts.
 */
namespace GarteTo.DataManager.Model.Data.Sync
{
	public enum TemplateUpdateAction
	{
		/// <summary>
		/// Values are implicit and positional, starting at TableAdded = 0, so inserting a member
		/// shifts every later number; for example, ChartAdded is 33.
		/// </summary>
		TableAdded,
		TableRemoved,
		TableUpdated,
		ColumnAdded,
		ColumnRemoved,
		ColumnUpdated,
		FormUpdated,
		ExpressionAdded,
		ExpressionRemoved,
		ExpressionUpdated,
		StoredFilterAdded,
		StoredFilterRemoved,
		StoredFilterUpdated,
		IconChanged,

		ReportAdded,
		ReportRemoved,
		ReportRenamed,
		RegisterGroupFieldAdded,
		RegisterGroupFieldRenamed,
		RegisterGroupFieldRemoved,
		RegisterAggregationFieldAdded,
		RegisterAggregationFieldRenamed,
		RegisterAggregationFieldRemoved,
		RegisterBindingAdded,
		RegisterBindingRemoved,
		RegisterBindingUpdated,
		SimpleDropDownItemAdded,
		SimpleDropDownItemUpdated,
		SimpleDropDownItemRemoved,
		SimpleDropDownListAdded,
		SimpleDropDownListRemoved,
		SimpleDropDownListReordered,
		TableIconChanged,
		
		ChartAdded,
		ChartRemoved,
		ChartUpdated,
		ChartRenamed,
		
	}
}
