/*
 * Obsolete with error set, so any reference to ILogger fails to compile.
 */
using System;

namespace GarteTo.Core.Logging
{
    [Obsolete("Could not find usage. Should be removed.", true)]
	public interface ILogger
	{
		void Info(string tag, string message);
		void Error(string tag, string message);
	}
}
