/*
 * Flags for the four sides, valued 1, 2, 4 and 8; there is no zero member, so Top|Left is 3 and 0
 * has no name.
 */
using System;
using GarteTo.Core.Localization;

namespace GarteTo.DataManager.Model.Template
{
	[Flags]
	public enum Side
	{
		Top = 1 << 0,
		Left = 1 << 1,
		Right = 1 << 2,
		Bottom = 1 << 3
	}
}
