/*
 * Blocks on a task and rethrows the first inner exception instead of the AggregateException that
 * Result and Wait wrap failures in.
 */
using System;
using System.Threading.Tasks;


namespace GarteTo.Core.Tasks
{
	public static class TaskExtensions
	{
		public static T Complete<T>(this Task<T> source)
		{
			try
			{
				return source.Result;
			}
			catch (AggregateException ex)
			{
				throw ex.InnerException;
			}
		}

		public static void Complete(this Task source)
		{
			try
			{
				source.Wait ();
			}
			catch (AggregateException ex)
			{
				throw ex.InnerException;
			}
		}
	}
}
