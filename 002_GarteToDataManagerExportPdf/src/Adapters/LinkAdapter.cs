using iTextSharp.text;
using iTextSharp.text.pdf;

namespace GarteTo.DataManager.Export.Pdf.Adapters
{
    /// <summary>
    /// Writes a text value as a blue clickable link.
    /// </summary>
    class LinkAdapter : TextAdapter
    {
        protected override Chunk BuildChunk(string valueText, string processedText, Font itemFont)
        {
            var result = base.BuildChunk(valueText, processedText, itemFont);
            result.Font.Color = Color.BLUE;
            // The anchor is the processed text, while the shown text comes from the base chunk.
            result.SetAnchor(processedText);
            return result;
        }
    }
}
