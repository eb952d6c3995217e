using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace GarteTo.DataManager.Model.Template
{
	/// <summary>
	/// Columns of a table in their order; the name indexer answers null for an unknown name.
	/// </summary>
	public class ColumnCollection : Collection<Column>
	{
		public Column this[string uniqueName]
		{
			get { return this.FirstOrDefault(column => column.UniqueName == uniqueName); }
		}

		public void AddRange(IEnumerable<Column> columns)
		{
			foreach (var column in columns)
				Add(column);
		}

		/// <summary>
		/// Columns that have a SQL column of their own.
		/// </summary>
		public List<Column> GetStorableColumnsList()
		{
			return this.Where(column => column.MetaType.RepresentsStorableMetaValue).ToList();
		}

		/// <summary>
		/// Columns read from SQL when rows are loaded: the storable ones.
		/// </summary>
		public List<Column> GetColumnsToBeLoadedList()
		{
			return GetStorableColumnsList();
		}
	}
}
