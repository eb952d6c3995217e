using System.IO;
using System.Reflection;

namespace GarteTo.Core.Utils
{
	/// <summary>
	/// Reads resources embedded in an assembly by their manifest name.
	/// </summary>
	public static class ResourceLoader
	{
		public static Stream GetEmbeddedResourceStream(Assembly assembly, string resourceName)
		{
			return assembly.GetManifestResourceStream(resourceName);
		}

		public static byte[] GetEmbeddedResourceBytes(Assembly assembly, string resourceName)
		{
			using(var stream = GetEmbeddedResourceStream(assembly, resourceName))
			using(var memory = new MemoryStream())
			{
				stream.CopyTo(memory);
				return memory.ToArray();
			}
		}
	}
}
