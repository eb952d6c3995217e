/*
 * Writes one table's rows as a single PDF table: a repeated header row of column captions, one row
 * per exported record, and a footer row of aggregate results. Columns come from the table's view
 * data minus file columns, each paired with its configured aggregate function. The column adapter
 * for each meta type draws every data cell, using a per-table local context that knows the cell's
 * width. WriteContentWithHeader adds the table title paragraph before the table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using iTextSharp.text;
using iTextSharp.text.pdf;
using GarteTo.DataManager.DataExchange;
using GarteTo.DataManager.DataExchange.Export;
using GarteTo.DataManager.Export.Pdf.Adapters;
using GarteTo.DataManager.Export.Pdf.Localization;
using GarteTo.DataManager.Model;
using GarteTo.DataManager.Model.Data;
using GarteTo.DataManager.Model.Data.Aggregation;
using GarteTo.DataManager.Model.Data.ViewData;
using GarteTo.DataManager.Model.MetaTypes;

namespace GarteTo.DataManager.Export.Pdf.Writers
{
    class TableWriter : DocumentWriter
    {
        /// <summary>
        /// Gray fill used for both header and footer cells.
        /// </summary>
        private BaseColor HeaderBackgroundColor = new BaseColor(136, 136, 136);
        
        private const int CaptionSpacingAfter = 5;
        private const int MaxImageRowsHeight = 3;

        public TableWriter(IDatabaseManagerCore databaseManager, float rowHeight) : base(databaseManager, rowHeight)
        {}
        
        public TableWriter(DocumentWriter parent) : base(parent)
        {}

        public override void WriteContent(ITableConnection table, ExportRange range, Document document, IServiceProvider serviceProvider)
        {
            var tableViewData = new TableViewData(table, serviceProvider.GetService<IRelatedColumnResolver>());
            var columns = tableViewData.ColumnsViewData
                .Where(x => !(x.MetaType is FileMetaType))
                .Select(x => new ExportColumnSettings
                {
                    Column = x,
                    AggregateFunction = GetAggregateFunction(x, tableViewData)
                })
				.ToList();
            var rows = ExportFilter.GetRangeRows(table, range, serviceProvider).ToList();
            int colCount = columns.Count;
            // With no columns nothing is added to the document, not even an empty table.
            if (colCount == 0)
                return;

            var itable = new PdfPTable(colCount);
            // Marks the first row added, the captions, as the header, so iTextSharp repeats it on
            // every page the table spans; the header must therefore be written before any data
            // row.
            itable.HeaderRows = 1;
            itable.WidthPercentage = 100f;
            // The same proportion array goes to the local context, letting adapters work out each
            // cell's width.
            var columnWidths = TableAnalyzer.CalculateWidthsProportions(rows, columns);
            itable.SetWidths(columnWidths);

            WriteTableHeader(itable, columns);
            var localContext = new LocalPDFExportContext(this);
            // Usable width is page width minus both margins; for example, a 595-point A4 page with
            // 36-point margins leaves 523 points to split by the proportions.
            localContext.InitTable(document.PageSize.Width - document.LeftMargin - document.RightMargin, columnWidths);

            WriteTableRows(localContext, itable, rows, columns);
            WriteTableFooter(itable, rows, columns);

            document.Add(itable);
        }

        public void WriteContentWithHeader(ITableConnection table, ExportRange range, Document document, IServiceProvider serviceProvider)
        {
            // The caption is added first so it sits above the table.
            WriteCaption(table, document, serviceProvider);
            WriteContent(table, range, document, serviceProvider);
        }

        private void ApplyStyleToFont(Font font, TextFormatDescriptor format)
        {
            if (format == null || font == null)
                return;

            if (format.TextBold)
                font.SetStyle("bold");
            if (format.TextItalic)
                font.SetStyle("italic");
            if (format.TextUnderline)
                font.SetStyle("underline");
        }

        private AggregateFunction GetAggregateFunction(Model.Template.Column column, TableViewData tableViewData)
        {
            AggregateFunction func;
            // Returns null when no function is configured for the column's unique name; the footer
            // then shows an empty cell.
            return tableViewData.Settings.TableAggregationSettings.ColumnAggregateFunctions.TryGetValue(column.UniqueName, out func) ? func : null;
        }

        private void WriteCaption(ITableConnection table, Document document, IServiceProvider serviceProvider)
        {
            Font captionFont;
            var fontProvider = serviceProvider.GetService<IFontProvider>();
            if (table.Scheme.CaptionFontProperties != null && !string.IsNullOrEmpty(table.Scheme.CaptionFontProperties.FontName))
            {
                captionFont = GetFontFromFile(fontProvider.GetFontFilePath(table.Scheme.CaptionFontProperties.FontName));
            }
            else
            {
                captionFont = new Font(Font);
            }
            if (table.Scheme.CaptionFontProperties != null)
                captionFont.Size = (int) table.Scheme.CaptionFontProperties.TextSize;

            ApplyStyleToFont(captionFont, table.Scheme.CaptionFontProperties);
            
            var p = new Paragraph(table.Scheme.Title, captionFont);
            p.SpacingAfter = CaptionSpacingAfter;
            document.Add(p);
        }

        private void WriteTableFooter(PdfPTable itable, IEnumerable<DataRow> rows, List<ExportColumnSettings> columns)
        {       
            for (int j = 0; j < columns.Count; j++)
            {
                MetaValue function = null;
                if (columns[j].AggregateFunction != null)
                    function = columns[j].AggregateFunction.Aggregate(columns[j].Column.MetaType, rows.Select(x => x[columns[j].Column.UniqueName]));

                Chunk c = new Chunk((function == null) ? string.Empty : function.ToString(), HeaderFont);
                PdfPCell cell = new PdfPCell();
                cell.BackgroundColor = HeaderBackgroundColor;
                cell.AddElement(c);

                itable.AddCell(cell);
            }
        }

		private void WriteTableHeader(PdfPTable itable, List<ExportColumnSettings> columns)
        {
            for (int i = 0; i < columns.Count; i++) {
                Chunk c = new Chunk(
					columns[i].Column.MetaType.Caption ?? string.Empty, 
					HeaderFont);
                PdfPCell cell = new PdfPCell();
                cell.BackgroundColor = HeaderBackgroundColor;
                cell.AddElement(c);
                
                itable.AddCell(cell);
            }
        }


		private void WriteTableRows(LocalPDFExportContext localContext, PdfPTable itable, IList<DataRow> rows, List<ExportColumnSettings> columns)
        {
            for (var i = 0; i < rows.Count; i++)
            {
                // In demo mode only the first five rows (indexes 0 to 4) are written; the footer
                // is still added.
                if (DemoExport && i >= 5)
                    return;

                for (var j = 0; j < columns.Count; j++)
                {
                    // Updates the local context for column j before the adapter reads Context
                    // inside WriteElement.
                    localContext.SetFormControl(j, 1, MaxImageRowsHeight);
                    var columnControlAdapter = GetColumnAdapter(columns[j].Column.MetaType.GetType());
                    var cell = new PdfPCell();
                    // Outside WriteElement the adapter has no local context, so Context returns
                    // its global one; the font is copied to keep per-cell changes off the shared
                    // font.
                    var itemFont = new Font(columnControlAdapter.Context.Font);
                    columnControlAdapter.WriteElement(localContext, cell, rows[i], columns[j].Column.UniqueName, itemFont);
                    itable.AddCell(cell);
                }
            }
        }
    }
}
