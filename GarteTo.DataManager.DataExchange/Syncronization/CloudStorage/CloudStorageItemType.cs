/*
 * Marks a cloud storage item as a file or a folder; File is zero, so it is the default value.
 */
namespace GarteTo.DataManager.DataExchange.Syncronization.CloudStorage
{
    public enum CloudStorageItemType
    {
        File,
        Folder
    }
}
