/*
 * Renders a signature field as an image inside a PDF cell. WriteElement takes the stroke width
 * from the field's SignatureMetaType and the box size from the export context. AddImage then
 * fetches the raw field bytes, has an ISignatureDecoder draw them at that size, applies the
 * descriptor's rotation and shrinks the image to fit.
 */
using System;

using Calcium;

using iTextSharp.text;
using iTextSharp.text.pdf;

using GarteTo.DataManager.Model;
using GarteTo.DataManager.Model.Data;
using GarteTo.DataManager.Model.MetaTypes;

namespace GarteTo.DataManager.Export.Pdf.Adapters
{
    internal class SignatureAdapter : ColumnControlAdapter
    {
        private readonly IDatabaseManagerCore _databaseManager;

        public SignatureAdapter(IDatabaseManagerCore databaseManager)
        {
           _databaseManager = databaseManager;
        }

        public override void WriteElement(PdfPCell cell, DataRow dataRow, string uniqueColumnName, Font itemFont)
        {
            var signatureMetaType = (SignatureMetaType)dataRow[uniqueColumnName].MetaType;
            AddImage(_databaseManager, cell, dataRow.ID, uniqueColumnName, signatureMetaType.StrokeWidth, Context.ControlContext.DesignedControlHeightInPixels, Context.ControlContext.DesignedControlWidthInPixels);
        }

        private void AddImage(IDatabaseManagerCore dbManager, PdfPCell cell, RowID rowID, string uniqueColumnName, StrokeWidth strokeWidth, double controlHeight, double controlWidth)
        {
            // The usable box is the designed size minus cell padding: a height of 100 with 2 top
            // and 2 bottom padding leaves 96.
            controlHeight = controlHeight - cell.PaddingTop - cell.PaddingBottom;
            controlWidth = controlWidth - cell.PaddingLeft - cell.PaddingRight;

#region getting img

            var bytes = dbManager.GetTableConnection(rowID.TableID).GetRawFieldValue(uniqueColumnName, rowID.UniqueName, 0);

            var decoder = Dependency.Resolve<ISignatureDecoder>(null);

            // With no stored bytes the cell is left empty, and a null result from GetImageBytes
            // does the same.
            if (bytes != null)
            {
                var imgDesc = new ImageDescriptor { Data = decoder.GetImageBytes(bytes, (int)strokeWidth, (int)controlWidth, (int)controlHeight) };
                var imgBytes = imgDesc.GetImageBytes();

                Image image = null;

                if (imgBytes != null)
                {
                    image = Image.GetInstance(imgBytes);

                    // A required rotation of 90 gives 270 degrees here, and 0 gives a full 360
                    // turn.
                    image.RotationDegrees = 360 - imgDesc.RequiredRotation;

                    // If padding is at least as large as the designed size, the box is not
                    // positive and the image keeps its natural size.
                    if (controlHeight > 0 && controlWidth > 0)
                    {
                        // Both sides are fitted without upscaling: a 200x100 image in a 150-wide,
                        // 96-high box gets min(0.96, 0.75) = 0.75 and becomes 150x75, while a
                        // scale of 1 or more leaves it unchanged.
                        var scale = Math.Min(controlHeight / image.Height, controlWidth / image.Width);

                        if (scale < 1)
                        {
                            image.ScaleAbsolute((float)scale * image.Width, (float)scale * image.Height);
                        }
                    }

                    cell.AddElement(new Chunk(image, 0, 0));                    
                }
            }
#endregion
        }        
    }
}
