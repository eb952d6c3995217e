using System.Linq;
using GarteTo.Core.Serialization;

namespace GarteTo.DataManager.Model.Template
{
	/// <summary>
	/// A dropdown list: its unique name and its items in order. Two lists are equal when their
	/// names and items are.
	/// </summary>
	[StoredClass("SimpleDropdownValueItemsDescriptor")]
	public class SimpleDropdownValueItemsDescriptor
	{
		public SimpleDropdownValueItemsDescriptor()
		{
			DropdownValues = new SimpleDropdownValueCollection();
		}

		[StoredProperty]
		public string UniqueName { get; set; }

		[StoredProperty]
		public SimpleDropdownValueCollection DropdownValues { get; set; }

		public override bool Equals(object obj)
		{
			var other = obj as SimpleDropdownValueItemsDescriptor;
			return other != null && UniqueName == other.UniqueName && DropdownValues.SequenceEqual(other.DropdownValues);
		}

		public override int GetHashCode()
		{
			return UniqueName == null ? 0 : UniqueName.GetHashCode();
		}
	}
}
