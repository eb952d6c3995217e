namespace GarteTo.DataManager.Model.MetaTypes
{
	/// <summary>
	/// Width of a signature stroke; the value is the width in pixels.
	/// </summary>
	public enum StrokeWidth
	{
		Thin = 2,
		Medium = 4,
		Thick = 8
	}
}
