// Stand-in for the Datalogics PDF Library (Datalogics.PDFL): a page, its content read by PDFsharp as elements, and a
// bitmap of the page's images (no renderer: text and paths are not drawn; images filtered by DCT, or Flate with gray
// or RGB samples of 1 or 8 bits, are placed; any other image makes GetBitmap throw).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using PdfSharp.Pdf;
using PdfSharp.Pdf.Content;

namespace Datalogics.PDFL
{
	public class Page : IDisposable
	{
		private Content m_oContent;
		private readonly HashSet<string> m_oDrawnImages = new HashSet<string>();

		internal Page(Document document, PdfPage page, int index)
		{
			Document = document;
			Pdf = page;
			Index = index;
		}

		internal Document Document { get; private set; }
		internal PdfPage Pdf { get; private set; }
		internal int Index { get; private set; }

		public Rect CropBox
		{
			get
			{
				PdfRectangle r = Pdf.EffectiveCropBoxReadOnly;
				return new Rect(r.X1, r.Y1, r.X2, r.Y2);
			}
		}

		/// <summary>Read once; changes to it reach the page through UpdateContent.</summary>
		public Content Content
		{
			get
			{
				if (m_oContent == null)
					m_oContent = new Content(this, ContentReader.ReadContent(Pdf));
				return m_oContent;
			}
		}

		/// <summary>Writes the elements back as the page's content; images that no element draws any
		/// more leave the page's resources.</summary>
		public void UpdateContent()
		{
			m_oDrawnImages.Clear();
			Pdf.Contents.ReplaceContent(ContentReader.ReadContent(Content.ToBytes(this)));
			PdfDictionary oXObjects = Pdf.Resources.Elements.GetDictionary("/XObject");
			if (oXObjects != null)
				foreach (string strKey in new List<string>(oXObjects.Elements.Keys))
					if (!m_oDrawnImages.Contains(strKey) && oXObjects.Elements.GetDictionary(strKey).Elements.GetName("/Subtype") == "/Image")
						oXObjects.Elements.Remove(strKey);
		}

		public Bitmap GetBitmap(Rect rect, PageImageParams parameters)
		{
			double dScaleX = parameters.HorizontalResolution / 72.0, dScaleY = parameters.VerticalResolution / 72.0;
			Bitmap oBitmap = new Bitmap((int)Math.Round(rect.Width * dScaleX), (int)Math.Round(rect.Height * dScaleY), PixelFormat.Format24bppRgb);
			oBitmap.SetResolution((float)parameters.HorizontalResolution, (float)parameters.VerticalResolution);
			using (Graphics g = Graphics.FromImage(oBitmap))
			{
				g.Clear(System.Drawing.Color.White);
				g.InterpolationMode = InterpolationMode.HighQualityBicubic;
				foreach (Element oElement in Content.Elements)
				{
					Image oImage = oElement as Image;
					if (oImage == null)
						continue;
					double[] m = oImage.Ctm;
					Func<double, double, PointF> ToDevice = (x, y) => new PointF(
						(float)((m[0] * x + m[2] * y + m[4] - rect.Left) * dScaleX), (float)((rect.Top - (m[1] * x + m[3] * y + m[5])) * dScaleY));
					using (Bitmap oSource = oImage.Decode())
						g.DrawImage(oSource, new PointF[] { ToDevice(0, 1), ToDevice(1, 1), ToDevice(0, 0) });
				}
			}
			if (parameters.ImageColorSpace != null && parameters.ImageColorSpace.Name == ColorSpace.DeviceGray.Name)
				ToGray(oBitmap);
			return oBitmap;
		}

		public void Dispose()
		{
		}

		/// <summary>The name under which this page's resources hold the image, imported first when it
		/// comes from another document.</summary>
		internal string XObjectName(Image image)
		{
			PdfDictionary oXObjects = Pdf.Resources.Elements.GetDictionary("/XObject");
			if (oXObjects == null)
			{
				oXObjects = new PdfDictionary(Pdf.Owner);
				Pdf.Resources.Elements["/XObject"] = oXObjects;
			}
			PdfItem oRef = image.Ref;
			if (image.Page.Pdf.Owner != Pdf.Owner)
			{
				PdfPage oCopy = Pdf.Owner.AddPage(image.Page.Document.ForImport().Pages[image.Page.Index]);
				oRef = oCopy.Resources.Elements.GetDictionary("/XObject").Elements[image.Name];
				Pdf.Owner.Pages.Remove(oCopy);
			}
			string strName = null;
			foreach (string strKey in oXObjects.Elements.Keys)
				if (ReferenceEquals(oXObjects.Elements[strKey], oRef))
					strName = strKey;
			if (strName == null)
			{
				strName = image.Name;
				for (int i = 0; oXObjects.Elements.ContainsKey(strName); i++)
					strName = "/DLIm" + i;
				oXObjects.Elements[strName] = oRef;
			}
			m_oDrawnImages.Add(strName);
			return strName;
		}

		private static void ToGray(Bitmap bitmap)
		{
			Rectangle r = new Rectangle(0, 0, bitmap.Width, bitmap.Height);
			BitmapData oData = bitmap.LockBits(r, ImageLockMode.ReadWrite, PixelFormat.Format24bppRgb);
			byte[] abRow = new byte[bitmap.Width * 3];
			for (int y = 0; y < bitmap.Height; y++)
			{
				IntPtr pRow = oData.Scan0 + y * oData.Stride;
				Marshal.Copy(pRow, abRow, 0, abRow.Length);
				for (int x = 0; x < abRow.Length; x += 3)
					abRow[x] = abRow[x + 1] = abRow[x + 2] = (byte)((114 * abRow[x] + 587 * abRow[x + 1] + 299 * abRow[x + 2]) / 1000);
				Marshal.Copy(abRow, 0, pRow, abRow.Length);
			}
			bitmap.UnlockBits(oData);
		}
	}
}
