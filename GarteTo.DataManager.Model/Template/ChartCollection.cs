/*
 * Named Collection<Chart> type; it adds no members or checks to the base list.
 */
using System.Collections.ObjectModel;

namespace GarteTo.DataManager.Model.Template
{
	public class ChartCollection : Collection<Chart>
	{
	}
}
