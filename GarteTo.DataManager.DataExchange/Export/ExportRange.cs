namespace GarteTo.DataManager.DataExchange.Export
{
    /// <summary>
    /// Which rows of the table an export writes.
    /// </summary>
    public enum ExportRange
    {
        All
    }
}
