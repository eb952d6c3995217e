/*
 * Keeps all messages in memory, one line each, prefixed by the UTC time in sortable "s" format and
 * a space.
 */
using System;
using System.Text;

namespace GarteTo.Core.Logging
{
	public class TextPlainLogger : PlainLogger
	{
		StringBuilder _log = new StringBuilder();

		public override void WriteMessage(string message)
		{
			_log.Append(DateTime.UtcNow.ToString("s") + " ");
			_log.AppendLine(message);
		}

		public override string GetLogText()
		{
			return _log.ToString();
		}
	}	
}
