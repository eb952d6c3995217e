/*
 * Stores byte arrays under the integer ids that Save returns and Load reads back.
 */
namespace GarteTo.Core.Serialization
{
	public interface ISerializationBlobStorage
	{
		int Save(byte[] data);

		byte[] Load(int id);
    }
}
