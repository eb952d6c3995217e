namespace GarteTo.DataManager.DataExchange.Syncronization.CloudStorage
{
    /// <summary>
    /// A file or folder of a cloud storage, addressed by its path.
    /// </summary>
    public class CloudStorageItem
    {
        public string Path { get; set; }

        public CloudStorageItemType ItemType { get; set; }
    }
}
