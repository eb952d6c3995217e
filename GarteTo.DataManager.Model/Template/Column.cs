using GarteTo.Core.Serialization;
using GarteTo.DataManager.Model.MetaTypes;
using GarteTo.DataManager.Model.Template.FormControls;

namespace GarteTo.DataManager.Model.Template
{
	/// <summary>
	/// Field of a table: UniqueName is the SQL column name, MetaType says how values are stored.
	/// Two columns are equal when their values are, so two copies of a template can be compared.
	/// </summary>
	[StoredClass("Column")]
	public class Column
	{
		[StoredProperty]
		public string UniqueName { get; set; }

		[StoredProperty]
		public string Name { get; set; }

		[StoredProperty]
		public MetaType MetaType { get; set; }

		/// <summary>
		/// Simple dropdown columns hold item ids, so they count as enum fields.
		/// </summary>
		public ColumnFormControlType ColumnType
		{
			get { return MetaType is SimpleDropdownListMetaType ? ColumnFormControlType.SimpleDropdown : ColumnFormControlType.Default; }
		}

		/// <summary>
		/// Elementary value written into existing rows when the column is added.
		/// </summary>
		public object DefaultValue
		{
			get { return MetaType.CreateDefaultValue().SaveToElementaryType(); }
		}

		public override bool Equals(object obj)
		{
			var other = obj as Column;
			return other != null && UniqueName == other.UniqueName && Name == other.Name && Equals(MetaType, other.MetaType);
		}

		public override int GetHashCode()
		{
			return UniqueName == null ? 0 : UniqueName.GetHashCode();
		}
	}
}
