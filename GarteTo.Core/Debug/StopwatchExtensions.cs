/*
 * Extension methods on Stopwatch that stop it or restart it; each parameterless overload forwards
 * to its message overload with an empty string.
 */
using System.Diagnostics;


namespace GarteTo.Core.Debug
{
	public static class StopwatchExtensions
    {
		public static void WriteAndRestart(this Stopwatch stopwatch, string message)
        {
            stopwatch.Stop();
            // Restart sets the elapsed time back to zero and starts timing again, so the next
            // interval is measured from this call.
            stopwatch.Restart();
        }

        public static void StopAndWrite(this Stopwatch stopwatch, string message)
        {
            // After Stop, the elapsed time stays readable and stops growing.
            stopwatch.Stop();
        }

        public static void StopAndWrite(this Stopwatch stopwatch)
        {
            StopAndWrite(stopwatch, string.Empty);
        }

        public static void StopAndWriteIfMoreThanZero(this Stopwatch stopwatch, string message)
        {
            stopwatch.Stop();
        }

        public static void StopAndWriteIfMoreThanZero(this Stopwatch stopwatch)
        {
            StopAndWriteIfMoreThanZero(stopwatch, string.Empty);
        }

        public static void WriteIfMoreThanZero(this Stopwatch stopwatch, string message)
        {
        }

        public static void	WriteIfMoreThanZero(this Stopwatch stopwatch)
        {
            WriteIfMoreThanZero(stopwatch, string.Empty);
        }
    }
}
