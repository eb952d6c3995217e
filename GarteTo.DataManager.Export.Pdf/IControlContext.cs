/*
 * Designed pixel height and width of a control, used to size signature images.
 */
namespace GarteTo.DataManager.Export.Pdf
{
    internal interface IControlContext
    {
#region Designed size
        double DesignedControlHeightInPixels { get; }
        double DesignedControlWidthInPixels { get; }
#endregion
    }
}
