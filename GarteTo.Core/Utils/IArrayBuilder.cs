/*
 * Internal builder that collects untyped items and returns them as an array object.
 */
namespace GarteTo.Core.Utils
{
	internal interface IArrayBuilder
	{
		void Add(object item);
		object GetArray();
	}
}
