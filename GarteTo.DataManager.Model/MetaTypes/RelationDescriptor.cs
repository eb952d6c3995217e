/*
 * Stored pointer to a table and a column by their unique names. Two descriptors are equal when
 * both names match by ordinary string equality, so null only equals null.
 */
using GarteTo.Core.Serialization;

namespace GarteTo.DataManager.Model.MetaTypes
{
	/// <summary>
	/// Table and column a relation points to.
	/// </summary>
	[StoredClass("RelationDescriptor")]
	public class RelationDescriptor
	{
		[StoredProperty]
		public string UniqueTableName { get; set; }

		[StoredProperty]
		public string UniqueColumnName { get; set; }

		public override bool Equals(object obj)
		{
			var other = obj as RelationDescriptor;
			return other != null && UniqueTableName == other.UniqueTableName && UniqueColumnName == other.UniqueColumnName;
		}

		public override int GetHashCode()
		{
			// A null name hashes as an empty string, and the two hashes are XORed, so a table and
			// column swapped give the same hash.
			return (UniqueTableName ?? string.Empty).GetHashCode() ^ (UniqueColumnName ?? string.Empty).GetHashCode();
		}
	}
}
