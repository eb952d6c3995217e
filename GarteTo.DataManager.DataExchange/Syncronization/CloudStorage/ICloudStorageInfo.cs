namespace GarteTo.DataManager.DataExchange.Syncronization.CloudStorage
{
    /// <summary>
    /// Per-service capability flags that callers can query through ICloudStorage.Info.
    /// </summary>
    public interface ICloudStorageInfo
    {
        /// <summary>
        /// Поддерживается ли этим облаком каталог, созданный через облачные приложения (AppFolder)
        /// </summary>
        bool RequiresAppFolderSearchSupport { get; }
    }
}
