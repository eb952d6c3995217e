/*
 * Marked obsolete with error set to true, so any reference to this interface fails to compile.
 */
using System.Diagnostics.CodeAnalysis;
using GarteTo.DataManager.Model.Template;

namespace GarteTo.DataManager.Model.Data
{
	[System.Obsolete("Does not seem to be used.", true)]
	public interface ITableSchemeServiceProvider
	{
		TableScheme GetScheme(string tableUniqueName);
	}
}
