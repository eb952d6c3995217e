using System;
using System.Threading;

namespace GarteTo.Core.Utils
{
	/// <summary>
	/// Runs an operation again after an exception of the given type, waiting the delay (in
	/// milliseconds) between attempts; the last attempt's exception reaches the caller.
	/// </summary>
	public static class RetryOperationHelper
	{
		public static void RetryOperationOnException<TException>(Action operation, int attemptsCount, int delay)
			where TException : Exception
		{
			for (int attempt = 1; ; attempt++)
			{
				try
				{
					operation();
					return;
				}
				catch (TException) when (attempt < attemptsCount)
				{
					Thread.Sleep(delay);
				}
			}
		}
	}
}
