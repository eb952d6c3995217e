using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GarteTo.DataManager.Model.Data;

namespace GarteTo.DataManager.DataExchange.Export
{
    /// <summary>
    /// One export format: writes the rows of a table connection into a stream.
    /// </summary>
    public abstract class ExportFilter
    {
        public abstract string FileExtension { get; }

        public abstract FileTypesFilter FileType { get; }

        public abstract string MimeType { get; }

        /// <summary>
        /// Purchase check: stays true (the export stops after a few records) until the caller's
        /// licence state turns it off.
        /// </summary>
        public bool DemoExport { get; set; } = true;

        public ExportRange Range { get; }

        public void Export(ITableConnection table, Stream stream, IServiceProvider serviceProvider)
        {
            ProcessExport(table, stream, serviceProvider);
        }

        protected abstract void ProcessExport(ITableConnection table, Stream stream, IServiceProvider serviceProvider);

        public static IEnumerable<DataRow> GetRangeRows(ITableConnection table, ExportRange range, IServiceProvider serviceProvider)
        {
            return table.Rows.Cast<DataRow>();
        }
    }
}
