// Stand-in for the control vendor's C1.C1Excel library (C1XLBook, XLSheet, XLCell,
// XLPictureShape): loads, fills and saves .xlsx workbooks by handing on to ClosedXML.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ClosedXML.Excel;

namespace C1.C1Excel
{
    /// <summary>A workbook.</summary>
    public class C1XLBook : IDisposable
    {
        private XLWorkbook workbook = new XLWorkbook();

        public C1XLBook()
        {
            Sheets = new XLSheetCollection(this);
        }

        internal XLWorkbook Workbook => workbook;

        public XLSheetCollection Sheets { get; }

        /// <summary>Twips (1/1440 inch) in a number of screen pixels (96 per inch).</summary>
        public static int PixelsToTwips(int pixels) => pixels * 15;

        internal static int TwipsToPixels(int twips) => (int)Math.Round(twips / 15.0);

        /// <summary>Replaces the book's content with the workbook in the file.</summary>
        public void Load(string fileName)
        {
            XLWorkbook loaded = new XLWorkbook(fileName);
            workbook.Dispose();
            workbook = loaded;
            Sheets.Clear();
        }

        public void Save(string fileName)
        {
            Sheets.DropUnadded();
            workbook.SaveAs(fileName);
        }

        public void Dispose() => workbook.Dispose();
    }

    /// <summary>The sheets of a book, in order.</summary>
    public class XLSheetCollection
    {
        private readonly C1XLBook book;
        private readonly List<XLSheet> unadded = new List<XLSheet>();

        internal XLSheetCollection(C1XLBook book)
        {
            this.book = book;
        }

        public XLSheet this[int index] => new XLSheet(this, book.Workbook.Worksheet(index + 1));

        /// <summary>Puts a sheet made by XLSheet.Clone at the end of the book.</summary>
        public void Add(XLSheet sheet)
        {
            unadded.Remove(sheet);
            sheet.Worksheet.Position = book.Workbook.Worksheets.Count;
        }

        internal XLSheet CloneOf(XLSheet sheet)
        {
            string name = "~" + Guid.NewGuid().ToString("N").Substring(0, 28);
            var copy = new XLSheet(this, sheet.Worksheet.CopyTo(name));
            unadded.Add(copy);
            return copy;
        }

        internal void Clear() => unadded.Clear();

        internal void DropUnadded()
        {
            foreach (XLSheet s in unadded)
                s.Worksheet.Delete();
            unadded.Clear();
        }
    }

    /// <summary>A sheet; cells are addressed from row 0, column 0.</summary>
    public class XLSheet
    {
        private readonly XLSheetCollection sheets;

        internal XLSheet(XLSheetCollection sheets, IXLWorksheet worksheet)
        {
            this.sheets = sheets;
            Worksheet = worksheet;
        }

        internal IXLWorksheet Worksheet { get; }

        public string Name { get => Worksheet.Name; set => Worksheet.Name = value; }

        public XLCell this[int row, int col] => new XLCell(Worksheet.Cell(row + 1, col + 1));

        /// <summary>A copy of the sheet, to be put in the book with Sheets.Add.</summary>
        public XLSheet Clone() => sheets.CloneOf(this);

        public override bool Equals(object obj) => obj is XLSheet s && ReferenceEquals(s.Worksheet, Worksheet);
        public override int GetHashCode() => Worksheet.GetHashCode();
    }

    /// <summary>A cell; its Value may be text, a number, a date, an image or a picture shape.</summary>
    public class XLCell
    {
        private readonly IXLCell cell;

        internal XLCell(IXLCell cell)
        {
            this.cell = cell;
        }

        public object Value
        {
            get => cell.Value;
            set
            {
                if (value is XLPictureShape shape)
                    shape.PlaceAt(cell);
                else if (value is System.Drawing.Image image)
                    new XLPictureShape(image).PlaceAt(cell);
                else
                    cell.Value = value;
            }
        }
    }

    /// <summary>An image placed in a cell at an offset and size given in twips.</summary>
    public class XLPictureShape
    {
        private readonly System.Drawing.Image image;
        private readonly int x, y, width, height;

        internal XLPictureShape(System.Drawing.Image image)
            : this(image, 0, 0, C1XLBook.PixelsToTwips(image.Width), C1XLBook.PixelsToTwips(image.Height))
        {
        }

        public XLPictureShape(System.Drawing.Image image, int x, int y, int width, int height)
        {
            this.image = image;
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }

        internal void PlaceAt(IXLCell cell)
        {
            var png = new MemoryStream();
            image.Save(png, System.Drawing.Imaging.ImageFormat.Png);
            png.Position = 0;
            cell.Worksheet.AddPicture(png)
                .MoveTo(cell, C1XLBook.TwipsToPixels(x), C1XLBook.TwipsToPixels(y))
                .WithSize(C1XLBook.TwipsToPixels(width), C1XLBook.TwipsToPixels(height));
        }
    }
}
