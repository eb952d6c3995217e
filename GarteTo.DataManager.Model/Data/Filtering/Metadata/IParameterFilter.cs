/*
 * Internal contract that maps a non-null filter parameter descriptor and a meta type to a
 * resulting descriptor.
 */
using GarteTo.DataManager.Model.MetaTypes;

namespace GarteTo.DataManager.Model.Data.Filtering.Metadata
{
	using JetBrains.Annotations;

	internal interface IParameterFilter
	{
		FilterParameterDescriptor Filter([NotNull] FilterParameterDescriptor parameterDescriptor, MetaType metaType);
	}
}
