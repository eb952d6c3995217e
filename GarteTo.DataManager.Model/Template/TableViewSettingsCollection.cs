using System.Collections.ObjectModel;

namespace GarteTo.DataManager.Model.Template
{
	/// <summary>
	/// Views of a table; the first one is the default view and is made when first asked for.
	/// </summary>
	public class TableViewSettingsCollection : Collection<TableViewSettings>
	{
		public TableViewSettings Default
		{
			get
			{
				if (Count == 0)
					Add(new TableViewSettings());
				return this[0];
			}
			set
			{
				if (Count == 0)
					Add(value);
				else
					this[0] = value;
			}
		}
	}
}
