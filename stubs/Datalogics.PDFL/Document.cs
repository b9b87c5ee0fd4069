// Stand-in for the Datalogics PDF Library (Datalogics.PDFL): a PDF document, opened, edited and saved by PDFsharp.
using System;
using System.IO;
using System.Text;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;

namespace Datalogics.PDFL
{
	public class Document : IDisposable
	{
		/// <summary>As a page count: every page from the start page on. As an insert position, -1 is
		/// before the first page and -2 after the last one.</summary>
		public const int AllPages = -3;

		private PdfDocument m_oDoc;
		private readonly string m_strPath;
		private readonly Stream m_oStream;

		public Document()
		{
			m_oDoc = new PdfDocument();
		}

		public Document(string path)
		{
			m_oDoc = PdfReader.Open(path, PdfDocumentOpenMode.Modify);
			m_strPath = path;
		}

		/// <summary>Reads the whole stream from its start, wherever its position stands.</summary>
		public Document(Stream stream)
		{
			MemoryStream oCopy = new MemoryStream();
			stream.Position = 0;
			stream.CopyTo(oCopy);
			m_oDoc = PdfReader.Open(new MemoryStream(oCopy.ToArray()), PdfDocumentOpenMode.Modify);
			m_oStream = stream;
		}

		public int NumPages { get { return m_oDoc.PageCount; } }

		public int MinorVersion
		{
			get { return m_oDoc.Version % 10; }
			set { m_oDoc.Version = 10 + value; }
		}

		/// <summary>True when the file holds a linearization dictionary.</summary>
		public bool IsLinearized
		{
			get
			{
				foreach (PdfObject obj in m_oDoc.Internals.GetAllObjects())
					if (obj is PdfDictionary && ((PdfDictionary)obj).Elements.ContainsKey("/Linearized"))
						return true;
				return false;
			}
		}

		/// <summary>The XMP metadata packet of the catalog, or null.</summary>
		public string XMPMetadata
		{
			get
			{
				PdfDictionary oMeta = m_oDoc.Internals.Catalog.Elements.GetDictionary("/Metadata");
				if (oMeta == null || oMeta.Stream == null)
					return null;
				return Encoding.UTF8.GetString(oMeta.Stream.UnfilteredValue);
			}
		}

		internal PdfDocument Pdf { get { return m_oDoc; } }

		public Page GetPage(int index)
		{
			return new Page(this, m_oDoc.Pages[index], index);
		}

		/// <summary>PDFsharp opens a document for changes only with the owner's rights, so one that it
		/// opened has them.</summary>
		public bool PermRequest(string password, PermissionRequestOperation operation)
		{
			return true;
		}

		public void Unsecure()
		{
			m_oDoc.SecurityHandler.SetEncryptionToNoneAndResetPasswords();
		}

		public void InsertPages(int afterPage, Document source, int startPage, int numPages, PageInsertFlags flags)
		{
			PdfDocument oSource = source.ForImport();
			int nCount = numPages == AllPages ? oSource.PageCount - startPage : numPages;
			int nAt = afterPage == -1 ? 0 : afterPage == -2 ? m_oDoc.PageCount : afterPage + 1;
			for (int i = 0; i < nCount; i++)
				m_oDoc.Pages.Insert(nAt + i, oSource.Pages[startPage + i]);
		}

		public void ReplacePages(int startPage, Document source, int sourceStartPage, int numPages, bool mergeLayers)
		{
			DeletePages(startPage, startPage + numPages - 1);
			InsertPages(startPage - 1, source, sourceStartPage, numPages, PageInsertFlags.All);
		}

		/// <summary>Deletes the pages first to last, both included.</summary>
		public void DeletePages(int firstPage, int lastPage)
		{
			for (int i = lastPage; i >= firstPage; i--)
				m_oDoc.Pages.RemoveAt(i);
		}

		/// <summary>A copy of the document that PDFsharp marks as PDF/A when it saves it.</summary>
		public PDFAConvertResult CloneAsPDFADocument(PDFAConvertType type, PDFAConvertParams parameters)
		{
			Document oClone = new Document(new MemoryStream(Snapshot()));
			oClone.m_oDoc.SetPdfA();
			return new PDFAConvertResult { PDFADocument = oClone, PDFASaveFlags = SaveFlags.Full };
		}

		/// <summary>Saves back to the file or stream that the document was opened from.</summary>
		public void Save(SaveFlags flags)
		{
			if (m_strPath != null)
				Save(flags, m_strPath);
			else
				Save(flags, m_oStream);
		}

		public void Save(SaveFlags flags, string path)
		{
			File.WriteAllBytes(path, Snapshot());
		}

		public void Save(SaveFlags flags, Stream stream)
		{
			byte[] bytes = Snapshot();
			stream.SetLength(0);
			stream.Write(bytes, 0, bytes.Length);
		}

		public void Close()
		{
		}

		public void Dispose()
		{
			m_oDoc.Dispose();
		}

		/// <summary>PDFsharp saves a document only once, so it is saved to memory and opened again from
		/// there, and stays open for more changes.</summary>
		private byte[] Snapshot()
		{
			using (MemoryStream oStream = new MemoryStream())
			{
				m_oDoc.Save(oStream, false);
				byte[] bytes = oStream.ToArray();
				m_oDoc = PdfReader.Open(new MemoryStream(bytes), PdfDocumentOpenMode.Modify);
				return bytes;
			}
		}

		/// <summary>PDFsharp copies pages only out of a document opened for import.</summary>
		internal PdfDocument ForImport()
		{
			return PdfReader.Open(new MemoryStream(Snapshot()), PdfDocumentOpenMode.Import);
		}
	}
}
