namespace GarteTo.DataManager.DataExchange.Export
{
    /// <summary>
    /// The app's display settings that an export follows; the library's caller hands it in.
    /// </summary>
    public interface ISettingsInfoProvider
    {
        double RowHeight { get; }
    }
}
