using GarteTo.DataManager.Model.Data.Aggregation;
using GarteTo.DataManager.Model.Template;

namespace GarteTo.DataManager.DataExchange.Export
{
    /// <summary>
    /// A column to export and the aggregate written under it.
    /// </summary>
    public class ExportColumnSettings
    {
        public Column Column { get; set; }

        public AggregateFunction AggregateFunction { get; set; }
    }
}
