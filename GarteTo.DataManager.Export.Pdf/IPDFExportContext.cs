/*
 * Fonts, row height and control sizing that adapters read while writing PDF cells.
 */
using iTextSharp.text;

namespace GarteTo.DataManager.Export.Pdf
{
    internal interface IPDFExportContext
    {
        Font Font { get; }
        Font HeaderFont { get; }
        Font LinkFont { get; }
        float RowHeight { get; }

        Font GetFontFromFile(string fontFile);
        IControlContext ControlContext { get; }
    }
}
