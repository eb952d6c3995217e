/*
 * Defines the two page orientations. Portrait is set to 0 explicitly, so it is the enum's default
 * value.
 */
namespace GarteTo.DataManager.DataExchange
{
    public enum PageOrientation
    {
        Portrait = 0,
        Landscape
    }
}
