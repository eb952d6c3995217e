using GarteTo.Core.Serialization;

namespace GarteTo.DataManager.Model.MetaTypes
{
	/// <summary>
	/// A reference to a record of another table; the value is that record's guid.
	/// </summary>
	[StoredClass("RelationMetaType")]
	public class RelationMetaType : MetaType
	{
		public RelationMetaType()
		{
			RelationDescriptor = new RelationDescriptor();
		}

		[StoredProperty]
		public RelationDescriptor RelationDescriptor { get; set; }

		public override ElementaryType GetElementaryType()
		{
			return ElementaryType.String;
		}

		/// <summary>
		/// A value for the given related record guid, showing the related column of the record
		/// found for it; no guid gives an empty value.
		/// </summary>
		public MetaValue CreateRelationValue(string relatedRowId, Data.DataRow relatedRow)
		{
			return new MetaValue(this, string.IsNullOrEmpty(relatedRowId) ? null : new RelationValue(relatedRowId, relatedRow?[RelationDescriptor.UniqueColumnName]));
		}

		protected override object SaveValue(object value)
		{
			return ((RelationValue)value).RowId;
		}

		protected override object LoadValue(object value)
		{
			return new RelationValue((string)base.LoadValue(value), null);
		}
	}
}
