/*
 * Turns signature data bytes into image bytes for a given stroke width and control size.
 */
namespace GarteTo.DataManager.Model.MetaTypes
{
	public interface ISignatureDecoder
	{
		byte[] GetImageBytes(byte[] dataBytes, int strokeWidth, int controlWidth, int controlHeight);
	}
}
