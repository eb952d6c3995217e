/*
 * Rebuilds readable text from PDF bytes by walking each page's content stream. Tf selects a font
 * and loads its ToUnicode map; Tj strings are decoded two bytes per glyph through that map;
 * positioning operators add a space, and ET closes a line. The other members read page count,
 * size, link annotations and image XObjects directly from the reader.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using iTextSharp.text.pdf;

namespace Backend.Tests.Export
{
    /// <summary>
    /// Reads a PDF back with iTextSharp.LGPLv2.Core, which has no text extraction: the shown
    /// strings of each page are glyph ids of an Identity-H font, turned back into text through the
    /// font's ToUnicode map.
    /// </summary>
    internal class PdfText
    {
        /// <summary>
        /// One reader over the whole document, shared by every member; pages are numbered from 1.
        /// </summary>
        private readonly PdfReader _reader;

        public PdfText(byte[] pdf)
        {
            _reader = new PdfReader(pdf);
        }

        public int PageCount
        {
            get { return _reader.NumberOfPages; }
        }

        public iTextSharp.text.Rectangle PageSize(int page)
        {
            return _reader.GetPageSize(page);
        }

        /// <summary>
        /// The text of a page, one line per text object; a line that wraps is joined by a space.
        /// </summary>
        public string Page(int page)
        {
            // The Tf operand is a key into this font dictionary of the page resources.
            var fonts = _reader.GetPageN(page).GetAsDict(PdfName.Resources).GetAsDict(PdfName.Font);
            var parser = new PdfContentParser(new PrTokeniser(_reader.GetPageContent(page)));
            var operands = new List<PdfObject>();
            var text = new StringBuilder();
            var line = new StringBuilder();
            Dictionary<int, string> glyphs = null;
            // Parse fills operands with the operator's operands followed by the operator itself,
            // and returns an empty list at the end of the stream.
            while (parser.Parse(operands).Count > 0)
            {
                var op = operands[operands.Count - 1].ToString();
                if (op == "Tf")
                    glyphs = ReadToUnicode(fonts.GetAsDict((PdfName)operands[0]));
                else if (op == "Tj")
                {
                    var bytes = ((PdfString)operands[0]).GetOriginalBytes();
                    // Big-endian pairs: bytes 0x00 0x2A give glyph 42; a lone trailing byte is
                    // skipped, and a glyph missing from the map throws KeyNotFoundException.
                    for (int i = 0; i + 1 < bytes.Length; i += 2)
                        line.Append(glyphs[bytes[i] << 8 | bytes[i + 1]]);
                }
                else if (op == "Td" || op == "Tm" || op == "T*")
                    line.Append(' ');
                else if (op == "ET")
                {
                    // Runs of spaces collapse and the ends are trimmed, so "  Book  1 " becomes
                    // "Book 1"; a text object with no text still adds an empty line.
                    text.Append(Regex.Replace(line.ToString(), " +", " ").Trim()).Append('\n');
                    line.Clear();
                }
            }
            return text.ToString();
        }

        public string AllPages()
        {
            // Pages 1 to PageCount in order, with no separator beyond each page's final line
            // break.
            return string.Concat(Enumerable.Range(1, PageCount).Select(Page));
        }

        /// <summary>
        /// The targets of the page's link annotations.
        /// </summary>
        public IEnumerable<string> Links(int page)
        {
            // A page without annotations gives an empty sequence.
            var annotations = _reader.GetPageN(page).GetAsArray(PdfName.Annots);
            if (annotations == null)
                return Enumerable.Empty<string>();
            // Only annotations whose action has a URI entry count; the others are skipped.
            return annotations.ArrayList
                .Select(a => ((PdfDictionary)PdfReader.GetPdfObject(a)).GetAsDict(PdfName.A))
                .Where(action => action != null && action.Get(PdfName.Uri) != null)
                .Select(action => action.GetAsString(PdfName.Uri).ToString());
        }

        public int ImageCount(int page)
        {
            var images = _reader.GetPageN(page).GetAsDict(PdfName.Resources).GetAsDict(PdfName.Xobject);
            // Only XObjects whose Subtype is Image count; a page with no XObject dictionary gives
            // 0.
            return images == null ? 0 : images.Keys.Count(key => PdfName.Image.Equals(((PdfDictionary)PdfReader.GetPdfObject(images.Get(key))).Get(PdfName.Subtype)));
        }

        private static Dictionary<int, string> ReadToUnicode(PdfDictionary font)
        {
            // The ToUnicode stream is read as ASCII text, since a CMap is written in PDF syntax.
            var cmap = Encoding.ASCII.GetString(PdfReader.GetStreamBytes((PrStream)PdfReader.GetPdfObject(font.Get(PdfName.Tounicode))));
            // Each entry with three hex groups maps its first code to the last group read as
            // UTF-16BE, for example "<002A> <002A> <0041>" gives 42 to "A"; two entries with the
            // same first code would make ToDictionary throw.
            return Regex.Matches(cmap, @"<(\w{4})>\s*<\w{4}>\s*<(\w+)>").ToDictionary(
                m => System.Convert.ToInt32(m.Groups[1].Value, 16),
                m => Encoding.BigEndianUnicode.GetString(System.Convert.FromHexString(m.Groups[2].Value)));
        }
    }
}
