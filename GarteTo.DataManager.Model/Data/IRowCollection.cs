/*
 * A DataRow list that can be sorted with a supplied comparer; it exposes AllItems, which is
 * another IRowCollection.
 */
using System.Collections.Generic;

namespace GarteTo.DataManager.Model.Data
{
	public interface IRowCollection : IList<DataRow>
	{
		void Sort(IComparer<DataRow> comparer);
		IRowCollection AllItems { get; }
	}
}
