/*
 * Nine label positions on a three-by-three grid, from top left to bottom right, each with a
 * localizable name; values run from 0 to 8 in row order.
 */
using GarteTo.Core.Localization;

namespace GarteTo.DataManager.Model.Template.FormControls
{
	public enum LabelAlignment
	{
		[LocalizableName("ModelLabelProperties", "TopLeft", "Top left")]
		TopLeft,
		[LocalizableName("ModelLabelProperties", "TopCenter", "Top center")]
		TopCenter,
		[LocalizableName("ModelLabelProperties", "TopRight", "Top right")]
		TopRight,
		[LocalizableName("ModelLabelProperties", "CenterLeft", "Center left")]
		CenterLeft,
		[LocalizableName("ModelLabelProperties", "Center", "Center")]
		Center,
		[LocalizableName("ModelLabelProperties", "CenterRight", "Center right")]
		CenterRight,
		[LocalizableName("ModelLabelProperties", "BottomLeft", "Bottom left")]
		BottomLeft,
		[LocalizableName("ModelLabelProperties", "BottomCenter", "Bottom center")]
		BottomCenter,
		[LocalizableName("ModelLabelProperties", "BottomRight", "Bottom right")]
		BottomRight,

		/// <summary>
		/// Side-first aliases map onto the same values; for example, Left equals CenterLeft (3) and
		/// Bottom equals BottomCenter (7), and Center has no alias.
		/// </summary>
		LeftTop = TopLeft,
		Top = TopCenter,
		RightTop = TopRight,
		Left = CenterLeft,
		Right = CenterRight,
		LeftBottom = BottomLeft,
		Bottom = BottomCenter,
		RightBottom = BottomRight
	}
}
