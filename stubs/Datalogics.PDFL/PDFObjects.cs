// Stand-in for the Datalogics PDF Library (Datalogics.PDFL): read-only views of PDF objects on PDFsharp's objects.
using System.Collections.Generic;
using PdfSharp.Pdf;
using PdfSharp.Pdf.Advanced;

namespace Datalogics.PDFL
{
	public class PDFObject
	{
		internal static PDFObject Wrap(PdfItem item)
		{
			PdfReference reference = item as PdfReference;
			if (reference != null)
				item = reference.Value;
			if (item is PdfName)
				return new PDFName(((PdfName)item).Value.TrimStart('/'));
			if (item is PdfArray)
				return new PDFArray((PdfArray)item);
			if (item is PdfDictionary)
				return new PDFDict((PdfDictionary)item);
			return new PDFObject(item);
		}

		private readonly PdfItem m_oItem;

		internal PDFObject(PdfItem item)
		{
			m_oItem = item;
		}

		public override string ToString()
		{
			return m_oItem == null ? "null" : m_oItem.ToString();
		}
	}

	public class PDFName : PDFObject
	{
		public PDFName(string value) : base(null)
		{
			Value = value;
		}

		/// <summary>The name without its slash.</summary>
		public string Value { get; private set; }

		public override string ToString()
		{
			return "/" + Value;
		}
	}

	public class PDFArray : PDFObject
	{
		private readonly PdfArray m_oArray;

		internal PDFArray(PdfArray array) : base(array)
		{
			m_oArray = array;
		}

		public int Length { get { return m_oArray.Elements.Count; } }

		public PDFObject Get(int index)
		{
			return Wrap(m_oArray.Elements[index]);
		}
	}

	public class PDFDict : PDFObject
	{
		private readonly PdfDictionary m_oDict;

		internal PDFDict(PdfDictionary dict) : base(dict)
		{
			m_oDict = dict;
		}

		public IEnumerable<PDFObject> Keys
		{
			get
			{
				foreach (string key in m_oDict.Elements.Keys)
					yield return new PDFName(key.TrimStart('/'));
			}
		}

		public PDFObject Get(PDFName key)
		{
			PdfItem item = m_oDict.Elements["/" + key.Value];
			return item == null ? null : Wrap(item);
		}
	}

	public class PDFStream : PDFObject
	{
		private readonly PdfDictionary m_oDict;

		internal PDFStream(PdfDictionary dict) : base(dict)
		{
			m_oDict = dict;
		}

		/// <summary>The stream's length as stored, that is after its filters.</summary>
		public int Length { get { return m_oDict.Stream == null ? 0 : m_oDict.Stream.Value.Length; } }

		public PDFDict Dict { get { return new PDFDict(m_oDict); } }
	}
}
