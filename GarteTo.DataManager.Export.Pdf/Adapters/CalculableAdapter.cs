/*
 * Renders a calculated column's value into a PDF table cell, choosing the presentation from the
 * column's calculable meta type. A null value leaves the cell empty. Image results resolve to a
 * field descriptor pointing at a row and column, and ImageAdapter's static helper draws that
 * stored picture. Email, hyperlink and phone results go to a lazily built LinkAdapter with the
 * matching link builder, and anything else goes to a lazily built TextAdapter. Before each
 * hand-off the helper receives this adapter's current Context.
 */
using iTextSharp.text;
using iTextSharp.text.pdf;
using GarteTo.Core.Expressions;
using GarteTo.DataManager.Model.Data;
using GarteTo.DataManager.Model.MetaTypes;
using GarteTo.DataManager.Model.MetaTypes.Calculatable;

namespace GarteTo.DataManager.Export.Pdf.Adapters
{
    class CalculableAdapter : ColumnControlAdapter
    {
        private LinkAdapter _linkAdapter;
        private TextAdapter _textAdapter;
        private readonly IDatabaseManagerCore _dbManager;

        public CalculableAdapter(IDatabaseManagerCore databaseManager)
        {
            _dbManager = databaseManager;
        }

        /// <summary>
        /// Creates the helper on first access and returns that same instance afterward, so one
        /// CalculableAdapter reuses one LinkAdapter for every cell it writes.
        /// </summary>
        private LinkAdapter LinkAdapter
        {
            get
            {
                if (_linkAdapter == null)
                    _linkAdapter = new LinkAdapter();
                return _linkAdapter;
            }
        }

        private TextAdapter TextAdapter
        {
            get
            {
                if (_textAdapter == null)
                    _textAdapter = new TextAdapter();
                return _textAdapter;
            }
        }

        public override void WriteElement(PdfPCell cell, DataRow dataRow, string uniqueColumnName, Font itemFont)
        {
            if (dataRow[uniqueColumnName].IsNull)
                return;
            var calculatableMetaType = dataRow[uniqueColumnName].MetaType as CalculatableMetaType;
            var calculateResult = calculatableMetaType.GetValue(dataRow[uniqueColumnName]);
            if (calculatableMetaType.MetaTypeCalculablePresenter == CalculablePresenterMode.Image)
            {
                FieldDescriptor fieldDescriptor;
                if (calculateResult.CalculatedValue.TryGetValue(out fieldDescriptor))
                {
                    // The descriptor supplies its own table name, but the database id comes from
                    // the row being written, so the picture is looked up in the same database.
                    var descriptorRowID = new RowID(fieldDescriptor.RowId, new TableID(fieldDescriptor.TableName, dataRow.ID.TableID.DatabaseId));
                    ImageAdapter.AddImage(_dbManager, cell, descriptorRowID, fieldDescriptor.ColumnName, Context.ControlContext.DesignedControlHeightInPixels, Context.ControlContext.DesignedControlWidthInPixels);
                }
            }
            else if (calculatableMetaType.MetaTypeCalculablePresenter == CalculablePresenterMode.Email)
            {
                // Context returns the local context while a caller's WriteElement(localContext,
                // ...) runs, so the helper is handed the same control size and fonts as this
                // adapter.
                LinkAdapter.Context = Context;
                LinkAdapter.WriteElement(cell, dataRow[uniqueColumnName].ToString(), EmailMetaType.GetLink, itemFont);
            }
            else if (calculatableMetaType.MetaTypeCalculablePresenter == CalculablePresenterMode.Hyperlink)
            {
                LinkAdapter.Context = Context;
                LinkAdapter.WriteElement(cell, dataRow[uniqueColumnName].ToString(), HyperlinkMetaType.GetLink, itemFont);
            }
			else if (calculatableMetaType.MetaTypeCalculablePresenter == CalculablePresenterMode.Phone)
			{
				LinkAdapter.Context = Context;
				LinkAdapter.WriteElement(cell, dataRow[uniqueColumnName].ToString(), PhoneMetaType.GetLink, itemFont);
			}
            else
            {
                TextAdapter.Context = Context;
                TextAdapter.WriteElement(cell, dataRow, uniqueColumnName, itemFont);
            }
        }
    }
}
