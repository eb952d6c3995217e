using System.Linq;

namespace GarteTo.DataManager.Model.MetaTypes
{
	/// <summary>
	/// Reads stored image bytes: a JPEG, PNG, GIF or BMP image is given back as it is, anything
	/// else as null. RequiredRotation is the clockwise turn in degrees that a JPEG's EXIF
	/// orientation asks for before the image is shown.
	/// </summary>
	public class ImageDescriptor
	{
		private static readonly byte[][] Signatures =
		{
			new byte[] { 0xFF, 0xD8 },
			new byte[] { 0x89, 0x50, 0x4E, 0x47 },
			new byte[] { 0x47, 0x49, 0x46 },
			new byte[] { 0x42, 0x4D }
		};

		public byte[] Data { get; set; }

		public byte[] GetImageBytes()
		{
			return Data != null && Signatures.Any(s => Data.Length >= s.Length && Data.Take(s.Length).SequenceEqual(s)) ? Data : null;
		}

		public int RequiredRotation
		{
			get
			{
				switch (ReadExifOrientation())
				{
					case 3:
						return 180;
					case 6:
						return 90;
					case 8:
						return 270;
					default:
						return 0;
				}
			}
		}

		/// <summary>
		/// Walks the JPEG segments to the EXIF one and reads the orientation tag of its first
		/// directory; 0 when there is none.
		/// </summary>
		private int ReadExifOrientation()
		{
			if (Data == null || Data.Length < 4 || Data[0] != 0xFF || Data[1] != 0xD8)
				return 0;
			var position = 2;
			while (position + 4 <= Data.Length && Data[position] == 0xFF)
			{
				var size = (Data[position + 2] << 8) | Data[position + 3];
				if (Data[position + 1] == 0xE1 && position + 10 + 8 <= Data.Length && Data[position + 4] == (byte)'E' && Data[position + 5] == (byte)'x')
				{
					var tiff = position + 10;
					var littleEndian = Data[tiff] == (byte)'I';
					var directory = tiff + (int)Read(tiff + 4, 4, littleEndian);
					var count = directory + 2 <= Data.Length ? Read(directory, 2, littleEndian) : 0;
					for (var i = 0; i < count && directory + 2 + 12 * i + 10 <= Data.Length; i++)
					{
						var entry = directory + 2 + 12 * i;
						if (Read(entry, 2, littleEndian) == 0x0112)
							return (int)Read(entry + 8, 2, littleEndian);
					}
					return 0;
				}
				position += 2 + size;
			}
			return 0;
		}

		private long Read(int offset, int length, bool littleEndian)
		{
			long result = 0;
			for (var i = 0; i < length; i++)
				result = (result << 8) | Data[offset + (littleEndian ? length - 1 - i : i)];
			return result;
		}
	}
}
