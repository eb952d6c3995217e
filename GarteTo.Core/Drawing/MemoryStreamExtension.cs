/*
 * Copies a MemoryStream's bytes into a new array sized to its capacity, reading from position
 * zero.
 */
using System.IO;


namespace GarteTo.Core.Drawing
{
	internal static class MemoryStreamExtension
	{
		public static byte[] GetBuffer(this MemoryStream _this)
		{
			byte[] result = new byte[_this.Capacity];
			_this.Position = 0;
			_this.Read(result,0,(int)_this.Length);

			return result;
		}
	}
}
