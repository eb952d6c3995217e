/*
 * Asynchronously returns the list of databases as entity descriptors, awaited through a Task.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace GarteTo.DataManager.Model.Data
{
	public interface IDatabasesReader
	{
		Task<IEnumerable<EntityDescriptor>> GetDatabasesListAsync();
	}
}
