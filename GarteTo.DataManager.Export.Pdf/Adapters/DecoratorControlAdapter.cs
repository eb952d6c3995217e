/*
 * Base and factory for adapters that draw non-data form decorations into PDF cells; the factory
 * knows only LabelContentControl and throws ArgumentException for any other type.
 */
using System;
using iTextSharp.text.pdf;
using GarteTo.DataManager.Model;
using GarteTo.DataManager.Model.Template.FormControls;

namespace GarteTo.DataManager.Export.Pdf.Adapters
{
    abstract class DecoratorControlAdapter
    {
        public static DecoratorControlAdapter Create(Type decoratorType)
        {
            if (decoratorType == typeof(LabelContentControl))
                return new LabelAdapter();
            throw new ArgumentException("Unknown decorator control");
        }

        /// <summary>
        /// Контекст, задаваемый формой. 
        /// </summary>
        public IPDFExportContext Context { get; set; }

        public abstract void WriteElement(PdfPCell cell, DecoratorContentControl labelControl, IFontProvider fontProvider);
    }
}
