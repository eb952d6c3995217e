/*
 * Identifies one stored field by table, column, row and value type, and compares by value so it
 * can key dictionaries and sets.
 */
using System;

namespace GarteTo.Core.Expressions
{
	public class FieldDescriptor
	{
		public string TableName { get; set; }
		public string ColumnName { get; set; }
		public string ParentId { get; set; }
		public string RowId { get; set; }
		public DelayedValueType ValueType { get; set; }

		public override bool Equals(object obj)
		{
			FieldDescriptor fd = obj as FieldDescriptor;
			if (fd == null)
			{
				return false;
			}

			// ParentId takes no part in equality, so descriptors that differ only in ParentId
			// compare equal.
			return TableName == fd.TableName && ColumnName == fd.ColumnName && RowId == fd.RowId && ValueType == fd.ValueType;
		}

		public override int GetHashCode()
		{
			return (TableName ?? String.Empty).GetHashCode()
				^ (ColumnName ?? String.Empty).GetHashCode()
				^ (RowId ?? String.Empty).GetHashCode()
				^ ValueType.GetHashCode();
		}
	}
}
