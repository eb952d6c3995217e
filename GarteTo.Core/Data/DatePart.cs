/*
 * Flag set of date parts; All combines both year forms, month and day.
 */
namespace GarteTo.Core.Data
{
	[System.Flags]
	public enum DatePart
	{
		None	= 0,

		All			= YearLong | Month | Day | YearShort,

		YearShort	= 0x0001,
		Month		= 0x0002,
		Day			= 0x0004,
		YearLong	= 0x0008
	}

}
