namespace GarteTo.DataManager.Model.Data
{
	/// <summary>
	/// Synchronization state of a database: where it is synchronized, when it last was, and
	/// whether it has changes since.
	/// </summary>
	public class DatabaseSyncInfo
	{
		public string SyncFolderName { get; set; }
		public string CloudStorage { get; set; }
		public long LastSyncTimestamp { get; set; }
		public bool HasUnsyncedChanges { get; set; }
		public bool SyncBannerIsShown { get; set; }
	}
}
