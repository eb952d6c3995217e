/*
 * Draws a form label by building its font, placing its text in a paragraph, and aligning the cell
 * and paragraph by the label's nine-position alignment. When a font name is set, the font comes
 * from the font provider's file; otherwise it is a copy of the context font. Either way it then
 * takes the label's size and its bold, italic and underline flags.
 */
using iTextSharp.text;
using iTextSharp.text.pdf;
using GarteTo.DataManager.Model;
using GarteTo.DataManager.Model.MetaTypes;
using GarteTo.DataManager.Model.Template.FormControls;

namespace GarteTo.DataManager.Export.Pdf.Adapters
{
    class LabelAdapter : DecoratorControlAdapter
    {
        public override void WriteElement(PdfPCell cell, DecoratorContentControl labelControl, IFontProvider fontProvider)
        {
            // Expects a LabelContentControl, the type DecoratorControlAdapter.Create pairs with
            // this adapter; the as-cast yields null for any other control.
            var label = labelControl as LabelContentControl;
            Font font;
            if (!string.IsNullOrEmpty(label.FontProperties.FontName))
            {
                font = Context.GetFontFromFile(fontProvider.GetFontFilePath(label.FontProperties.FontName));
            }
            else
            {
                font = new Font(Context.Font);
            }
            // The cast to int drops the fraction, so a size of 10.7 becomes 10.
            font.Size = (int)label.FontProperties.TextSize;

            ApplyStyleToFont(font, label.FontProperties);

            var value = new Paragraph(label.Text, font);
            // Alignment is set on the paragraph before it is added to the cell.
            WriteAlignment(cell, value, label);

            cell.AddElement(value);
        }

        /// <summary>
        /// Метод, определяющий стиль шрифта в ячейке. 
        /// </summary>
        private void ApplyStyleToFont(Font font, TextFormatDescriptor format)
        {
            if (format == null || font == null)
                return;

            // Each set flag adds its style through SetStyle, so several can be active at once; a
            // null format or font leaves the font as it is.
            if (format.TextBold)
                font.SetStyle("bold");
            if (format.TextItalic)
                font.SetStyle("italic");
            if (format.TextUnderline)
                font.SetStyle("underline");
        }

        private void WriteAlignment(PdfPCell cell, Paragraph paragraph, LabelContentControl label)
        {
            // The three vertical positions (top, middle, bottom) combine with three horizontal
            // ones (left, center, right). The paragraph always gets the same horizontal alignment
            // as the cell. Any value not listed leaves both unchanged.
            switch (label.Alignment)
            {
                case LabelAlignment.LeftTop:
                    cell.VerticalAlignment = Element.ALIGN_TOP;
                    cell.HorizontalAlignment = Element.ALIGN_LEFT;
                    paragraph.Alignment = Element.ALIGN_LEFT;
                    break;
                case LabelAlignment.Top:
                    cell.VerticalAlignment = Element.ALIGN_TOP;
                    cell.HorizontalAlignment = Element.ALIGN_CENTER;
                    paragraph.Alignment = Element.ALIGN_CENTER;
                    break;
                case LabelAlignment.RightTop:
                    cell.VerticalAlignment = Element.ALIGN_TOP;
                    cell.HorizontalAlignment = Element.ALIGN_RIGHT;
                    paragraph.Alignment = Element.ALIGN_RIGHT;
                    break;
                case LabelAlignment.Left:
                    cell.VerticalAlignment = Element.ALIGN_MIDDLE;
                    cell.HorizontalAlignment = Element.ALIGN_LEFT;
                    paragraph.Alignment = Element.ALIGN_LEFT;
                    break;
                case LabelAlignment.Center:
                    cell.VerticalAlignment = Element.ALIGN_MIDDLE;
                    cell.HorizontalAlignment = Element.ALIGN_CENTER;
                    paragraph.Alignment = Element.ALIGN_CENTER;
                    break;
                case LabelAlignment.Right:
                    cell.VerticalAlignment = Element.ALIGN_MIDDLE;
                    cell.HorizontalAlignment = Element.ALIGN_RIGHT;
                    paragraph.Alignment = Element.ALIGN_RIGHT;
                    break;
                case LabelAlignment.LeftBottom:
                    cell.VerticalAlignment = Element.ALIGN_BOTTOM;
                    cell.HorizontalAlignment = Element.ALIGN_LEFT;
                    paragraph.Alignment = Element.ALIGN_LEFT;
                    break;
                case LabelAlignment.Bottom:
                    cell.VerticalAlignment = Element.ALIGN_BOTTOM;
                    cell.HorizontalAlignment = Element.ALIGN_CENTER;
                    paragraph.Alignment = Element.ALIGN_CENTER;
                    break;
                case LabelAlignment.RightBottom:
                    cell.VerticalAlignment = Element.ALIGN_BOTTOM;
                    cell.HorizontalAlignment = Element.ALIGN_RIGHT;
                    paragraph.Alignment = Element.ALIGN_RIGHT;
                    break;
            }
        }
    }
}
