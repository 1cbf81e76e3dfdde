// Stand-in for the file output of FarPoint.Web.Spread (the real product can't be had here): ExcelSaveFlags,
// ResponseFileContent, and the writers behind FpSpread's Save methods. Excel is a minimal .xlsx (Open XML
// parts in a zip, every cell an inline string, no password protection); PDF is a minimal PDF 1.4 written by
// hand, one page per sheet, each cell's text in Helvetica (characters outside ASCII become '?').
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Security;
using System.Text;
using FarPoint.Web.Spread;

namespace FarPoint.Excel
{
    public enum ExcelSaveFlags
    {
        /// <summary>
        /// Only NoFlagsSet is defined, so no save option can be passed; FarPoint's ExcelSaveFlags
        /// defines further flags.
        /// </summary>
        NoFlagsSet = 0
    }
}

namespace FarPoint.Web.Spread
{
    public class ResponseFileContent
    {
        public ResponseFileContent(byte[] fileContents, string contentType, string fileName)
        {
            FileContents = fileContents;
            ContentType = contentType;
            FileName = fileName;
        }

        public byte[] FileContents { get; private set; }

        public string ContentType { get; private set; }

        public string FileName { get; private set; }
    }

    internal static class SpreadFiles
    {
        private const string Main = "http://schemas.openxmlformats.org/spreadsheetml/2006/main";
        private const string Rel = "http://schemas.openxmlformats.org/officeDocument/2006/relationships";

        /// <summary>Column name of a zero-based index: A, B, ... Z, AA.</summary>
        internal static string ColumnName(int column)
        {
            string name = string.Empty;
            for (column++; column > 0; column = (column - 1) / 26)
            {
                name = (char)('A' + (column - 1) % 26) + name;
            }
            return name;
        }

        internal static byte[] Xlsx(IList<SheetView> sheets)
        {
            MemoryStream stream = new MemoryStream();
            using (ZipArchive zip = new ZipArchive(stream, ZipArchiveMode.Create, true))
            {
                StringBuilder types = new StringBuilder(), names = new StringBuilder(), rels = new StringBuilder();
                for (int i = 1; i <= sheets.Count; i++)
                {
                    SheetView sheet = sheets[i - 1];
                    StringBuilder data = new StringBuilder();
                    for (int r = 0; r < sheet.RowCount; r++)
                    {
                        data.Append("<row r=\"" + (r + 1) + "\">");
                        for (int c = 0; c < sheet.ColumnCount; c++)
                        {
                            data.Append("<c r=\"" + ColumnName(c) + (r + 1) + "\" t=\"inlineStr\"><is><t>"
                                + SecurityElement.Escape(sheet.Cells[r, c].Text) + "</t></is></c>");
                        }
                        data.Append("</row>");
                    }
                    Put(zip, "xl/worksheets/sheet" + i + ".xml", "<worksheet xmlns=\"" + Main + "\"><sheetData>" + data + "</sheetData></worksheet>");
                    types.Append("<Override PartName=\"/xl/worksheets/sheet" + i + ".xml\" ContentType=\"application/vnd.openxmlformats-officedocument.spreadsheetml.worksheet+xml\"/>");
                    // Sheets are named Sheet1, Sheet2 and so on by position, and the SheetView's
                    // own name is never read, whereas FarPoint's Excel export keeps each sheet's
                    // name.
                    names.Append("<sheet name=\"Sheet" + i + "\" sheetId=\"" + i + "\" r:id=\"rId" + i + "\"/>");
                    rels.Append("<Relationship Id=\"rId" + i + "\" Type=\"" + Rel + "/worksheet\" Target=\"worksheets/sheet" + i + ".xml\"/>");
                }
                Put(zip, "[Content_Types].xml", "<Types xmlns=\"http://schemas.openxmlformats.org/package/2006/content-types\">"
                    + "<Default Extension=\"rels\" ContentType=\"application/vnd.openxmlformats-package.relationships+xml\"/>"
                    + "<Default Extension=\"xml\" ContentType=\"application/xml\"/>"
                    + "<Override PartName=\"/xl/workbook.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.spreadsheetml.sheet.main+xml\"/>"
                    + types + "</Types>");
                Put(zip, "_rels/.rels", "<Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\">"
                    + "<Relationship Id=\"rId1\" Type=\"" + Rel + "/officeDocument\" Target=\"xl/workbook.xml\"/></Relationships>");
                Put(zip, "xl/workbook.xml", "<workbook xmlns=\"" + Main + "\" xmlns:r=\"" + Rel + "\"><sheets>" + names + "</sheets></workbook>");
                Put(zip, "xl/_rels/workbook.xml.rels", "<Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\">" + rels + "</Relationships>");
            }
            return stream.ToArray();
        }

        private static void Put(ZipArchive zip, string name, string xml)
        {
            using (StreamWriter writer = new StreamWriter(zip.CreateEntry(name).Open(), new UTF8Encoding(false)))
            {
                writer.Write("<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?>" + xml);
            }
        }

        internal static byte[] Pdf(IList<SheetView> sheets)
        {
            StringBuilder pdf = new StringBuilder("%PDF-1.4\n");
            List<int> offsets = new List<int>();
            Object(pdf, offsets, "<< /Type /Catalog /Pages 2 0 R >>");
            Object(pdf, offsets, "<< /Type /Pages /Kids [" + string.Join(" ", sheets.Select((s, i) => (4 + 2 * i) + " 0 R"))
                + "] /Count " + sheets.Count + " >>");
            Object(pdf, offsets, "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica >>");
            foreach (SheetView sheet in sheets)
            {
                StringBuilder text = new StringBuilder("BT /F1 10 Tf\n");
                for (int r = 0; r < sheet.RowCount; r++)
                {
                    for (int c = 0; c < sheet.ColumnCount; c++)
                    {
                        string s = new string(sheet.Cells[r, c].Text.Select(ch => ch < 32 || ch > 126 ? '?' : ch).ToArray());
                        // Text sits on a fixed grid, 100 points per column from x 40 and 16 per
                        // row down from y 800, with no wrapping or extra pages, so the seventh
                        // column (x 640) lies past the 595-wide page and rows past about the
                        // fiftieth fall below it; FarPoint's PDF export pages a sheet instead.
                        text.Append("1 0 0 1 " + (40 + 100 * c) + " " + (800 - 16 * r) + " Tm ("
                            + s.Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)") + ") Tj\n");
                    }
                }
                text.Append("ET");
                Object(pdf, offsets, "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Resources << /Font << /F1 3 0 R >> >> /Contents "
                    + (offsets.Count + 2) + " 0 R >>");
                Object(pdf, offsets, "<< /Length " + text.Length + " >>\nstream\n" + text + "\nendstream");
            }
            int xref = pdf.Length;
            pdf.Append("xref\n0 " + (offsets.Count + 1) + "\n0000000000 65535 f \n");
            foreach (int offset in offsets)
            {
                pdf.Append(offset.ToString("D10") + " 00000 n \n");
            }
            pdf.Append("trailer\n<< /Size " + (offsets.Count + 1) + " /Root 1 0 R >>\nstartxref\n" + xref + "\n%%EOF\n");
            return Encoding.ASCII.GetBytes(pdf.ToString());
        }

        private static void Object(StringBuilder pdf, List<int> offsets, string body)
        {
            offsets.Add(pdf.Length);
            pdf.Append(offsets.Count + " 0 obj\n" + body + "\nendobj\n");
        }
    }
}
