/*
 * Bit flags that mark a parameter as phone, email or hyperlink; they combine with |, so
 * Phone|Email is 3.
 */
using System;

namespace GarteTo.DataManager.Model.Data.Filtering
{
	[Flags]
	public enum ParameterAttributes
	{
		None = 0,
		Phone = 1 << 0,
		Email = 1 << 1,
		Hyperlink = 1 << 2
	}
}
