namespace GarteTo.DataManager.DataExchange.Syncronization.CloudStorage
{
    /// <summary>
    /// A file or folder of a cloud storage, as folder listings and GetInfo return it.
    /// </summary>
    public class CloudStorageItem
    {
        public CloudStorageItemType ItemType { get; set; }
    }
}
