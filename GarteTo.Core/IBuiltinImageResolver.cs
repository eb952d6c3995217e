/*
 * Reads the bytes of a named resource asynchronously.
 */
using System.Threading.Tasks;

namespace GarteTo.Core
{
	public interface IBuiltinImageResolver 
	{
		Task<byte[]> ReadResourceBytes(string resourceName);
	}
}
