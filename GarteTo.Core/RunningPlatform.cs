/*
 * Lists three platforms as enum values: iOS, Android and Windows.
 */
namespace GarteTo.Core
{
	public enum RunningPlatform
	{
		iOS,
		Android,
		Windows
	}
}
