/*
 * Runs one two-page document through the document, page and index exporters and reads back what
 * they write. Page 1 is a bi-tonal TIFF and page 2 a colour JPEG, and the two index values contain
 * quotes, delimiters and XML characters. The static constructor prepares the install path and the
 * application settings and loads the exporters once. Each test gets its own folder and document
 * from the instance constructor. Fresh finds an exporter by Guid and returns a new instance of its
 * type. Controls walks a form's control tree so the dialog tests can act from an Application.Idle
 * handler while Setup shows the dialog.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml.Linq;
using BitMiracle.LibTiff.Classic;
using Galtarix.Eclipse.Base;
using Galtarix.Eclipse.EclipseTools;
using Galtarix.VRS.UI.Common.Tools;
using PdfSharp.Pdf.IO;
using Xunit;
using ZalnoNo;

// The exporters as the program runs them: found in the program folder by 029's loader, picked by
// Guid and, as JobsManager does, used through a fresh instance of the found type.
public class ExportTests : IDisposable
{
	static readonly List<IExporter> Exporters;
	readonly string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
	readonly Doc doc;

	static ExportTests()
	{
		// What the installer leaves: the install path the image storage reads; the settings the program loads at start.
		string store = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
		Directory.CreateDirectory(store);
		Environment.SetEnvironmentVariable("ZALNONO_STORE", Path.Combine(store, "zalnono.store"));
		KCIOConfigParam.SetConfigParamStr(@"KFXREGISTRY\Registry\HKEY_LOCAL_MACHINE\Software\Galtarix\Condor", "Path", store);
		// Every folder the settings manager asks for points into the store folder, with a
		// standalone role.
		AppSettingsManager.CreateInstance("user", store, store, store, store, store, Path.Combine(store, "Roles"), store, store, RoleType.Standalone, "Blue", store);
		Exporters = Utilities.LoadExporterAssemblies(false);
	}

	public ExportTests()
	{
		Directory.CreateDirectory(dir);
		// Page 1 a bi-tonal TIFF, page 2 a colour JPEG.
		string tif = Path.Combine(dir, "p1.tif"), jpg = Path.Combine(dir, "p2.jpg");
		// 120 pixels at 1 bit each is 15 bytes per row. Eighty rows of zero bytes make a blank
		// page, which is white under MINISWHITE.
		using (Tiff tiff = Tiff.Open(tif, "w"))
		{
			tiff.SetField(TiffTag.IMAGEWIDTH, 120);
			tiff.SetField(TiffTag.IMAGELENGTH, 80);
			tiff.SetField(TiffTag.BITSPERSAMPLE, 1);
			tiff.SetField(TiffTag.SAMPLESPERPIXEL, 1);
			tiff.SetField(TiffTag.PHOTOMETRIC, Photometric.MINISWHITE);
			for (int row = 0; row < 80; row++)
				tiff.WriteScanline(new byte[15], row);
		}
		using (var bmp = new Bitmap(120, 80))
			bmp.Save(jpg, ImageFormat.Jpeg);
		// The first value holds a double quote. The second holds a semicolon, a comma and the XML
		// special characters, to exercise quoting and escaping.
		doc = new Doc { Number = 1, Pages = new[] { tif, jpg }, Labels = new[] { "Name", "Note" }, Values = new[] { "a\"b", "x;y,<&>" } };
	}

	public void Dispose() { Directory.Delete(dir, true); }

	static T Fresh<T>(string id) where T : class
	{
		// NotNull fails the test when no loaded exporter has this Guid.
		T found = Utilities.Locate<T>(Exporters, new Guid(id));
		Assert.NotNull(found);
		// A new instance of the found type, so settings changed by one test never reach another.
		return (T)Activator.CreateInstance(found.GetType());
	}

	// PDF and PDF/A; TIFF G4 and LZW (TIFF tag 259: 4 is G4, 5 is LZW).
	[Fact]
	public void DocumentBecomesOnePdfAndOneMultiPageTiff()
	{
		foreach (string id in new[] { "{2B1F36CB-D295-45c4-85CB-11D743DFDBE4}", "{B8ED3080-72C5-4f2b-976D-3629DD70CD48}" })
		{
			// The test never creates the "out" folder, so the converter has to make it.
			string pdf = Path.Combine(dir, "out", id + ".pdf");
			Fresh<IDocumentOutputConverter>(id).Convert(doc, pdf);
			using (var read = PdfReader.Open(pdf, PdfDocumentOpenMode.Import))
				Assert.Equal(2, read.PageCount);
		}
		// Each pair is a converter Guid and the compression value expected in its output.
		foreach (var (id, compression) in new[] { ("{DE32AE85-FF8D-42e5-A8E7-D8EF23684E27}", 4), ("{E6E0BEC6-E7DC-4F72-896B-578B9DE56825}", 5) })
		{
			string tiff = Path.Combine(dir, id + ".tif");
			Fresh<IDocumentOutputConverter>(id).Convert(doc, tiff);
			using (var image = Image.FromFile(tiff))
			{
				Assert.Equal(2, image.GetFrameCount(FrameDimension.Page));
				// Reads the first two bytes of tag 259 as an unsigned 16-bit value.
				Assert.Equal(compression, BitConverter.ToUInt16(image.GetPropertyItem(259).Value, 0));
			}
		}
	}

	// Pages of the same file name from two folders both go into the TIFF.
	[Fact]
	public void PagesOfTheSameNameInTwoFoldersBecomeOneTiff()
	{
		string copy = Path.Combine(dir, "copy");
		Directory.CreateDirectory(copy);
		File.Copy(doc.Pages[0], Path.Combine(copy, "p1.tif"));
		// Two pages with the same file name but different folders.
		doc.Pages = new[] { doc.Pages[0], Path.Combine(copy, "p1.tif") };
		string tiff = Path.Combine(dir, "same.tif");

		Fresh<IDocumentOutputConverter>("{DE32AE85-FF8D-42e5-A8E7-D8EF23684E27}").Convert(doc, tiff);

		using (var image = Image.FromFile(tiff))
			Assert.Equal(2, image.GetFrameCount(FrameDimension.Page));
	}

	// A bi-tonal page cannot be a JPEG: it is written as TIFF under the .tif name.
	[Fact]
	public void JpegAndBmpConvertersWriteAFilePerPageAndBitonalPagesAsTiff()
	{
		var jpeg = Fresh<IPageOutputConverter>("{CD232002-0FA5-4d13-BC79-10722434B54A}");
		for (int i = 1; i <= 2; i++)
			jpeg.Convert(doc.GetPage(i), Path.Combine(dir, "page" + i + "." + jpeg.DefaultExtension));

		Assert.False(File.Exists(Path.Combine(dir, "page1.jpg")));
		using (var image = Image.FromFile(Path.Combine(dir, "page1.TIFF")))
			Assert.Equal(ImageFormat.Tiff.Guid, image.RawFormat.Guid);
		using (var image = Image.FromFile(Path.Combine(dir, "page2.jpg")))
			Assert.Equal(ImageFormat.Jpeg.Guid, image.RawFormat.Guid);
		// The BMP converter is used only on the colour page.
		Fresh<IPageOutputConverter>("{9C284E8E-F292-4f2b-A822-A0593A3E7C08}").Convert(doc.GetPage(2), Path.Combine(dir, "page2.bmp"));
		using (var image = Image.FromFile(Path.Combine(dir, "page2.bmp")))
			Assert.Equal(ImageFormat.Bmp.Guid, image.RawFormat.Guid);
	}

	// Fields with the delimiter or quotes are quoted, quotes doubled; in per-page mode only the
	// first page's line carries the index values.
	[Fact]
	public void TxtAndCsvIndexesQuoteValuesAsNeeded()
	{
		// Output names for document 1, and for pages 1 and 2 of document 1.
		var data = new Dictionary<string, string> { { "DocumentOutputFileName[1]", "doc.pdf" }, { "PageOutputFileName[1][1]", "1.jpg" }, { "PageOutputFileName[1][2]", "2.jpg" } };
		string txt = Path.Combine(dir, "batch.txt"), csv = Path.Combine(dir, "doc.csv");
		var batchIndex = Fresh<IBatchIndexGenerator>("{7AA83868-58ED-4b35-B758-3ADE3107917E}");
		// MultiPage gives one line per document.
		batchIndex.WorkingMode = ReleaseMode.MultiPage;
		object handle = batchIndex.StartIndex(new Batch(doc), data, txt);
		batchIndex.AppendIndex(doc, txt);
		batchIndex.EndIndex(handle, ReleaseResult.Succeeded, txt);
		var docIndex = Fresh<IDocumentIndexGenerator>("{56A301B6-C5BF-4b3d-9FA8-4303027A7633}");
		// SinglePage gives one line per page.
		docIndex.WorkingMode = ReleaseMode.SinglePage;
		docIndex.CreateIndex(doc, data, csv);

		// The text index is UTF-16 and separated by semicolons, with every field quoted and inner
		// quotes doubled.
		Assert.Equal(new[] { "\"DocumentFileName\";\"PageCount\";\"Name\";\"Note\"", "\"doc.pdf\";\"2\";\"a\"\"b\";\"x;y,<&>\"" }, File.ReadAllLines(txt, Encoding.Unicode));
		// The CSV quotes only fields that need it. The second page's line has empty index values.
		Assert.Equal(new[] { "PageFileName,DocumentNumber,PageNumber,Name,Note", "1.jpg,1,1,\"a\"\"b\",\"x;y,<&>\"", "2.jpg,1,2,," }, File.ReadAllLines(csv, Encoding.Unicode));
		doc.Values[0] = "bell\a";
		// A control character makes CreateIndex throw. Assert.Throws needs the exact Exception
		// type, not a subclass.
		Assert.Throws<Exception>(() => docIndex.CreateIndex(doc, data, Path.Combine(dir, "bad.csv")));
	}

	// The batch's XML index is written only when the batch succeeded.
	[Fact]
	public void XmlIndexAndBatchHeaderDescribeTheBatch()
	{
		var data = new Dictionary<string, string> { { "BatchName", "B1" }, { "DocumentOutputFileName[1]", "doc.pdf" } };
		string xml = Path.Combine(dir, "batch.xml"), failed = Path.Combine(dir, "failed.xml"), header = Path.Combine(dir, "header.dat");
		var index = Fresh<IBatchIndexGenerator>("{E1C516E4-FBD6-4b55-89D9-1C3CC06C2030}");
		index.WorkingMode = ReleaseMode.MultiPage;
		// The same generator instance writes two batches: one that succeeded and one that failed.
		foreach (var (file, result) in new[] { (xml, ReleaseResult.Succeeded), (failed, ReleaseResult.Failed) })
		{
			object handle = index.StartIndex(new Batch(doc), data, file);
			index.AppendIndex(doc, file);
			index.EndIndex(handle, result, file);
		}
		Utilities.LocateDefaultBatchHeaderGenerator(Exporters).CreateHeader(new Batch(doc), data, header);

		XElement batch = XElement.Load(xml);
		Assert.Equal("B1", (string)batch.Element("Name"));
		XElement document = batch.Element("Documents").Element("Document");
		Assert.Equal("doc.pdf", (string)document.Element("FileName"));
		// The index values read back equal the originals, so the XML characters were escaped and
		// unescaped.
		Assert.Equal(doc.Values, document.Element("IndexValues").Elements("IndexValue").Select(v => (string)v.Element("Value")));
		Assert.False(File.Exists(failed));
		XElement head = XElement.Load(header);
		Assert.Equal("B1", (string)head.Element("Name"));
		Assert.Equal(doc.Labels, head.Element("IndexFields").Elements("IndexField").Select(f => (string)f.Element("Label")));
	}

	// The settings dialog opens on the stored settings; what is changed there is stored, and a
	// new converter loads it back.
	[Fact]
	public void PdfSettingsChangedInTheDialogAreSavedAndLoadedBack()
	{
		var pdf = Fresh<IExporterEx>("{2B1F36CB-D295-45c4-85CB-11D743DFDBE4}");
		// Records that the checkbox was found unticked, meaning the dialog opened on the default
		// settings.
		bool shown = false;
		Application.Idle += ClickOk;
		void ClickOk(object sender, EventArgs e)
		{
			Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible);
			if (form == null)
				return;
			Application.Idle -= ClickOk;
			// Any other window (an error box) is closed too, so the test fails instead of waiting.
			var check = Controls(form).OfType<DevExpress.XtraEditors.CheckEdit>().FirstOrDefault(c => c.Text == "Use Super Compression");
			shown = check != null && !check.Checked;
			if (check != null)
				check.Checked = true;
			// Setting DialogResult on a modal form closes it and ends Setup.
			form.DialogResult = DialogResult.OK;
		}
		pdf.Setup(new Dictionary<string, string>(), new List<IDocument> { doc });
		var saved = new MemoryStream();
		pdf.SerializeSettings(saved);
		var loaded = (IExporter)Activator.CreateInstance(pdf.GetType());
		loaded.DeserializeSettings(new MemoryStream(saved.ToArray()));
		var again = new MemoryStream();
		loaded.SerializeSettings(again);

		Assert.True(shown);
		Assert.Contains("<SupportSuperCompression>true</SupportSuperCompression>", Encoding.UTF8.GetString(saved.ToArray()));
		// Loading and saving again gives identical bytes, so nothing is lost in the round trip.
		Assert.Equal(saved.ToArray(), again.ToArray());
	}

	// The PDF/A converter's dialog offers the compliance levels: the level chosen there is kept
	// with the converter's settings, and a converter that loads them writes PDF/A files.
	[Fact]
	public void PdfAComplianceChosenInTheDialogMakesPdfAFiles()
	{
		var pdfa = Fresh<IExporterEx>("{B8ED3080-72C5-4f2b-976D-3629DD70CD48}");
		Application.Idle += Choose;
		void Choose(object sender, EventArgs e)
		{
			Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible);
			if (form == null)
				return;
			Application.Idle -= Choose;
			// The first visible combo box is taken as the compliance list. IndexOf returns -1 if
			// the entry is absent.
			var compliance = Controls(form).OfType<DevExpress.XtraEditors.ComboBoxEdit>().FirstOrDefault(c => c.Visible);
			if (compliance != null)
				compliance.SelectedIndex = compliance.Properties.Items.IndexOf("PDF/A-1b");
			form.DialogResult = DialogResult.OK;
		}
		pdfa.Setup(new Dictionary<string, string>(), new List<IDocument> { doc });
		var saved = new MemoryStream();
		pdfa.SerializeSettings(saved);
		var loaded = (IDocumentOutputConverter)Activator.CreateInstance(pdfa.GetType());
		((IExporter)loaded).DeserializeSettings(new MemoryStream(saved.ToArray()));
		string pdf = Path.Combine(dir, "a.pdf");
		loaded.Convert(doc, pdf);

		// Reading as ASCII is enough to find the marker text.
		Assert.Contains("pdfaid:part", File.ReadAllText(pdf, Encoding.ASCII));
	}

	/// <summary>
	/// Depth-first: each control is yielded before its children, recursing to any depth.
	/// </summary>
	static IEnumerable<Control> Controls(Control parent)
	{
		foreach (Control c in parent.Controls)
		{
			yield return c;
			foreach (Control inner in Controls(c))
				yield return inner;
		}
	}

	class Page : IPage
	{
		public int Number { get; set; }
		public int SheetNumber => Number;
		public string OutputFileName { get; set; }
		public DateTime CreationDateTime => DateTime.Now;
	}

	class Doc : IDocument
	{
		public string[] Pages, Labels, Values;
		public int Number { get; set; }
		public DateTime CreationDateTime => DateTime.Now;
		public int PageCount => Pages.Length;
		public int IndexDataCount => Labels.Length;
		public IPage GetPage(int n) => new Page { Number = n, OutputFileName = Pages[n - 1] };
		public Guid GetIndexDataId(int i) => Guid.Empty;
		public string GetIndexDataLabel(int i) => Labels[i];
		public string GetIndexDataValue(int i) => Values[i];
		/// <summary>
		/// An unknown label gives index -1, so the array access throws.
		/// </summary>
		public string GetIndexDataValue(string label) => Values[Array.IndexOf(Labels, label)];
	}

	class Batch : IBatch
	{
		readonly Doc doc;
		public Batch(Doc d) { doc = d; }
		public string Name => "B1";
		public DateTime CreationDateTime => DateTime.Now;
		public int DocumentCount => 1;
		public int FirstDocumentNumber => 1;
		public int LastDocumentNumber => 1;
		/// <summary>
		/// Ignores n and always returns the one document.
		/// </summary>
		public IDocument GetDocument(int n) => doc;
		public int IndexFieldCount => doc.Labels.Length;
		public IIndexField GetIndexField(int i) => new Field { Label = doc.Labels[i] };
	}

	class Field : IIndexField
	{
		public Guid Id => Guid.Empty;
		public string Label { get; set; }
		public string Default => "";
		public bool Sticky => false;
		public string Format => "";
		public int MinimumLength => 0;
		public bool ReadOnly => false;
		/// <summary>
		/// Not required, unlike the fields in the SharePoint tests.
		/// </summary>
		public bool Required => false;
	}
}
