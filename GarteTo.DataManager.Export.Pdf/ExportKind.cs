/*
 * Lists the two PDF export layouts, cards or table, with localizable names.
 */
using GarteTo.Core.Localization;

namespace GarteTo.DataManager.Export.Pdf
{
    public enum ExportKind
    {
        [LocalizableName("PDF", "Cards", "Cards")]
        Cards,
        [LocalizableName("PDF", "Table", "Table")]
        Table
    }
}
