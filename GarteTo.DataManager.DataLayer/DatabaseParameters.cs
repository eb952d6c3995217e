/*
 * Holds the key names of per-database parameters, covering the data version and sync folder,
 * service, timestamp, unsynced-changes flag and banner state, as string constants.
 */
namespace GarteTo.DataManager.DataLayer
{
  public static class DatabaseParameters
  {
    public const string DatabaseVersion = "DatabaseVersion";
    public const string DatabaseSyncFolderNameParameter = "DatabaseSyncFolderName";
    public const string DatabaseSyncCloudStorageParameter = "DatabaseSyncCloudSercvice";
    public const string DatabaseLastSyncTimestamp = "DatabaseLastSyncTimestamp";
    public const string DatabaseHasUnsyncedChanges = "DatabaseHasUnsyncedChanges";
    public const string DatabaseSyncBannerIsShown = "DatabaseSyncBannerIsShown";
  }
}
