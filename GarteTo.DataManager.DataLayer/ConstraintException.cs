using System;

namespace GarteTo.DataManager.DataLayer
{
	/// <summary>
	/// A change refused because it would break a constraint of the stored data.
	/// </summary>
	public class ConstraintException : Exception
	{
		public ConstraintException(string message, Exception innerException)
			: base(message, innerException)
		{
		}
	}
}
