/*
 * A single operation that takes an updated Register and applies it.
 */
using GarteTo.DataManager.Model.Template;

namespace GarteTo.DataManager.Model.Data
{
	public interface IRegisterOperator
	{
		void UpdateRegister(Register register);
	}
}
