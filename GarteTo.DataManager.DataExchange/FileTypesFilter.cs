namespace GarteTo.DataManager.DataExchange
{
    /// <summary>
    /// Kinds of file an export or import works with.
    /// </summary>
    public enum FileTypesFilter
    {
        Pdf
    }
}
