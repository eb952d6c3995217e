using GarteTo.Core.Interfaces;
using GarteTo.DataManager.Model.MetaTypes;

namespace GarteTo.DataManager.Model.Data
{
	/// <summary>
	/// Short description of a database, table or column.
	/// </summary>
	public class EntityDescriptor : ICaptioned, IUniquelyNamed
	{
		public string Caption { get; set; }
		public string UniqueName { get; set; }
		public string Name { get; set; }
		public bool CanBeUsedInExpressions { get; set; }
		public CalculablePresenterMode CalculablePresenter { get; set; }
	}
}
