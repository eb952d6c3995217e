namespace GarteTo.DataManager.Model.Template.Charts
{
	/// <summary>
	/// How a chart draws its data.
	/// </summary>
	public enum ChartType
	{
		Bar,
		Line,
		Spline,
		Pie
	}
}
