/*
 * Lists the paper sizes offered for PDF export, from US and ISO A and B formats to architectural,
 * foolscap, card and book sizes. Each LocalizableName passes the same "PDFPageSize" group, then
 * the member's own name, then a readable label.
 */
using GarteTo.Core.Localization;

namespace GarteTo.DataManager.Export.Pdf
{
    /// <summary>
    /// No explicit values are set, so members are numbered from 0 in order: LETTER is 0, A0 is 6
    /// and A4 is 10. Inserting or reordering members renumbers the later ones, which changes what
    /// any stored integer value reads back as.
    /// </summary>
    public enum PageSize
    {
        [LocalizableName("PDFPageSize", "LETTER", "Letter")]
        LETTER,
        [LocalizableName("PDFPageSize", "NOTE", "Note")]
        NOTE,
        [LocalizableName("PDFPageSize", "LEGAL", "Legal")]
        LEGAL,
        [LocalizableName("PDFPageSize", "TABLOID", "Tabloid")]
        TABLOID,
        [LocalizableName("PDFPageSize", "EXECUTIVE", "Executive")]
        EXECUTIVE,
        [LocalizableName("PDFPageSize", "POSTCARD", "Postcard")]
        POSTCARD,
        /// <summary>
        /// The A series runs from A0 to A10 at ordinals 6 to 16, and the B series after it takes 17
        /// to 27.
        /// </summary>
        [LocalizableName("PDFPageSize", "A0", "A0")]
        A0,
        [LocalizableName("PDFPageSize", "A1", "A1")]
        A1,
        [LocalizableName("PDFPageSize", "A2", "A2")]
        A2,
        [LocalizableName("PDFPageSize", "A3", "A3")]
        A3,
        [LocalizableName("PDFPageSize", "A4", "A4")]
        A4,
        [LocalizableName("PDFPageSize", "A5", "A5")]
        A5,
        [LocalizableName("PDFPageSize", "A6", "A6")]
        A6,
        [LocalizableName("PDFPageSize", "A7", "A7")]
        A7,
        [LocalizableName("PDFPageSize", "A8", "A8")]
        A8,
        [LocalizableName("PDFPageSize", "A9", "A9")]
        A9,
        [LocalizableName("PDFPageSize", "A10", "A10")]
        A10,
        [LocalizableName("PDFPageSize", "B0", "B0")]
        B0,
        [LocalizableName("PDFPageSize", "B1", "B1")]
        B1,
        [LocalizableName("PDFPageSize", "B2", "B2")]
        B2,
        [LocalizableName("PDFPageSize", "B3", "B3")]
        B3,
        [LocalizableName("PDFPageSize", "B4", "B4")]
        B4,
        [LocalizableName("PDFPageSize", "B5", "B5")]
        B5,
        [LocalizableName("PDFPageSize", "B6", "B6")]
        B6,
        [LocalizableName("PDFPageSize", "B7", "B7")]
        B7,
        [LocalizableName("PDFPageSize", "B8", "B8")]
        B8,
        [LocalizableName("PDFPageSize", "B9", "B9")]
        B9,
        [LocalizableName("PDFPageSize", "B10", "B10")]
        B10,
        /// <summary>
        /// Architectural sizes are listed from E down to A, so ARCH_E is 28 and ARCH_A is 32.
        /// </summary>
        [LocalizableName("PDFPageSize", "ARCH_E", "Arch E")]
        ARCH_E,
        [LocalizableName("PDFPageSize", "ARCH_D", "Arch D")]
        ARCH_D,
        [LocalizableName("PDFPageSize", "ARCH_C", "Arch C")]
        ARCH_C,
        [LocalizableName("PDFPageSize", "ARCH_B", "Arch B")]
        ARCH_B,
        [LocalizableName("PDFPageSize", "ARCH_A", "Arch A")]
        ARCH_A,
        /// <summary>
        /// The label spells out the abbreviation, while the key keeps the short member name.
        /// </summary>
        [LocalizableName("PDFPageSize", "FLSA", "American Foolscap")]
        FLSA,
        [LocalizableName("PDFPageSize", "FLSE", "European Foolscap")]
        FLSE,
        [LocalizableName("PDFPageSize", "HALFLETTER", "Halfletter")]
        HALFLETTER,
        /// <summary>
        /// A C# identifier cannot begin with a digit, hence the leading underscore; the key keeps
        /// it and the label drops it.
        /// </summary>
        [LocalizableName("PDFPageSize", "_11X17", "11x17")]
        _11X17,
        /// <summary>
        /// The labels name the ISO 7810 card formats.
        /// </summary>
        [LocalizableName("PDFPageSize", "ID_1", "ISO 7810 ID-1")]
        ID_1,
        [LocalizableName("PDFPageSize", "ID_2", "ISO 7810 ID-2")]
        ID_2,
        [LocalizableName("PDFPageSize", "ID_3", "ISO 7810 ID-3")]
        ID_3,
        [LocalizableName("PDFPageSize", "LEDGER", "Ledger")]
        LEDGER,
        [LocalizableName("PDFPageSize", "CROWN_QUARTO", "Crown Quarto")]
        CROWN_QUARTO,
        [LocalizableName("PDFPageSize", "LARGE_CROWN_QUARTO", "Large Crown Quarto")]
        LARGE_CROWN_QUARTO,
        [LocalizableName("PDFPageSize", "DEMY_QUARTO", "Demy Quarto")]
        DEMY_QUARTO,
        [LocalizableName("PDFPageSize", "ROYAL_QUARTO", "Royal Quarto")]
        ROYAL_QUARTO,
        [LocalizableName("PDFPageSize", "CROWN_OCTAVO", "Crown Octavo")]
        CROWN_OCTAVO,
        [LocalizableName("PDFPageSize", "LARGE_CROWN_OCTAVO", "Large Crown Octavo")]
        LARGE_CROWN_OCTAVO,
        [LocalizableName("PDFPageSize", "DEMY_OCTAVO", "Demy Octavo")]
        DEMY_OCTAVO,
        [LocalizableName("PDFPageSize", "ROYAL_OCTAVO", "Royal Octavo")]
        ROYAL_OCTAVO,
        [LocalizableName("PDFPageSize", "SMALL_PAPERBACK", "Small Paperback")]
        SMALL_PAPERBACK,
        [LocalizableName("PDFPageSize", "PENGUIN_SMALL_PAPERBACK", "Penguin Small Paperback")]
        PENGUIN_SMALL_PAPERBACK,
        /// <summary>
        /// This is the last member, at ordinal 51, so a size appended after it leaves every
        /// existing number unchanged.
        /// </summary>
        [LocalizableName("PDFPageSize", "PENGUIN_LARGE_PAPERBACK", "Penguin Large Paperback")]
        PENGUIN_LARGE_PAPERBACK
    }
}
