/*
 * Carries the path of a created file as a data contract named FileCreated.
 */
namespace GarteTo.Core.Messages
{
	[System.Runtime.Serialization.DataContractAttribute(Name = "FileCreated")]
	public class FileCreatedMessage
	{
		public string Path { get; set; }
	}
}
