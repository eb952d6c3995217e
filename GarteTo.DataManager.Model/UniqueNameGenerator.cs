using System;
using GarteTo.DataManager.Model.Services;

namespace GarteTo.DataManager.Model
{
	/// <summary>
	/// Makes names that are unique everywhere: the prefix followed by a new guid in hex digits,
	/// so the name is also a valid SQL identifier.
	/// </summary>
	public class UniqueNameGenerator : INameGeneratorService
	{
		public static string GetUniqueName(string prefix)
		{
			return prefix + Guid.NewGuid().ToString("N");
		}

		public string GenerateNewUniqueName(string prefix)
		{
			return GetUniqueName(prefix);
		}
	}
}
