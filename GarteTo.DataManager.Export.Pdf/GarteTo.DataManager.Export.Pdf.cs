/*
 * Exports a table connection to a PDF stream with iTextSharp, either as one card page per data row
 * or as a table. The filter holds the chosen export kind, font, orientation and page size. It
 * packs them with the range into PDFExportOptions and hands them to a DocumentWriter picked by
 * export kind. DocumentWriter.WriteDocument resolves the font file, opens an iTextSharp Document
 * on the stream, runs the subclass's WriteContent and closes the document. CardWriter lays each
 * edit form's control areas out as borderless grids and writes child tables through a TableWriter
 * built from itself. LocalPDFExportContext carries per-table column widths and the current
 * control's grid position, so adapters can size their content.
 */
using Calcium;
using iTextSharp.text;
using iTextSharp.text.pdf;
using GarteTo.Core;
using GarteTo.Core.Data;
using GarteTo.Core.Localization;
using GarteTo.Core.Messages;
using GarteTo.Core.Serialization;
using GarteTo.Core.Serialization.Metadata;
using GarteTo.DataManager.DataExchange;
using GarteTo.DataManager.DataExchange.Export;
using GarteTo.DataManager.Model;
using GarteTo.DataManager.Model.Data;
using GarteTo.DataManager.Model.MetaTypes;
using GarteTo.DataManager.Model.Template;
using GarteTo.DataManager.TreeDataCore;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;

namespace GarteTo.DataManager.Export.Pdf
{
	//-----------------------------
	public class PdfExportFilter : ExportFilter
	{
		#region Константы

		/// <summary>
		/// Keys under which the four options are entered in the RequestReadParametersMessage built
		/// by the constructor.
		/// </summary>
		private const string ExportKindSettingsName               = "pdfexportexportkind";
		private const string FontSettingsName                     = "pdfexportfont";
		private const string PageOrientationSettingsName          = "pdfexportpageorientation";
		private const string PageSizeSettingsName                 = "pdfexportpagesize";

		#endregion

		#region Поля

		private ExportKind _exportKind;
		private string _font;
		private PageOrientation _pageOrientation;
		/// <summary>
		/// Only the page size has an explicit initial value; the other fields start at their enum
		/// default or null.
		/// </summary>
		private PageSize _pageSize = PageSize.A4;

		#endregion

		#region Конструкторы

		public PdfExportFilter()
		{
			// Each option's current value is entered under its settings key and then read back
			// into its field; the enum options pass through int both ways.
			RequestReadParametersMessage request = new RequestReadParametersMessage();
			request.IntParameters.Add(PageOrientationSettingsName, (int) _pageOrientation);
			request.IntParameters.Add(ExportKindSettingsName, (int) _exportKind);
			request.StringParameters.Add(FontSettingsName, _font);
			request.IntParameters.Add(PageSizeSettingsName, (int) _pageSize);

			_pageOrientation = (PageOrientation) request.IntParameters[PageOrientationSettingsName];
			_exportKind = (ExportKind) request.IntParameters[ExportKindSettingsName];
			_font = request.StringParameters[FontSettingsName];
			_pageSize = (PageSize) request.IntParameters[PageSizeSettingsName];
		}

		#endregion

		#region Открытые свойства

		/// <summary>
		/// Cards selects CardWriter in CreateWriter; any other value selects TableWriter.
		/// </summary>
		[DefaultValue(ExportKind.Cards)]
		[PropertyRow("PDF", "ExportKind", "Export", true, "RadioEditor", 0)]
		[ExportOption(null)]
		public ExportKind ExportKind
		{
			get { return _exportKind; }
			set { _exportKind = value; }
		}

		public override string FileExtension
		{
			get { return ".pdf"; }
		}

		public override FileTypesFilter FileType
		{
			get { return FileTypesFilter.Pdf; }
		}

		[PropertyRow("PDF", "Font", "Font", true, "FontsEditor", 0)]
		[ExportOption(null)]
		public string Font
		{
			get { return _font; }
			set { _font = value; }
		}

		public override string MimeType
		{
			get { return "application/pdf"; }
		}

		[DefaultValue(PageOrientation.Portrait)]
		[PropertyRow("PDF", "PageOrientation", "Page orientation", true, "RadioEditor", 0)]
		[ExportOption(null)]
		public PageOrientation PageOrientation
		{
			get { return _pageOrientation; }
			set { _pageOrientation = value; }
		}

		/// <summary>
		/// This is the program's own enum, turned into an iTextSharp rectangle by name in
		/// DocumentWriter.ConvertPageSize.
		/// </summary>
		[DefaultValue(PageSize.A4)]
		[PropertyRow("PDF", "PageSize", "Page Size", true, null, 0)]
		[ExportOption(null)]
		public PageSize PageSize
		{
			get { return _pageSize; }
			set { _pageSize = value; }
		}
		#endregion

		#region Параметры экспорта 

		/// <summary>
		/// A new writer is made for each export, so its adapter caches and lazily built fonts last
		/// only for this export. DemoExport is copied before WriteDocument because CardWriter
		/// checks it while writing rows.
		/// </summary>
		protected override void ProcessExport(ITableConnection table, Stream stream, IServiceProvider serviceProvider)
		{
			Writers.DocumentWriter writer = CreateWriter(ExportKind, serviceProvider);
			writer.DemoExport = DemoExport;
			writer.WriteDocument(table, new PDFExportOptions
			{
				Range = Range,
				Orientation = PageOrientation,
				FontName = _font,
				PageSize = _pageSize
			}, stream, serviceProvider);
		}

		private Writers.DocumentWriter CreateWriter(ExportKind exportKind, IServiceProvider serviceProvider)
		{
			if (exportKind == ExportKind.Cards)
			{
				// Both writers get the database manager and the configured row height as a float;
				// the DocumentWriter constructor throws ArgumentNullException if the manager is
				// null.
				return new Writers.CardWriter(serviceProvider.GetService<IDatabaseManagerCore>(), (float)serviceProvider.GetService<ISettingsInfoProvider>().RowHeight);
			}
			return new Writers.TableWriter(serviceProvider.GetService<IDatabaseManagerCore>(), (float)serviceProvider.GetService<ISettingsInfoProvider>().RowHeight);
		}
		#endregion
	}

	[LocalizableName("DataExchange", "PDFFormat", PdfExportFilterFactory.PdfExportFormat)]
	public class PdfExportFilterFactory : ExportFilterFactory
	{
		#region Константы

		public const string PdfExportFormat = "PDF";

		#endregion

		#region Открытые свойства

		public override string Format
		{
			get { return PdfExportFormat; }
		}
		#endregion

		#region Открытые методы

		/// <summary>
		/// Each call returns a new filter with its own option values.
		/// </summary>
		public override ExportFilter CreateFilter()
		{
			return new PdfExportFilter();
		}
		#endregion
	}

	//-----------------------------
	public class PDFExportOptions
	{
		/// <summary>
		/// Carries the options from PdfExportFilter to DocumentWriter.WriteDocument: FontName is
		/// resolved to a font file, PageSize and Orientation choose the page rectangle, and Range
		/// selects the rows.
		/// </summary>
		public string FontName { get; set; }
		public PageOrientation Orientation { get; set; }

		public PageSize PageSize
		{
			get;
			set;
		}
		public ExportRange Range { get; set; }
	}
}

namespace GarteTo.DataManager.Export.Pdf.Writers
{
	//-----------------------------
	internal class CardWriter : DocumentWriter
	{
		//-----------------------------
		public CardWriter(IDatabaseManagerCore databaseManager, float rowHeight)
			: base(databaseManager, rowHeight)
		{
		}

		//-----------------------------
		public override void WriteContent(ITableConnection table, ExportRange range, Document document, IServiceProvider serviceProvider)
		{
			// The edit form matching the current form kind is the card layout; First throws
			// InvalidOperationException if the scheme has no such form.
			FormKind formKind = serviceProvider.GetService<IFormKindProvider>().GetCurrentFormKind();
			EditForm editForm = table.Scheme.EditForms.First(formElement => formElement.FormKind == formKind);

			Size formSize = editForm.GetFormSize();
			// The tracer is given FilterControls, so file columns are left out of the traced card
			// areas.
			AdvancedTableTracer cardTracer = new AdvancedTableTracer {Filter = FilterControls};

			CardArea[] cardAreas = cardTracer.TraceCard(editForm);
			// One TableWriter, built from this writer, serves every child area of every row.
			TableWriter tableWriter = new TableWriter(this);
			List<DataRow> rows = ExportFilter.GetRangeRows(table, range, serviceProvider).ToList();

			for(int i = 0; i < rows.Count; i++)
			{
				// In a demo export only the first five rows are written; returning here still lets
				// WriteDocument's finally close the document.
				if (DemoExport && i >= 5)
					return;

				// Starting a new page before each row puts every record on its own page.
				document.NewPage();
				DataRow currentDataRow = rows[i];

				for (int areaIndex = 0; areaIndex < cardAreas.Length; areaIndex++)			
				{
					CardArea cardArea = cardAreas[areaIndex];
					if (cardArea.AreaType == CardAreaType.ControlArea)
					{
						// The grid has one column per unit of form width. For example, a form
						// width of 12 gives 12 columns, and InitTable spreads the printable width
						// evenly, so 500 points give about 41.7 points per column.
						PdfPTable itable = new PdfPTable(formSize.Width) {WidthPercentage = 100};
						itable.DefaultCell.Border = 0;

						CardCellDescriptor[][] cardCellDescriptors = cardArea.Elements;

						// A new context is made per control area; it delegates fonts and row
						// height to this writer.
						LocalPDFExportContext exportContext = new LocalPDFExportContext(this);
						exportContext.InitTable(document.PageSize.Width - document.LeftMargin - document.RightMargin, formSize.Width);

						for (int j = 0; j < cardCellDescriptors.Length; j++)
							for (int k = 0; k < cardCellDescriptors[j].Length; k++)
								ProcessCardControlDescriptor(exportContext, cardCellDescriptors, cardCellDescriptors[j][k], currentDataRow, itable, j, k, serviceProvider.GetService<IFontProvider>());
						document.Add(itable);
					}
					else
					{
						//Пишем дочернюю таблицу
						IDatabaseManagerCore dbmanager = serviceProvider.GetService<IDatabaseManagerCore>();
						string uniqueName = table.TableID.DatabaseId.UniqueName;

						// The child connection is opened in the same database, restricted by the
						// current row's RowId. All of its rows are written with a header, whatever
						// the outer range.
						ITableConnection childConnection = dbmanager.GetTableConnection(uniqueName, cardArea.ChildTalbleControl.Table.UniqueName, currentDataRow.RowId, null);
						tableWriter.WriteContentWithHeader(childConnection, ExportRange.All, document, serviceProvider);
					}
				}
			}
		}

		/// <summary>
		/// Keeps every control except column controls whose column meta type is FileMetaType.
		/// </summary>
		private IEnumerable<FormControl> FilterControls(FormControlsCollection formControlsCollection)
		{
			return formControlsCollection.Where(x =>
				!(x is ColumnFormControl) || !((x as ColumnFormControl).Column.MetaType is FileMetaType));
		}

		//-----------------------------
		private void ProcessCardControlDescriptor(LocalPDFExportContext localContext, CardCellDescriptor[][] cardCellDescriptors, CardCellDescriptor cardCellDescriptor,
												DataRow dataRow, PdfPTable itable, int rowIndex, int columnIndex, IFontProvider fontProvider)
		{
			// Empty positions add nothing to the table, while Free positions add one blank
			// borderless cell.
			if (cardCellDescriptor.CellKind == CellKind.Empty)
				return;

			if (cardCellDescriptor.CellKind == CellKind.Free)
			{
				itable.AddCell(new PdfPCell { Border = 0 });
				return;
			}

			if (cardCellDescriptor.CellKind == CellKind.Exist)
			{
				FormControl control = cardCellDescriptor.FormControl;

				// The context is set only after the null check, since SetFormControl reads
				// control.Left.
				if (control != null)
				{
					// For the rowspan below: a control of height 3 starting in row 2 checks rows
					// 2, 3 and 4. If row 3 holds only Empty descriptors, the rowspan is 2.
					localContext.SetFormControl(control);
					// Colspan is the control's width in grid units. Rowspan counts only the rows of its
					// height in which some cell is added: iTextSharp's PdfPTable never closes a row
					// that spans alone fill, so such rows are left out of the table.
					PdfPCell cardCell = new PdfPCell { Colspan = control.Width, Rowspan = Enumerable.Range(rowIndex, control.Height).Count(row => cardCellDescriptors[row].Any(cell => cell.CellKind != CellKind.Empty)), Border = 0 };

					ColumnFormControl columnFormControl = control as ColumnFormControl;
					GarteTo.DataManager.Model.Template.FormControls.DecoratorFormControl decorator = control as GarteTo.DataManager.Model.Template.FormControls.DecoratorFormControl;
					// Column controls are drawn with their caption by an adapter chosen by the
					// column's meta type, and decorators by an adapter chosen by the decorator's
					// type. Any other control still adds its empty spanning cell.
					if (columnFormControl != null)
						GetColumnAdapter(columnFormControl.Column.MetaType.GetType())
						.WriteElementWithCaption(localContext, cardCell, dataRow, columnFormControl.Column.UniqueName, fontProvider);
					else if (decorator != null)
						GetDecoratorAdapter(decorator.Decorator.GetType()).WriteElement(cardCell, decorator.Decorator, fontProvider);
					itable.AddCell(cardCell);
				}
			}
		}
	}

	//-----------------------------
	internal abstract class DocumentWriter : IPDFExportContext
	{
		#region Поля

		protected const int DemoRecordsCount = 5;
		private readonly IDatabaseManagerCore _databaseManager;
		/// <summary>
		/// The fonts are built on first use from _fontFile and then cached; a writer with a parent
		/// never fills these fields.
		/// </summary>
		private Font _defaultFont;
		private Font _defaultHeaderFont;
		private Font _defaultLinkFont;
		private string _fontFile;
		private DocumentWriter _parent;
		/// <summary>
		/// Adapter caches keyed by type, holding one adapter per meta type or decorator type for
		/// this writer.
		/// </summary>
		private Dictionary<Type, Adapters.ColumnControlAdapter> _columnAdapters = new Dictionary<Type, Adapters.ColumnControlAdapter>();
		private Dictionary<Type, Adapters.DecoratorControlAdapter> _decoratorAdapters = new Dictionary<Type, Adapters.DecoratorControlAdapter>();

		#endregion

		#region Открытые свойства

		//-----------------------------
		public abstract void WriteContent(ITableConnection table, ExportRange range, Document document, IServiceProvider serviceProvider);

		//-----------------------------
		#endregion

		#region Конструкторы

		//-----------------------------
		public DocumentWriter(IDatabaseManagerCore databaseManager, float rowHeight)
		{
			if (databaseManager == null)
				throw new ArgumentNullException(nameof(databaseManager));

			_databaseManager = databaseManager;
			RowHeight = rowHeight;
		}

		//-----------------------------
		public DocumentWriter(DocumentWriter parent)
			: this(parent._databaseManager, parent.RowHeight)
		{
			// With a parent set, Font, HeaderFont and LinkFont defer to it, so a child writer
			// needs no font file of its own.
			_parent = parent;
		}

		#endregion

		#region IPDFExportContext

		//-----------------------------
		public IControlContext ControlContext
		{
			// This writer has no single control position; per-control sizing comes from
			// LocalPDFExportContext, whose ControlContext is itself.
			get { throw new NotSupportedException(); }
		}

		public bool DemoExport { get; set; }

		//-----------------------------
		public Font Font
		{
			get
			{
				if (_parent != null)
					return _parent.Font;
				// Lazy creation requires WriteDocument to have set _fontFile on the root writer
				// before content is written.
				if (_defaultFont == null)
					_defaultFont = GetFontFromFile(_fontFile);

				return _defaultFont;
			}
		}

		//-----------------------------
		public Font HeaderFont
		{
			get
			{
				if (_parent != null)
					return _parent.HeaderFont;
				// Header text uses normal style in white; links use underline in blue.
				if (_defaultHeaderFont == null)
					_defaultHeaderFont = GetFontFromFile(_fontFile, iTextSharp.text.Font.NORMAL, iTextSharp.text.BaseColor.White);

				return _defaultHeaderFont;
			}
		}

		//-----------------------------
		public Font LinkFont
		{
			get
			{
				if (_parent != null)
					return _parent.LinkFont;
				if (_defaultLinkFont == null)
					_defaultLinkFont = GetFontFromFile(_fontFile, iTextSharp.text.Font.UNDERLINE, iTextSharp.text.BaseColor.Blue);

				return _defaultLinkFont;
			}
		}

		//-----------------------------
		public float RowHeight
		{
			get; private set;
		}

		//-----------------------------
		public Font GetFontFromFile(string fontFile)
		{
			return GetFontFromFile(fontFile, iTextSharp.text.Font.NORMAL, null);
		}
		#endregion

		#region Открытые методы

		//-----------------------------
		public void WriteDocument(ITableConnection table, PDFExportOptions options, Stream stream, IServiceProvider serviceProvider)
		{
			Document document = null;
			try
			{
				// The font file path is resolved before any content is written, because the font
				// properties read it lazily.
				_fontFile = serviceProvider.GetService<IFontProvider>().GetFontFilePath(options.FontName);
				document = CreateDocument(options.PageSize, options.Orientation, stream);
				WriteContent(table, options.Range, document, serviceProvider);
			}
			catch(Exception)
			{
				// Every exception is rethrown, with or without an inner exception, so a document
				// cut short by a failure is never taken for a finished export.
				throw;
			}
			finally
			{
				// Closing in finally ends the document on success and on failure; document is
				// still null when creating it failed, and then there is nothing to close.
				if (document != null)
					document.Close();
			}
		}
		#endregion

		#region Закрытые методы

		//-----------------------------
		protected Adapters.ColumnControlAdapter GetColumnAdapter(Type metatypeType)
		{
			Adapters.ColumnControlAdapter adapter = null;

			if (_columnAdapters.ContainsKey(metatypeType))
				adapter = _columnAdapters[metatypeType];
			else
			{
				Adapters.ColumnControlAdapter newAdapter = Adapters.ColumnControlAdapter.Create(metatypeType, _databaseManager);
				_columnAdapters.Add(metatypeType, newAdapter);
				adapter = newAdapter;
			}
			// Context is reassigned on every fetch because a cached adapter is handed out again by
			// later calls.
			adapter.Context = this;
			return adapter;
		}

		//-----------------------------
		protected Adapters.DecoratorControlAdapter GetDecoratorAdapter(Type decorator)
		{
			Adapters.DecoratorControlAdapter adapter = null;

			if (_decoratorAdapters.ContainsKey(decorator))
				adapter = _decoratorAdapters[decorator];
			else
			{
				Adapters.DecoratorControlAdapter newAdapter = Adapters.DecoratorControlAdapter.Create(decorator);
				_decoratorAdapters.Add(decorator, newAdapter);
				adapter = newAdapter;
			}
			adapter.Context = this;
			return adapter;
		}

		//-----------------------------
		private Rectangle ConvertPageSize(PageSize pageSize)
		{
			// The enum member name is looked up among the public static fields of iTextSharp's
			// PageSize without regard to case and underscores (LETTER is Letter there, ARCH_E is
			// ArchE); an unmatched name falls back to A4.
			FieldInfo info = typeof(iTextSharp.text.PageSize).GetFields(BindingFlags.Public | BindingFlags.Static)
				.FirstOrDefault(field => string.Equals(field.Name.Replace("_", ""), pageSize.ToString().Replace("_", ""), StringComparison.OrdinalIgnoreCase));
			if (info == null)
				return iTextSharp.text.PageSize.A4;

			// GetValue(null) reads the static field, and iTextSharp's page-size fields hold
			// Rectangle values.
			return (Rectangle)info.GetValue(null);
		}

		//-----------------------------
		private Document CreateDocument(PageSize pageSize, PageOrientation orientation, Stream stream)
		{
			Document oDoc = new Document();
			SetOrientation(pageSize, orientation, oDoc);
			// The PdfWriter is attached before Open so that the opened document is written to the
			// stream.
			PdfWriter.GetInstance(oDoc, stream);
			oDoc.Open();

			return oDoc;
		}

		//-----------------------------
		private Font GetFontFromFile(string fontFile, int style, iTextSharp.text.BaseColor color)
		{
			// IDENTITY_H with embedding lets any Unicode glyph of the font file be written.
			// Font.UNDEFINED leaves the size to iTextSharp's default, and a null colour means the
			// default colour.
			BaseFont baseFont = BaseFont.CreateFont(fontFile, BaseFont.IDENTITY_H, true, true, null, null);
			return new Font(baseFont, Font.UNDEFINED, style, color);
		}

		//-----------------------------
		private void SetOrientation(PageSize pageSize, PageOrientation orientation, Document document)
		{
			Rectangle convertedPageSize = ConvertPageSize(pageSize);

			switch (orientation)
			{
				case PageOrientation.Portrait:
					document.SetPageSize(convertedPageSize);
					break;
				case PageOrientation.Landscape:
					// Rotate swaps width and height, so A4 at 595 by 842 points becomes 842 by
					// 595.
					document.SetPageSize(convertedPageSize.Rotate());
					break;
				// Any other orientation value keeps the page size the Document was created with.
				default:
					break;
			}
		}
		#endregion
	}
}

namespace GarteTo.DataManager.Export.Pdf.Writers
{
	/// <summary>
	/// Per-table context: fonts and row height come from the global context. The column widths set
	/// by InitTable and the control position set by SetFormControl give adapters the designed size
	/// of the current control.
	/// </summary>
	internal class LocalPDFExportContext : IPDFExportContext, IControlContext
	{
		#region Поля
		double[] _columnWidths;
		IPDFExportContext _globalContext;

		int _height;
		/// <summary>
		/// A _left of -1 marks that no control has been set yet.
		/// </summary>
		int _left = -1;
		int _width;
		#endregion

		#region Конструкторы
		public LocalPDFExportContext(IPDFExportContext globalContext)
		{
			_globalContext = globalContext;
		}
		#endregion

		#region Открытые свойства
		public IControlContext ControlContext
		{
			get { return this; }
		}

		public double DesignedControlHeightInPixels
		{
			// Returns 0 until a control is set; otherwise it is rows times row height, so a height
			// of 2 at RowHeight 20 gives 40.
			get { return _left == -1 ? 0 : _height * this.RowHeight; }
		}

		public double DesignedControlWidthInPixels
		{
			get
			{
				// Before InitTable there are no widths and the result is 0. Otherwise the _width
				// columns starting at _left are summed, so left 2 and width 3 over 50-point
				// columns give 150.
				if (_columnWidths == null) return 0;

				double resultWidth = 0;
				for(int i = 0; i < _width; i++)
				{
					resultWidth += _columnWidths[_left + i];
				}
				return resultWidth;
			}
		}

		public Font Font
		{
			get { return _globalContext.Font; }
		}

		public Font HeaderFont
		{
			get { return _globalContext.HeaderFont; }
		}

		public Font LinkFont
		{
			get { return _globalContext.LinkFont; }
		}

		public float RowHeight
		{
			get { return _globalContext.RowHeight; }
		}
		#endregion

		#region Открытые методы
		public Font GetFontFromFile(string fontFile)
		{
			return _globalContext.GetFontFromFile(fontFile);
		}

		public void InitTable(float tableWidth, int columnCount)
		{
			// Even split: 500 across 10 columns gives 50 each.
			_columnWidths = new double[columnCount];
			for (int i = 0; i < columnCount; i++)
				_columnWidths[i] = 1.0f * tableWidth / columnCount;
		}

		public void InitTable(float tableWidth, float[] columnWeights)
		{
			// Weighted split, proportional to the weights: weights {1, 3} over 400 give 100 and
			// 300.
			float sumWeights = columnWeights.Sum();
			float weight = tableWidth / sumWeights;
			_columnWidths = new double[columnWeights.Length];

			for (int i = 0; i < columnWeights.Length; i++)
				_columnWidths[i] = columnWeights[i] * weight;
		}

		public void SetFormControl(FormControl control)
		{
			_left = control.Left;
			_width = control.Width;
			_height = control.Height;
		}

		/// <summary>
		/// Sets the same fields for callers that have a grid position but no FormControl.
		/// </summary>
		public void SetFormControl(int left, int width, int height)
		{
			_left = left;
			_width = width;
			_height = height;
		}
		#endregion
	}
}
