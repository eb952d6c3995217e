using System;
using iTextSharp.text;
using iTextSharp.text.pdf;
using GarteTo.DataManager.Model.Data;
using GarteTo.DataManager.Model.MetaTypes;

namespace GarteTo.DataManager.Export.Pdf.Adapters
{
    /// <summary>
    /// Writes a text value as a blue clickable link.
    /// </summary>
    class LinkAdapter : TextAdapter
    {
        /// <summary>
        /// The link is built from the value by the column's meta type, such as a mailto: link for
        /// an email.
        /// </summary>
        public override void WriteElement(PdfPCell cell, DataRow dataRow, string uniqueColumnName, Font itemFont)
        {
            var metaType = dataRow[uniqueColumnName].MetaType;
            Func<string, string> getLink = metaType is EmailMetaType ? EmailMetaType.GetLink : metaType is PhoneMetaType ? PhoneMetaType.GetLink : HyperlinkMetaType.GetLink;
            WriteElement(cell, dataRow[uniqueColumnName].ToString() ?? String.Empty, getLink, itemFont);
        }

        protected override Chunk BuildChunk(string valueText, string processedText, Font itemFont)
        {
            var result = base.BuildChunk(valueText, processedText, itemFont);
            result.Font.Color = BaseColor.Blue;
            // The anchor is the processed text, while the shown text comes from the base chunk.
            result.SetAnchor(processedText);
            return result;
        }
    }
}
