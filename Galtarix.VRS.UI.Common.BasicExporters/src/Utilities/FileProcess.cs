/*
 * Writes delimited text index files for released documents: one header row, then rows of index
 * values, either one row per document or one per page depending on the release mode. The entry
 * points open a new file, append to an existing one, or wrap a caller stream. They pass the
 * delimiter and the forced-quote flag down to the row builders. Each field comes from
 * AppendWithDoubleQuote with a leading delimiter, and each row passes through FilterAndWrite,
 * which rejects stray control characters and drops that first delimiter.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Galtarix.Eclipse.Base;
using Galtarix.VRS.UI.Common.BasicExporters.Properties;
using Galtarix.VRS.UI.Common.BasicExporters.Settings;
using Galtarix.VRS.UI.Common.Tools;
using ToolsUtilities = Galtarix.VRS.UI.Common.Tools.Utilities;

namespace Galtarix.VRS.UI.Common.BasicExporters.Utilities
{
    //SUN-382 - modified to write document separted index data.
    public class FileProcess
    {
        /// <summary>
        /// Fixed leading column titles: MultiPage headers use the document file name and page
        /// count, while other modes use the page file name, document number and page number.
        /// </summary>
        private const string c_Header_DocumentOutputFileName = "DocumentFileName";
        private const string c_Header_PageOutputFileName = "PageFileName";
        private const string c_Header_DocumentNumber = "DocumentNumber";
        private const string c_Header_PageNumber = "PageNumber";
        private const string c_Header_PageCount = "PageCount";

        /// <summary>
        /// Collects the document's labels in index order, 0 to IndexDataCount - 1, so the header
        /// columns line up with the values WriteDocumentIndex writes in the same order.
        /// </summary>
        private static void WriteDocumentIndexHeader(TextWriter writer, IDocument document, char delimiter, bool doubleQuote, ReleaseMode releaseMode)
        {
            String[] labels = new String[document.IndexDataCount];
            for (int indexIndex = 0; indexIndex < document.IndexDataCount; indexIndex++)
            {
                labels[indexIndex] = document.GetIndexDataLabel(indexIndex);
            }
            WriteDocumentIndexHeader(writer, labels, delimiter, doubleQuote, releaseMode);
        }
         

        /// <summary>
        /// The fixed titles chosen here for a mode must match the leading fields WriteDocumentIndex
        /// writes for that mode, or every label column shifts.
        /// </summary>
        private static void WriteDocumentIndexHeader(TextWriter writer, String[] labels, char delimiter, bool doubleQuote, ReleaseMode releaseMode)
        {
            String ln = String.Empty;
            if (releaseMode == ReleaseMode.MultiPage)
            {
                ln += AppendWithDoubleQuote(c_Header_DocumentOutputFileName, delimiter, doubleQuote);
                ln += AppendWithDoubleQuote(c_Header_PageCount, delimiter, doubleQuote);
            }
            else
            {
                ln += AppendWithDoubleQuote(c_Header_PageOutputFileName, delimiter, doubleQuote);
                ln += AppendWithDoubleQuote(c_Header_DocumentNumber, delimiter, doubleQuote);
                ln += AppendWithDoubleQuote(c_Header_PageNumber, delimiter, doubleQuote);
            }
            for (int indexIndex = 0; indexIndex < labels.Length; indexIndex++)
            {
                ln += AppendWithDoubleQuote(labels[indexIndex], delimiter, doubleQuote);
            }
            FilterAndWrite(writer, ln, delimiter);
        }

        /// <summary>
        /// Values have NUL characters trimmed from both ends, since FilterAndWrite throws on NUL; a
        /// NUL inside a value still throws. Null values stay null and are written as empty fields.
        /// </summary>
        private static void WriteDocumentIndex(TextWriter writer, IDocument document, char delimiter, bool doubleQuote, IDictionary<string, string> releaseData, ReleaseMode releaseMode)
        {
            
            String[] indexValues = new String[document.IndexDataCount];
            String temp = String.Empty;
            for (int indexIndex = 0; indexIndex < document.IndexDataCount; indexIndex++)
            {
                temp = document.GetIndexDataValue(indexIndex);
                if (temp != null)
                    temp = temp.Trim('\0');
                indexValues[indexIndex] = temp;
            }
            WriteDocumentIndex(writer, document.Number, document.PageCount, document.IndexDataCount, indexValues, delimiter, doubleQuote, releaseData, releaseMode);
        }

        /// <summary>
        /// MultiPage writes one row per document: output file name, page count, then index values.
        /// Any other mode writes one row per page, numbered 1 to pageCount, so a pageCount of 0
        /// writes nothing. indexValues must hold at least indexCount entries.
        /// </summary>
        private static void WriteDocumentIndex(TextWriter writer, int docNumber, int pageCount, int indexCount, string[] indexValues, char delimiter, bool doubleQuote, IDictionary<string, string> releaseData, ReleaseMode releaseMode)
        {
            if (releaseMode == ReleaseMode.MultiPage)
            {//document information logged once per a document.
                String ln = String.Empty;
                // The file name comes from ToolsUtilities.GetData, called with releaseData, this
                // key pattern and the document number.
                ln += AppendWithDoubleQuote(ToolsUtilities.GetData(releaseData, "DocumentOutputFileName[{0:D}]", docNumber), delimiter, doubleQuote);
                ln += AppendWithDoubleQuote(pageCount.ToString(), delimiter, doubleQuote);
                for (int indexIndex = 0; indexIndex < indexCount; indexIndex++)
                {
                    ln += AppendWithDoubleQuote(indexValues[indexIndex], delimiter, doubleQuote);
                }
                FilterAndWrite(writer, ln, delimiter);
            }
            else
            {
                for (int pageNumber = 1; pageNumber <= pageCount; pageNumber++)
                {//document information logged once per a page.
                    String ln = String.Empty;
                    ln += AppendWithDoubleQuote(ToolsUtilities.GetData(releaseData, "PageOutputFileName[{0:D}][{1:D}]", docNumber, pageNumber), delimiter, doubleQuote);
                    ln += AppendWithDoubleQuote(docNumber.ToString(), delimiter, doubleQuote);
                    ln += AppendWithDoubleQuote(pageNumber.ToString(), delimiter, doubleQuote);
                    // Only page 1 carries the index values; later pages get indexCount empty
                    // fields so each row keeps the header's column count. With two index fields,
                    // ';' and forced quotes, page 1 is "p1";"7";"1";"A";"B" and page 2 is
                    // "p2";"7";"2";; where the trailing empty fields are not quoted.
                    if (pageNumber == 1)
                    {//SUN-401 - filter out document index data and put it only onthe first page.
                        for (int indexIndex = 0; indexIndex < indexCount; indexIndex++)
                        {
                            ln += AppendWithDoubleQuote(indexValues[indexIndex], delimiter, doubleQuote);
                        }
                    }
                    else
                    {
                        for (int indexIndex = 0; indexIndex < indexCount; indexIndex++)
                        {
                            ln += delimiter;
                        }

                    }
                    FilterAndWrite(writer, ln, delimiter);
                }
            }
            
        }

        /// <summary>
        /// The whole row is checked before any of it is written: a control character other than
        /// tab, LF or CR throws with its character code, and that row is not written, though
        /// earlier rows stay. Rows built here start with the delimiter, which is dropped, so ";a;b"
        /// is written as "a;b".
        /// </summary>
        private static void FilterAndWrite(TextWriter writer, String s, Char delimiter)
        {
            String check = s;
            for (int index = 0; index < check.Length; index++)
            {
                Char chr = check[index];
                if (chr != '\t' && chr != '\n' && chr != '\r' && Char.IsControl(chr))
                {
                    throw new Exception(String.Format(Resources.Ex_ControlCharacterNotAllowed, (int)chr));
                }
            }
            writer.WriteLine(s.StartsWith(delimiter.ToString()) ? s.Substring(1) : s);
        }


        /// <summary>
        /// Returns the delimiter followed by one field. Embedded quotes are doubled, and the field
        /// is quoted when forced, when it holds a quote or the delimiter, or when it starts or ends
        /// with white space. With ';': "a" gives ;a, "a;b" gives ;"a;b", say "hi" gives ;"say
        /// ""hi""", and null gives ; alone, or ;"" when forced.
        /// </summary>
        private static String AppendWithDoubleQuote(String s, Char delimiter, bool forced)
        {
            String toAppend = s != null ? s.Replace("\"", "\"\"") : String.Empty;//Corrects handling of quotes.
            bool needsQuote = forced || toAppend.IndexOf('"') >= 0 || toAppend.IndexOf(delimiter) >= 0 || (!String.IsNullOrEmpty(toAppend) && (Char.IsWhiteSpace(toAppend[0]) || Char.IsWhiteSpace(toAppend[toAppend.Length - 1])));

            return (delimiter) + (needsQuote ? ("\"" + toAppend + "\"") : toAppend);
        }

        /// <summary>
        /// Uses Encoding.Unicode when the caller gives no encoding.
        /// </summary>
        internal static void CreateCommonDocumentIndex(IDocument document, Char delimiter, bool doubleQuoted, ReleaseMode releaseMode, string outputFileName, IDictionary<string, string> releaseData)
        {
            CreateCommonDocumentIndex(document, delimiter, doubleQuoted, Encoding.Unicode, releaseMode, outputFileName, releaseData);
        }

        /// <summary>
        /// Writes the header and this document's rows into a new file. FileMode.CreateNew throws if
        /// the file already exists, so existing files must go through AppendCommonDocumentIndex
        /// instead.
        /// </summary>
        internal static void CreateCommonDocumentIndex(IDocument document, Char delimiter, bool doubleQuoted, Encoding encodingType,
            ReleaseMode releaseMode, string outputFileName, IDictionary<string, string> releaseData)
        {
            using (FileStream output = new FileStream(outputFileName, FileMode.CreateNew, FileAccess.Write, FileShare.None))
            using (StreamWriter writer = new StreamWriter(output, encodingType))
            {
                WriteDocumentIndexHeader(writer, document, delimiter, doubleQuoted, releaseMode);
                WriteDocumentIndex(writer, document, delimiter, doubleQuoted, releaseData, releaseMode);
                writer.Flush();
                writer.Close();
            }
        }

        /// <summary>
        /// Uses Encoding.Unicode when the caller gives no encoding.
        /// </summary>
        internal static void AppendCommonDocumentIndex(IDocument document, Char delimiter, bool doubleQuoted,
            ReleaseMode releaseMode, string outputFileName, IDictionary<string, string> releaseData)
        {
            AppendCommonDocumentIndex(document, delimiter, doubleQuoted, Encoding.Unicode, releaseMode, outputFileName, releaseData);
        }

        /// <summary>
        /// Adds this document's rows and creates the file if it is absent. The header is written
        /// only when the file did not exist before opening, so its labels come from the first
        /// document, and later documents are not checked against them. Nothing here detects the
        /// encoding already in the file, so each call for one file must pass the same encoding.
        /// </summary>
        internal static void AppendCommonDocumentIndex(IDocument document, Char delimiter, bool doubleQuoted,
            Encoding encodingType, ReleaseMode releaseMode, string outputFileName, IDictionary<string, string> releaseData)
        {
            //Will we are appending to the file? If item at the output file name exists, it means
            //that we have something to append to.
            bool insertHeaders = !File.Exists(outputFileName);
            // FileMode.Append creates a missing file and writes at its end, and FileShare.None
            // keeps other openers out while rows are written.
            using (FileStream output = new FileStream(outputFileName, FileMode.Append, FileAccess.Write, FileShare.None))
            using (StreamWriter writer = new StreamWriter(output, encodingType))
            {
                if (insertHeaders)
                {//process headers only the first time, when the file does not exist yet.
                    WriteDocumentIndexHeader(writer, document, delimiter, doubleQuoted, releaseMode);
                }
                WriteDocumentIndex(writer, document, delimiter, doubleQuoted, releaseData, releaseMode);
                writer.Flush();
                writer.Close();
            }
        }

        /// <summary>
        /// Writes a preview index to the caller's stream, using StreamWriter's default encoding,
        /// the settings' delimiter and quoting, and labels and values fetched from releaseData
        /// through ToolsUtilities.GetData. Disposing the writer also closes output, so the stream
        /// cannot be used afterwards.
        /// </summary>
        internal static void BuildCommonSampleDocumentIndex(IDictionary<String, String> releaseData, BasicIndexGeneratorSettings settings,
            ReleaseMode releaseMode, Stream output, bool perBatch)
        {
            using (StreamWriter writer = new StreamWriter(output))
            {

                // Sample document 1 has two index fields and two pages, so page mode writes two
                // rows and MultiPage writes one.
                String[] labels = new String[] { ToolsUtilities.GetData(releaseData, "IndexField[{0:D}]", 1), ToolsUtilities.GetData(releaseData, "IndexField[{0:D}]", 2) };
                String[] values = new String[] { ToolsUtilities.GetData(releaseData, "IndexValue[{0:D}][{1:D}]", 1, 1), ToolsUtilities.GetData(releaseData, "IndexValue[{0:D}][{1:D}]", 1, 2) };
                WriteDocumentIndexHeader(writer, labels, settings.Delimiter, settings.IsDoubleQuoted, releaseMode);
                WriteDocumentIndex(writer, 1, 2, 2, values, settings.Delimiter, settings.IsDoubleQuoted, releaseData, releaseMode);
                if (perBatch)
                {
                    String[] values2 = new String[] { ToolsUtilities.GetData(releaseData, "IndexValue[{0:D}][{1:D}]", 2, 1), ToolsUtilities.GetData(releaseData, "IndexValue[{0:D}][{1:D}]", 2, 2) };
                    // With perBatch a second sample document is added, number 2 with three pages
                    // and its own two values.
                    WriteDocumentIndex(writer, 2, 3, 2, values2, settings.Delimiter, settings.IsDoubleQuoted, releaseData, releaseMode);
                }
                // The closing "..." line is written for per-batch output or SinglePage mode, but
                // not for a single MultiPage document.
                if (perBatch || releaseMode == ReleaseMode.SinglePage)
                {
                    writer.WriteLine("...");
                }
                writer.Flush();
                writer.Close();
            }
        }

    }
}
