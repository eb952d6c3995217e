/*
 * Base for adapters that draw one data-row column into a PDF table cell, plus a factory that picks
 * the adapter from the column's meta type. Each adapter keeps a global context, set through the
 * Context property, and a local one. The local context exists only while a public WriteElement or
 * WriteElementWithCaption call runs, and a finally block clears it. Subclasses implement the
 * abstract WriteElement and read Context, which prefers the local context. WriteElementWithCaption
 * adds a caption paragraph with its own font, then builds the item font and delegates.
 */
using System;
using iTextSharp.text;
using iTextSharp.text.pdf;
using GarteTo.DataManager.Model;
using GarteTo.DataManager.Model.Data;
using GarteTo.DataManager.Model.MetaTypes;

namespace GarteTo.DataManager.Export.Pdf.Adapters
{
    abstract class ColumnControlAdapter
    {
        private const int CaptionSpacingAfter = 5;
        private const int ContentLeftIndent = 5;

        private IPDFExportContext _globalContext;
        private IPDFExportContext _localContext;

        /// <summary>
        /// Контекст, задаваемый сохранением. 
        /// </summary>
        public IPDFExportContext Context
        {
            get
            {
                if (_localContext != null)
                    return _localContext;
                return _globalContext;
            }
            set { _globalContext = value; }
        }

		/// <summary>
		/// Checks run in order. Any subclass of LinkMetaType maps to LinkAdapter; IsSubclassOf
		/// excludes LinkMetaType itself. Then come exact matches for picture, calculatable and
		/// signature types. Every other type, including types derived from those three, gets a
		/// TextAdapter.
		/// </summary>
		public static ColumnControlAdapter Create(Type type, IDatabaseManagerCore databaseManager)
        {
            if (type.IsSubclassOf(typeof(LinkMetaType)))
                return new LinkAdapter();
            if (type == typeof(PictureMetaType))
                return new ImageAdapter(databaseManager);
            if (type == typeof(CalculatableMetaType))
                return new CalculableAdapter(databaseManager);
            if (type == typeof(SignatureMetaType))
                return new SignatureAdapter(databaseManager);
            return new TextAdapter();
        }

        /// <summary>
        /// Действие, которое рисует внутреннее содержимое контрола в таблице. 
        /// </summary>
        public abstract void WriteElement(PdfPCell cell, DataRow dataRow, string uniqueColumnName, Font itemFont);

        /// <summary>
        /// Публичный метод для записи контрола с контекстом. 
        /// </summary>
        public void WriteElement(IPDFExportContext localContext, PdfPCell cell, DataRow dataRow, string uniqueColumnName, Font itemFont)
        {
            try
            {
                _localContext = localContext;

                WriteElement(cell, dataRow, uniqueColumnName, itemFont);
            }
            finally
            {
                // Clearing in finally makes later calls fall back to the global context, even when
                // drawing throws.
                _localContext = null;
            }
        }

        /// <summary>
        /// Публичный метод с записью заголовка для записи контрола. 
        /// </summary>
        public void WriteElementWithCaption(IPDFExportContext localContext, PdfPCell cell, DataRow dataRow, string uniqueColumnName, IFontProvider fontProvider)
        {
            try
            {
                _localContext = localContext;
                Font captionFont;
                if (!string.IsNullOrEmpty(dataRow.Columns[uniqueColumnName].MetaType.CaptionFontProperties.FontName))
                {
                    captionFont = Context.GetFontFromFile(fontProvider.GetFontFilePath(dataRow.Columns[uniqueColumnName].MetaType.CaptionFontProperties.FontName));
                }
                else
                {
                    // Copying the context font keeps the size and style changes below off the
                    // shared font.
                    captionFont = new Font(Context.Font);
                }
                captionFont.Size = dataRow.Columns[uniqueColumnName].MetaType.GetCaptionSizeSp();
                ApplyStyleToFont(captionFont, dataRow.Columns[uniqueColumnName].MetaType.CaptionFontProperties);
                // When DisplayTitle is false an empty paragraph is still added, so the caption
                // spacing before the value is kept.
                var caption = new Paragraph(dataRow.Columns[uniqueColumnName].MetaType.DisplayTitle ? dataRow.Columns[uniqueColumnName].MetaType.Caption : string.Empty, captionFont);

                caption.SpacingAfter = CaptionSpacingAfter;
                cell.AddElement(caption);

                Font itemFont;
                // Only textual meta types carry their own text font and size; other types draw
                // with a plain copy of the context font.
                var textMetaType = dataRow[uniqueColumnName].MetaType as TextualMetaType;
                if (textMetaType != null)
                {
                    if (!string.IsNullOrEmpty(textMetaType.TextFontProperties.FontName))
                    {
                        itemFont = Context.GetFontFromFile(fontProvider.GetFontFilePath(textMetaType.TextFontProperties.FontName));
                    }
                    else
                    {
                        itemFont = new Font(Context.Font);
                    }
                    itemFont.Size = textMetaType.GetFontSizeSp();
                    ApplyStyleToFont(itemFont, textMetaType.TextFontProperties);
                }
                else
                {
                    itemFont = new Font(Context.Font);
                }

                WriteElement(cell, dataRow, uniqueColumnName, itemFont);
            }
            finally
            {
                _localContext = null;
            }
        }

        /// <summary>
        /// Wraps an element in a paragraph indented by ContentLeftIndent (5 points), letting
        /// subclasses offset content from the cell edge.
        /// </summary>
        protected IElement EmbedWithLeftIndent(IElement embeddedElement)
        {
            var textIndentingParagraph = new Paragraph
            {
                IndentationLeft = ContentLeftIndent
            };
            textIndentingParagraph.Add(embeddedElement);
            return textIndentingParagraph;
        }

        /// <summary>
        /// Метод, определяющий стиль шрифта в ячейке. 
        /// </summary>
        private void ApplyStyleToFont(Font font, TextFormatDescriptor format)
        {
            if (format == null || font == null)
                return;

            // Each set flag goes to SetStyle, which adds that style, so bold, italic and underline
            // can be combined; a null format or font leaves the font unchanged.
            if (format.TextBold)
                font.SetStyle("bold");
            if (format.TextItalic)
                font.SetStyle("italic");
            if (format.TextUnderline)
                font.SetStyle("underline");
        }
    }
}
