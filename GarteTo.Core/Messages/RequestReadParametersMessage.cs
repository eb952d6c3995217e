/*
 * Message holding four name-keyed parameter tables, one per value type; each getter returns the
 * same dictionary instance, so callers fill or read it in place.
 */
using System.Collections.Generic;

namespace GarteTo.Core.Messages
{
	public class RequestReadParametersMessage
	{
		/// <summary>
		/// Keys compare with the default ordinal, case-sensitive string comparer.
		/// </summary>
		public Dictionary<string, string> StringParameters
		{
			get { return _stringParameters; }
		}
		Dictionary<string, string> _stringParameters = new Dictionary<string, string>();

		public Dictionary<string, int> IntParameters
		{
			get { return _intParameters; }
		}
		Dictionary<string, int> _intParameters = new Dictionary<string, int>();

		public Dictionary<string, float> FloatParameters
		{
			get { return _floatParameters; }
		}
		Dictionary<string, float> _floatParameters = new Dictionary<string, float>();

		public Dictionary<string, bool> BoolParameters
		{
			get { return _boolParameters; }
		}
		Dictionary<string, bool> _boolParameters = new Dictionary<string, bool>();
	}
}
