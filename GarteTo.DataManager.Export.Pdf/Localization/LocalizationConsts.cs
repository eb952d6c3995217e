/*
 * String constants used as section and key names when looking up localized text for PDF export
 * settings. Each value spells its constant's name without the Key suffix, so a constant and its
 * string can be read off each other.
 */
namespace GarteTo.DataManager.Export.Pdf.Localization
{
	public class LocalizationConsts
	{
		//Sections
		public const string PDFSection = "PDF";
		public const string PDFPageSizeSection = "PDFPageSize";
	
		//Keys
		public const string ExportKindKey = "ExportKind";
		/// <summary>
		/// Keys naming the export settings themselves: export kind, page orientation, PDF format,
		/// font and page size.
		/// </summary>
		public const string PageOrientationKey = "PageOrientation";
		public const string PDFFormatKey = "PDFFormat";
		public const string FontKey = "Font";
		public const string PageSizeKey = "PageSize";
		
		/// <summary>
		/// The two export kind choices.
		/// </summary>
		public const string CardsKey = "Cards";
		public const string TableKey = "Table";
		
		/// <summary>
		/// Page size names follow: North American sizes first, then the A series from A0 to A10 and
		/// the B series from B0 to B10.
		/// </summary>
		public const string LETTERKey = "LETTER";   
		public const string NOTEKey = "NOTE";  
		public const string LEGALKey = "LEGAL";  
		public const string TABLOIDKey = "TABLOID";  
		public const string EXECUTIVEKey = "EXECUTIVE";  
		public const string POSTCARDKey = "POSTCARD";  
		  
		public const string A0Key = "A0";  
		public const string A1Key = "A1";  
		public const string A2Key = "A2";  
		public const string A3Key = "A3";  
		public const string A4Key = "A4";  
		public const string A5Key = "A5";  
		public const string A6Key = "A6";  
		public const string A7Key = "A7";  
		public const string A8Key = "A8";  
		public const string A9Key = "A9";  
		public const string A10Key = "A10";  
		  
		public const string B0Key = "B0";  
		public const string B1Key = "B1";  
		public const string B2Key = "B2";  
		public const string B3Key = "B3";  
		public const string B4Key = "B4";  
		public const string B5Key = "B5";  
		public const string B6Key = "B6";  
		public const string B7Key = "B7";  
		public const string B8Key = "B8";  
		public const string B9Key = "B9";  
		public const string B10Key = "B10";  
		  
		/// <summary>
		/// Further size names; the _11X17 constant starts with an underscore because a C#
		/// identifier cannot begin with a digit.
		/// </summary>
		public const string ARCH_EKey = "ARCH_E";  
		public const string ARCH_DKey = "ARCH_D";  
		public const string ARCH_CKey = "ARCH_C";  
		public const string ARCH_BKey = "ARCH_B";  
		public const string ARCH_AKey = "ARCH_A";  
		public const string FLSAKey = "FLSA";  
		public const string FLSEKey = "FLSE";  
		public const string HALFLETTERKey = "HALFLETTER";  
		public const string _11X17Key = "_11X17";  
		public const string ID_1Key = "ID_1";  
		public const string ID_2Key = "ID_2";  
		public const string ID_3Key = "ID_3";  
		public const string LEDGERKey = "LEDGER";

		/// <summary>
		/// Book formats: quarto and octavo sizes, then paperback sizes.
		/// </summary>
		public const string CROWN_QUARTOKey = "CROWN_QUARTO";
		public const string LARGE_CROWN_QUARTOKey = "LARGE_CROWN_QUARTO";
		public const string DEMY_QUARTOKey = "DEMY_QUARTO";
		public const string ROYAL_QUARTOKey = "ROYAL_QUARTO";
		public const string CROWN_OCTAVOKey = "CROWN_OCTAVO";
		public const string LARGE_CROWN_OCTAVOKey = "LARGE_CROWN_OCTAVO";
		public const string DEMY_OCTAVOKey = "DEMY_OCTAVO";
		public const string ROYAL_OCTAVOKey = "ROYAL_OCTAVO";
		public const string SMALL_PAPERBACKKey = "SMALL_PAPERBACK";
		public const string PENGUIN_SMALL_PAPERBACKKey = "PENGUIN_SMALL_PAPERBACK";
		public const string PENGUIN_LARGE_PAPERBACKKey = "PENGUIN_LARGE_PAPERBACK";
	}
}
