/*
 * PlainLogger that discards every written message and reports only the fixed text given at
 * construction; the shared Instance reports that logging is off.
 */
namespace GarteTo.Core.Logging
{
	public class DummyPlainLogger : PlainLogger
	{
		string _message;

		public DummyPlainLogger(string message)
		{
			_message = message;
		}

		private static PlainLogger _instance = new DummyPlainLogger("Logging is not enabled");

		public static PlainLogger Instance
		{
			get { return _instance; }
		}

		public override string GetLogText()
		{
			return _message;
		}

		public override void WriteMessage(string message)
		{

		}
	}
}
