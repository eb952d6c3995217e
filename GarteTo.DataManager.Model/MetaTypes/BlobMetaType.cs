using GarteTo.Core.Serialization;

namespace GarteTo.DataManager.Model.MetaTypes
{
	/// <summary>
	/// Bytes, stored as BLOB; they can neither be filtered on nor used in expressions.
	/// </summary>
	[StoredClass("BlobMetaType")]
	public class BlobMetaType : MetaType
	{
		public override bool CanBeUsedInExpressions
		{
			get { return false; }
		}

		public override bool Filterable
		{
			get { return false; }
		}

		public override ElementaryType GetElementaryType()
		{
			return ElementaryType.Stream;
		}
	}
}
