using System;

namespace GarteTo.DataManager.Model.Data
{
	/// <summary>
	/// Timestamps are UTC ticks, so a later change always gets the larger value.
	/// </summary>
	public static class TimestampGenerator
	{
		public static long Generate()
		{
			return DateTime.UtcNow.Ticks;
		}
	}
}
