/*
 * Draws a picture stored in a database field into a PDF cell, rotated and shrunk to fit the
 * designed control size. CalculableAdapter shares the static AddImage, passing a row id built from
 * a calculated field descriptor.
 */
using System;
using iTextSharp.text;
using iTextSharp.text.pdf;
using GarteTo.DataManager.Model.Data;
using GarteTo.DataManager.Model.MetaTypes;

namespace GarteTo.DataManager.Export.Pdf.Adapters
{
    class ImageAdapter : ColumnControlAdapter
    {
        private readonly IDatabaseManagerCore _dbManager;

        public ImageAdapter(IDatabaseManagerCore databaseManager)
        {
            _dbManager = databaseManager;
        }

        public static void AddImage(IDatabaseManagerCore dbManager, PdfPCell cell, RowID rowID, string uniqueColumnName, double controlHeight, double controlWidth)
        {
            // Padding is subtracted so the fit is checked against the cell's inner area; a zero or
            // negative result skips scaling.
            controlHeight -= cell.PaddingTop + cell.PaddingBottom;
            controlWidth -= cell.PaddingLeft + cell.PaddingRight;
            var imageFile = dbManager.GetTableConnection(rowID.TableID).GetRawFieldValue(uniqueColumnName, rowID.UniqueName, 0);
            if (imageFile != null)
            {
                ImageDescriptor imageDescriptor = new ImageDescriptor
                {
                    Data = imageFile
                };
                iTextSharp.text.Image tempImage = iTextSharp.text.Image.GetInstance(imageDescriptor.GetImageBytes());
                tempImage.RotationDegrees = 360 - imageDescriptor.RequiredRotation;
                if (controlHeight > 0 && controlWidth > 0)
                {
                    // The smaller ratio makes both sides fit while keeping the aspect ratio. For
                    // example, a control 100 high by 200 wide and an image 50 high by 400 wide
                    // give min(2, 0.5) = 0.5, so the image becomes 200 by 25. Scaling only ever
                    // shrinks: a ratio of 1 or more leaves the natural size.
                    var scale = Math.Min(controlHeight / tempImage.Height, controlWidth / tempImage.Width);
                    if (scale < 1.0)
                        tempImage.ScaleAbsolute((float)scale * tempImage.Width, (float)scale * tempImage.Height);
                }
                cell.AddElement(new Chunk(tempImage, 0, 0));
            }
        }

        public override void WriteElement(PdfPCell cell, DataRow dataRow, string uniqueColumnName, Font itemFont)
        {
            AddImage(_dbManager, cell, dataRow.ID, uniqueColumnName, Context.ControlContext.DesignedControlHeightInPixels, Context.ControlContext.DesignedControlWidthInPixels);
        }
    }
}
