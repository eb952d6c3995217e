#if !EIS
using JetBrains.Annotations;
#endif

namespace GarteTo.DataManager.Model.MetaTypes
{
	internal interface IIsNullValueProvider
	{
		bool IsNull { get; }
	}
}
