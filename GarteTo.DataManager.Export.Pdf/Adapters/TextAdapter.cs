/*
 * Writes a column value into a PDF cell as a text Chunk in the item font, wrapped by
 * EmbedWithLeftIndent. The DataRow overload turns the field into a string, using an empty string
 * if ToString returns null. The processor overload computes a processed text and hands both texts
 * to BuildChunk.
 */
using System;

using iTextSharp.text;
using iTextSharp.text.pdf;

using GarteTo.DataManager.Model.Data;

namespace GarteTo.DataManager.Export.Pdf.Adapters
{
    internal class TextAdapter : ColumnControlAdapter
    {
        public TextAdapter()
        {
        }

        public void WriteElement(PdfPCell cell, string valueText, Font itemFont)
        {
            cell.AddElement(EmbedWithLeftIndent(BuildChunk(valueText, string.Empty, itemFont)));
        }

        public void WriteElement(PdfPCell cell, string valueText, Func<string, string> valueProcessor, Font itemFont)
        {
            var textToUse = valueProcessor(valueText);
            cell.AddElement(EmbedWithLeftIndent(BuildChunk(valueText, textToUse, itemFont)));
        }

        public override void WriteElement(PdfPCell cell, DataRow dataRow, string uniqueColumnName, Font itemFont)
        {
            WriteElement(cell, dataRow[uniqueColumnName].ToString() ?? String.Empty, itemFont);
        }

        /// <summary>
        /// The base version ignores processedText and prints the raw value, so only an override
        /// makes the processor's output appear.
        /// </summary>
        protected virtual Chunk BuildChunk(string valueText, string processedText, Font itemFont)
        {
            return new Chunk(valueText, itemFont);
        }        
    }
}
