// Stand-in for Excel and its interop assembly (Excel cannot run here): only the members that
// frmData's export methods call. The cells go to a ClosedXML workbook, and SaveAs writes a real
// .xlsx file at the path given, whatever its extension.
using System.IO;
using ClosedXML.Excel;

namespace Microsoft.Office.Interop.Excel
{
    public class Application
    {
        public Workbooks Workbooks { get; } = new Workbooks();

        public void Quit()
        {
        }
    }

    public class Workbooks
    {
        public Workbook Add(object Template)
        {
            return new Workbook();
        }
    }

    public class Workbook
    {
        private readonly XLWorkbook book = new XLWorkbook();

        public Workbook()
        {
            ActiveSheet = new Worksheet(book.AddWorksheet("Sheet1"));
        }

        public Worksheet ActiveSheet { get; }

        public void SaveAs(object Filename)
        {
            // ClosedXML's SaveAs(string) refuses the .xls extension, so the file is written through a stream.
            using (FileStream stream = new FileStream(Filename.ToString(), FileMode.Create))
            {
                book.SaveAs(stream);
            }
        }

        public void Close()
        {
            book.Dispose();
        }
    }

    public class Worksheet
    {
        public Worksheet(IXLWorksheet sheet)
        {
            Cells = new Range(sheet);
        }

        public Range Cells { get; }
    }

    public class Range
    {
        private readonly IXLWorksheet sheet;

        public Range(IXLWorksheet sheet)
        {
            this.sheet = sheet;
        }

        public object this[object RowIndex, object ColumnIndex]
        {
            set { sheet.Cell((int)RowIndex, (int)ColumnIndex).Value = value; }
        }
    }
}
