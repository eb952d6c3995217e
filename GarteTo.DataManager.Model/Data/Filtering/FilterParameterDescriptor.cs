namespace GarteTo.DataManager.Model.Data.Filtering
{
	/// <summary>
	/// Describes a parameter a filter asks for.
	/// </summary>
	public class FilterParameterDescriptor
	{
	}
}
