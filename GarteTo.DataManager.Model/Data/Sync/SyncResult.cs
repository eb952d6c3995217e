/*
 * Flags where NoChanges is 0, the empty set, and DataChanged|TemplateChanged equals 3.
 */
using System;

namespace GarteTo.DataManager.Model.Data.Sync
{
	[Flags]
	public enum SyncResult
	{
		NoChanges = 0,

		DataChanged = 1,

		TemplateChanged = 2
	}
}
