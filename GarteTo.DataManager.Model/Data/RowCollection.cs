using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace GarteTo.DataManager.Model.Data
{
	/// <summary>
	/// Rows of a table. Nothing is filtered out here, so AllItems is the collection itself.
	/// </summary>
	public class RowCollection : Collection<DataRow>, IRowCollection
	{
		public IRowCollection AllItems
		{
			get { return this; }
		}

		public void Sort(IComparer<DataRow> comparer)
		{
			((List<DataRow>)Items).Sort(comparer);
		}
	}
}
