using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace GarteTo.DataManager.Model.Template
{
	/// <summary>
	/// Top-level tables of a template, found by unique name; child tables live in the forms of
	/// their parents.
	/// </summary>
	public class TableSchemeCollection : Collection<TableScheme>
	{
		/// <summary>
		/// Throws KeyNotFoundException when there is no such table.
		/// </summary>
		public TableScheme this[string uniqueName]
		{
			get
			{
				var scheme = GetIfContains(uniqueName);
				if (scheme == null)
					throw new KeyNotFoundException(uniqueName);
				return scheme;
			}
		}

		public bool Remove(string uniqueName)
		{
			var scheme = GetIfContains(uniqueName);
			return scheme != null && Remove(scheme);
		}

		public TableScheme GetIfContains(string uniqueName)
		{
			return this.FirstOrDefault(scheme => scheme.UniqueName == uniqueName);
		}

		/// <summary>
		/// Looks among the child tables too; null when there is no such table.
		/// </summary>
		public TableScheme GetIfContainsInHierarchy(string uniqueName)
		{
			return Find(this, uniqueName);
		}

		private static TableScheme Find(IEnumerable<TableScheme> schemes, string uniqueName)
		{
			foreach (var scheme in schemes)
			{
				if (scheme.UniqueName == uniqueName)
					return scheme;
				var childSchemes = scheme.GetChildSchemes();
				var found = childSchemes == null ? null : Find(childSchemes, uniqueName);
				if (found != null)
					return found;
			}
			return null;
		}
	}
}
