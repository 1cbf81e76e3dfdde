/*
 * Extracts plain text from a file according to its type. ReadText handles plain text and PDF
 * directly and reads Word, PowerPoint and Excel files as Open XML zip archives through OpenXml.
 * Inside the archive, Parts loads the matching XML entries, Paragraphs turns paragraph elements
 * into lines and Text joins text runs. Pictures yield an empty string and other types throw
 * NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Xml.Linq;
using UglyToad.PdfPig;

namespace TALTELIO.Utils
{
    /// <summary>
    /// 文件辅助类
    /// </summary>
    public static class FileHelper
    {
        /// <summary>
        /// 按文件类型读取文件的文本内容（Word、Excel、PPT为Open XML格式），图片没有文本
        /// </summary>
        public static string ReadText(string path, FileType fileType)
        {
            switch (fileType)
            {
                case FileType.TXT:
                    return File.ReadAllText(path);
                case FileType.Picture:
                    return string.Empty;
                case FileType.PDF:
                    // Words on a page are joined by spaces, and pages by line breaks.
                    using (var pdf = PdfDocument.Open(path))
                        return string.Join(Environment.NewLine, pdf.GetPages().Select(p => string.Join(" ", p.GetWords().Select(w => w.Text))));
                case FileType.Word:
                    return OpenXml(path, zip => Paragraphs(zip, "word/document.xml"));
                case FileType.PPT:
                    return OpenXml(path, zip => Paragraphs(zip, "ppt/slides/slide"));
                case FileType.Excel:
                    return OpenXml(path, zip =>
                    {
                        // Shared strings are listed in order so that cells can refer to them by
                        // index; with no sharedStrings part the list is empty.
                        var shared = Parts(zip, "xl/sharedStrings.xml").Descendants().Where(e => e.Name.LocalName == "si").Select(Text).ToList();
                        return string.Join(Environment.NewLine, Parts(zip, "xl/worksheets/sheet").Descendants().Where(e => e.Name.LocalName == "c").Select(c =>
                        {
                            var v = c.Elements().FirstOrDefault(e => e.Name.LocalName == "v");
                            var t = (string)c.Attribute("t");
                            // A cell with t="s" and value 3 yields the fourth shared string.
                            // inlineStr cells yield their own runs, and other cells yield their
                            // raw value, or an empty line when there is no value.
                            return t == "s" ? shared[int.Parse(v.Value)] : t == "inlineStr" ? Text(c) : v == null ? "" : v.Value;
                        }));
                    });
                default:
                    throw new NotSupportedException("不支持的文件类型：" + fileType);
            }
        }

        // Reads an Open XML file (a zip of XML parts).
        private static string OpenXml(string path, Func<ZipArchive, string> read)
        {
            // read runs inside the using block because Parts is lazy, so its result must be fully
            // built before the archive is disposed.
            using (var zip = new ZipArchive(File.OpenRead(path)))
                return read(zip);
        }

        // The XML parts whose names start with prefix, in name order.
        private static IEnumerable<XElement> Parts(ZipArchive zip, string prefix)
        {
            // A prefix such as ppt/slides/slide matches every numbered part, while a full name
            // like word/document.xml matches just that one entry.
            return zip.Entries.Where(e => e.FullName.StartsWith(prefix) && e.FullName.EndsWith(".xml")).OrderBy(e => e.FullName)
                .Select(e => { using (var s = e.Open()) return XDocument.Load(s).Root; });
        }

        // One line per paragraph (w:p, a:p) of the parts.
        private static string Paragraphs(ZipArchive zip, string prefix)
        {
            return string.Join(Environment.NewLine, Parts(zip, prefix).Descendants().Where(e => e.Name.LocalName == "p").Select(Text));
        }

        // The text runs (w:t, a:t, t) under an element.
        private static string Text(XElement e)
        {
            // Runs are concatenated with no separator.
            return string.Concat(e.Descendants().Where(t => t.Name.LocalName == "t").Select(t => t.Value));
        }
    }
}
