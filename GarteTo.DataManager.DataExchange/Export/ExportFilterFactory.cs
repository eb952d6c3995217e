namespace GarteTo.DataManager.DataExchange.Export
{
    /// <summary>
    /// Names an export format and creates its filter.
    /// </summary>
    public abstract class ExportFilterFactory
    {
        public abstract string Format { get; }

        public abstract ExportFilter CreateFilter();
    }
}
