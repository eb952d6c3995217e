namespace GarteTo.DataManager.Model.MetaTypes
{
	/// <summary>
	/// Value of a relation field: the guid of the related record and, once it is looked up, the
	/// value of the related column there. Its text is that value, or the guid while the record
	/// is not looked up.
	/// </summary>
	public class RelationValue
	{
		public RelationValue(string rowId, MetaValue relatedValue)
		{
			RowId = rowId;
			RelatedValue = relatedValue;
		}

		public string RowId { get; }

		public MetaValue RelatedValue { get; }

		public override string ToString()
		{
			return RelatedValue == null ? RowId : RelatedValue.ToString();
		}
	}
}
