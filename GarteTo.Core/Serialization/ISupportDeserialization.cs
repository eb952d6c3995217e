/*
 * Pairs BeginDeserialization and EndDeserialization notifications for an object being
 * deserialized.
 */
namespace GarteTo.Core.Serialization
{
	public interface ISupportDeserialization
	{
		void BeginDeserialization();
		void EndDeserialization();
	}
}
