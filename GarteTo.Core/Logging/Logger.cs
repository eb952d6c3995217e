/*
 * Static Info and Error accept a tag and message but do nothing with them.
 */
namespace GarteTo.Core.Logging
{
	public class Logger
	{
		public static void Info(string tag, string message)
		{
		}

		public static void Error(string tag, string message)
		{
		}
	}
}
