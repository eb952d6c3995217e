using System;
using System.Collections.Generic;
using GarteTo.DataManager.Model.Data;

namespace GarteTo.DataManager.DataExchange.Export
{
    /// <summary>
    /// Shares the page width among the exported columns by the length of their texts.
    /// </summary>
    public static class TableAnalyzer
    {
        private const int MinColumnLength = 3;
        private const int MaxColumnLength = 40;
        // Each value cell also takes the writer's left indent and the cell padding, about two characters.
        private const int CellIndentLength = 2;

        public static float[] CalculateWidthsProportions(IList<DataRow> rows, IList<ExportColumnSettings> columns)
        {
            var widths = new float[columns.Count];
            for (int i = 0; i < columns.Count; i++)
            {
                var column = columns[i].Column;
                int length = (column.MetaType.Caption ?? string.Empty).Length;
                foreach (var row in rows)
                    length = Math.Max(length, row[column.UniqueName].ToString().Length);
                widths[i] = Math.Min(Math.Max(length, MinColumnLength), MaxColumnLength) + CellIndentLength;
            }
            return widths;
        }
    }
}
