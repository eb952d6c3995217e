namespace GarteTo.Core.Logging
{
	/// <summary>
	/// Base of the loggers that collect plain text messages.
	/// </summary>
	public abstract class PlainLogger
	{
		public abstract void WriteMessage(string message);

		public abstract string GetLogText();
	}
}
