/*
 * How a property is stored: as Content, as a Reference, or marked Obsolete.
 */
namespace GarteTo.Core.Serialization
{
	public enum PropertyStoreMode
	{
		Content,

		Reference,

		Obsolete
	}
}
