/*
 * Runs each release script through a full export of a two-document batch built on disk, and checks
 * the files it leaves in a temporary release folder. The static constructor prepares the store and
 * settings once for the class. Each instance gets its own folder holding one bi-tonal TIFF page
 * and one JPEG page, and Dispose deletes that folder. Script configures an instance by editing the
 * XML that the script itself serializes. Export returns the first error or null, and RunSetup
 * drives the setup dialogs by clicking their buttons.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using System.Xml.Linq;
using BitMiracle.LibTiff.Classic;
using DevExpress.XtraEditors;
using Galtarix.Eclipse.Base;
using Galtarix.Eclipse.EclipseTools;
using Galtarix.Eclipse.Toolkit.Storage;
using Galtarix.VRS.UI.Common.Tools;
using PdfSharp.Pdf.IO;
using Xunit;
using ZalnoNo;

// The release scripts as the program runs them: found in the program folder by 029's loader, a
// fresh instance of the found type with the settings the job stores, driven through StartRelease
// to EndRelease in the order of 032's BatchExportFlow.
public class ReleaseScriptTests : IDisposable
{
	/// <summary>
	/// Script matches these ids against each loaded script's Id through new Guid. Pdf is written
	/// into Images_FileTypeId to choose PDF output.
	/// </summary>
	const string MultiPages = "{9AC3FD0C-5753-42fc-907A-587948AC9585}", SinglePage = "{25A3B41E-43EF-4e92-8120-52282EAA063B}",
		HotFolder = "{EA82D56B-26E9-40fa-BEEA-2E5DE54BD52D}", Pdf = "{2B1F36CB-D295-45c4-85CB-11D743DFDBE4}";
	/// <summary>
	/// Loaded once for the class and passed to every CustomizeSettings, StartRelease and Setup
	/// call.
	/// </summary>
	static readonly List<IExporter> Exporters;
	static readonly List<IReleaseScript> Scripts;
	/// <summary>
	/// A new random folder for each test instance, so tests never share output.
	/// </summary>
	readonly string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
	readonly string output;
	readonly Batch batch;

	static ReleaseScriptTests()
	{
		// What the installer leaves: the install path the image storage reads; the settings the program loads at start.
		string store = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
		Directory.CreateDirectory(store);
		// Set before the configuration calls below, so they and the later loads use this run's
		// store.
		Environment.SetEnvironmentVariable("ZALNONO_STORE", Path.Combine(store, "zalnono.store"));
		KCIOConfigParam.SetConfigParamStr(@"KFXREGISTRY\Registry\HKEY_LOCAL_MACHINE\Software\Galtarix\Condor", "Path", store);
		AppSettingsManager.CreateInstance("user", store, store, store, store, store, Path.Combine(store, "Roles"), store, store, RoleType.Standalone, "Blue", store);
		Exporters = Utilities.LoadExporterAssemblies(false);
		Scripts = Utilities.LoadReleaseScriptsAssemblies(false);
	}

	public ReleaseScriptTests()
	{
		// The output folder is not created here; the scripts create it, and the refusal test runs
		// before it exists.
		output = Path.Combine(dir, "out");
		Directory.CreateDirectory(dir);
		// A bi-tonal TIFF page and a colour JPEG page.
		string tif = Path.Combine(dir, "p1.tif"), jpg = Path.Combine(dir, "p2.jpg");
		// 120 pixels at 1 bit per sample need 15 bytes per row, and zero bytes under MINISWHITE
		// make a white page of 80 rows.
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
		// Document 1 has the TIFF then the JPEG and index value A; document 2 reuses the TIFF with
		// value B. Tests expect page counts of 2 and 1 from this.
		batch = new Batch { Docs = new[] { new Doc { Number = 1, Value = "A", Pages = new[] { tif, jpg } }, new Doc { Number = 2, Value = "B", Pages = new[] { tif } } } };
	}

	public void Dispose() { Directory.Delete(dir, true); }

	// A fresh instance of the loaded script, with settings stored as its setup stores them.
	static IReleaseScript Script(string id, params (string name, string value)[] settings)
	{
		// Single throws unless exactly one loaded script has the id. A new instance is made from
		// its type, so the loaded instances are never changed.
		IReleaseScript script = (IReleaseScript)Activator.CreateInstance(Scripts.Single(s => s.Id == new Guid(id)).GetType());
		var stored = new MemoryStream();
		// The script's defaults are serialized first and only the named elements are replaced, so
		// every other setting keeps its default. SetElementValue adds an element that is missing.
		script.SerializeSettings(stored);
		XElement xml = XElement.Load(new MemoryStream(stored.ToArray()));
		foreach (var (name, value) in settings)
			xml.SetElementValue(name, value);
		script.DeserializeSettings(new MemoryStream(Encoding.UTF8.GetBytes(xml.ToString())));
		return script;
	}

	// BatchExportFlow's calls: the first error fails the export, and every End call hears the result.
	static Exception Export(IReleaseScript script, Batch batch)
	{
		// result is Succeeded until the first exception sets Failed, and that value is what
		// EndDocument, EndBatch and EndRelease receive.
		ReleaseResult result = ReleaseResult.Succeeded;
		Exception error = null;
		object release = null, state = null;
		// Paired with Terminate in the outer finally, so image storage is closed even when
		// StartRelease throws.
		ImageStorage.Initialize();
		try
		{
			// IReleaseScript2 scripts get CustomizeSettings and the four-argument StartRelease;
			// all others get the three-argument one.
			if (script is IReleaseScript2 script2)
			{
				script2.CustomizeSettings(Exporters, null, null);
				release = script2.StartRelease(Exporters, batch.Fields, new Dictionary<string, string>(), null);
			}
			else
				release = script.StartRelease(Exporters, batch.Fields, new Dictionary<string, string>());
			try
			{
				state = script.StartBatch(batch);
				foreach (Doc doc in batch.Docs)
				{
					// A multi-page script takes the whole document in one Release call and gets no
					// StartDocument or EndDocument.
					if (script.WorkingMode == ReleaseMode.MultiPage)
					{
						script.Release(doc);
						continue;
					}
					// If StartDocument throws, handle stays null, and EndDocument is still called
					// with it and the Failed result.
					object handle = null;
					try
					{
						handle = script.StartDocument(doc);
						for (int p = 1; p <= doc.PageCount; p++)
							script.Release(doc.GetPage(p));
					}
					catch (Exception ex) { result = ReleaseResult.Failed; error = ex; }
					finally { script.EndDocument(doc, handle, result); }
					// Stops after the first failing document, so later documents are not released;
					// EndBatch still runs.
					if (error != null)
						break;
				}
			}
			catch (Exception ex) { result = ReleaseResult.Failed; error = ex; }
			finally { script.EndBatch(batch, state, result); }
		}
		catch (Exception ex) { result = ReleaseResult.Failed; error = error ?? ex; }
		finally
		{
			// Runs even when StartRelease failed and release is still null. The outer catch keeps
			// an earlier error over one thrown later by EndBatch.
			script.EndRelease(release, result);
			ImageStorage.Terminate();
		}
		return error;
	}

	/// <summary>
	/// With no names this is the release folder itself; Out("B1", "B1.TXT") gives output/B1/B1.TXT.
	/// </summary>
	string Out(params string[] names) => Path.Combine(new[] { output }.Concat(names).ToArray());

	[Fact]
	public void MultiPagesScriptWritesOnePdfPerDocumentWithItsIndex()
	{
		Assert.Null(Export(Script(MultiPages, ("Images_ReleasePath", output), ("Images_FileTypeId", Pdf)), batch));

		// Each name is the batch name, an underscore and the document number in eight digits, with
		// an upper-case extension.
		string[] pdfs = { Out("B1_00000001.PDF"), Out("B1_00000002.PDF") };
		// Document A had two pages and B one; opening in Import mode is enough to count pages.
		Assert.Equal(new[] { 2, 1 }, pdfs.Select(f => { using (var pdf = PdfReader.Open(f, PdfDocumentOpenMode.Import)) return pdf.PageCount; }));
		Assert.Equal("B1", (string)XElement.Load(Out("B1.DAT")).Element("Name"));
		// Read as UTF-16. The first line is skipped, and each other line holds the quoted file
		// path, page count and index value, separated by semicolons.
		string[] index = File.ReadAllLines(Out("B1", "B1.TXT"), Encoding.Unicode);
		Assert.Equal(new[] { $"\"{pdfs[0]}\";\"2\";\"A\"", $"\"{pdfs[1]}\";\"1\";\"B\"" }, index.Skip(1));
	}

	[Fact]
	public void SinglePageScriptWritesOneTiffPerPageNamedByThePagePattern()
	{
		// The tags build batch_document-page, for example B1_1-2 for document 1, page 2.
		string pattern = DefaultName.BatchName.Tag + "_" + DefaultName.DocumentNumber.Tag + "-" + DefaultName.PageNumber.Tag;
		Assert.Null(Export(Script(SinglePage, ("Images_ReleasePath", output), ("DocumentFolderName", pattern)), batch));

		string[] pages = { Out("B1_1-1.TIFF"), Out("B1_1-2.TIFF"), Out("B1_2-1.TIFF") };
		// Sorted, the names run 1-1, 1-2, 2-1 as in the array. The JPEG page is written as TIFF
		// too.
		Assert.Equal(pages, Directory.GetFiles(output, "*.TIFF").OrderBy(f => f));
		foreach (string page in pages)
			using (var image = Image.FromFile(page))
				Assert.Equal(1, image.GetFrameCount(FrameDimension.Page));
		Assert.Contains($"\"{pages[1]}\"", File.ReadAllText(Out("B1", "B1.TXT"), Encoding.Unicode));
	}

	[Fact]
	public void HotFolderScriptWritesTheDocumentsAndTheImportFile()
	{
		// The import file goes into XMLAutoImportFolder, and PrefixBatchName becomes the imported
		// batch's Name.
		Assert.Null(Export(Script(HotFolder, ("XMLAutoImportFolder", output), ("PrefixBatchName", "P")), batch));

		// Single fails unless exactly one KE-B1- import file was written.
		XElement session = XElement.Load(Directory.GetFiles(output, "KE-B1-*.XML").Single());
		XElement imported = session.Element("Batches").Element("Batch");
		Assert.Equal("P", (string)imported.Attribute("Name"));
		var documents = imported.Element("Documents").Elements("Document").ToList();
		Assert.Equal(new[] { "A", "B" }, documents.Select(d => (string)d.Element("IndexFields").Element("IndexField").Attribute("Value")));
		var files = documents.Select(d => (string)d.Element("Pages").Element("Page").Attribute("ImportFileName")).ToList();
		// Every image file in the B1 subfolder is named by exactly one Page entry, and no Page
		// names any other file.
		Assert.Equal(Directory.GetFiles(Out("B1")).OrderBy(f => f), files.OrderBy(f => f));
		// Document A's two pages are joined into one image with two frames.
		using (var image = Image.FromFile(files[0]))
			Assert.Equal(2, image.GetFrameCount(FrameDimension.Page));
	}

	// Index values make subfolders; a pattern leading out of the release folder is refused.
	[Fact]
	public void DocumentNamePatternPlacesFilesInsideTheReleaseFolderOnly()
	{
		// Index value 1, a slash, then the document number: this gives A/1 for the first document
		// and B/2 for the second.
		string pattern = DefaultName.IndexValue.TagOf(1) + DefaultName.Slash.Tag + DefaultName.DocumentNumber.Tag;
		Assert.Null(Export(Script(MultiPages, ("Images_ReleasePath", output), ("DocumentFileName", pattern)), batch));
		Assert.True(File.Exists(Out("A", "1.TIFF")) && File.Exists(Out("B", "2.TIFF")));

		pattern = ".." + DefaultName.Slash.Tag + DefaultName.DocumentNumber.Tag;
		// With the release folder output/C, ../1 would land at output/1.TIFF, which is the file
		// the next assertion checks is absent.
		Assert.Equal("Invalid document file name", Export(Script(MultiPages, ("Images_ReleasePath", Out("C")), ("DocumentFileName", pattern)), batch).Message);
		Assert.False(File.Exists(Out("1.TIFF")));
	}

	// No release folder, or a batch header that is already there: the batch is refused before any
	// document is written. The hot folder refuses a second import batch of the same name.
	[Fact]
	public void ExportIsRefusedWithoutFolderOrOverAnExistingFile()
	{
		foreach (string id in new[] { MultiPages, SinglePage })
		{
			// The default settings carry no release folder, so the batch fails at this check.
			Assert.Equal("Images release folder must be specified.", Export(Script(id), batch).Message);
			Directory.CreateDirectory(output);
			// An existing B1.DAT header file makes the batch refused.
			File.WriteAllText(Out("B1.DAT"), "");
			Assert.Equal($"File already exists \"{Out("B1.DAT")}\"", Export(Script(id, ("Images_ReleasePath", output)), batch).Message);
			// Only B1.DAT is there, so no document or subfolder was written.
			Assert.Single(Directory.GetFileSystemEntries(output));
			// Removed so the next script id starts from the same state; the output folder itself
			// stays.
			File.Delete(Out("B1.DAT"));
		}

		IReleaseScript hotFolder = Script(HotFolder, ("XMLAutoImportFolder", output), ("PrefixBatchName", "P"));
		// The same configured instance exports twice; the second run finds the import batch P that
		// the first one made.
		Assert.Null(Export(hotFolder, batch));
		Exception refused = Export(hotFolder, batch);
		Assert.StartsWith("This batch already exists within Space Manager.  The batch P ", refused.Message);
	}

	// The setup dialog refuses what is not valid with its message and stays open; what it then
	// accepts is what the next export uses.
	[Fact]
	public void SetupDialogsRefuseInvalidSettingsAndStoreTheOthers()
	{
		IReleaseScript multiPages = Script(MultiPages);
		// The first step sets the folder and an unknown tag and is refused. The second corrects
		// only the file name, so the folder from the first step was kept.
		List<string> messages = RunSetup(() => multiPages.Setup(Exporters, batch.Fields, new Dictionary<string, string>()),
			form => Click(form, "btnOK", ("txtReleasePath", output), ("txtDocumentFileName", "{No such tag}")),
			form => Click(form, "btnOK", ("txtDocumentFileName", DefaultName.DocumentNumber.Tag)));
		Assert.Contains("Invalid document file name", messages);
		Assert.Null(Export(multiPages, batch));
		// Files named only by document number in the folder root show the dialog's pattern was
		// used.
		Assert.True(File.Exists(Out("1.TIFF")) && File.Exists(Out("2.TIFF")));

		IReleaseScript hotFolder = Script(HotFolder);
		messages = RunSetup(() => hotFolder.Setup(Exporters, batch.Fields, new Dictionary<string, string>()),
			form => Click(form, "btnOK", ("txtXMLOutputFolder", "")),
			form => Click(form, "btnOK", ("txtXMLOutputFolder", Out("hot")), ("txtBatchClassName", "Invoices")));
		// Equal rather than Contains: only the empty-folder message appeared, so the second step
		// was accepted without one.
		Assert.Equal(new[] { "XML output folder is empty." }, messages);
		Assert.Null(Export(hotFolder, batch));
		Assert.Equal("Invoices", (string)XElement.Load(Directory.GetFiles(Out("hot"), "KE-*.XML").Single()).Element("Batches").Element("Batch").Attribute("BatchClassName"));
	}

	// Answers the dialogs as a user: a message box is read and closed, a setup form gets the next
	// step; one left over is cancelled, so a fault fails the test instead of waiting.
	static List<string> RunSetup(Action setup, params Action<Form>[] steps)
	{
		var messages = new List<string>();
		int step = 0;
		bool busy = false;
		void Answer(object sender, EventArgs e)
		{
			// Idle fires when the modal loop is waiting, and the last visible open form is the one
			// on top.
			Form form = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible);
			if (form != null && form.GetType().Name == "MessageBoxForm")
			{
				// XtraMessageBox shows Mono's message box, which keeps its text in this field.
				messages.Add((string)form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form));
				// Setting DialogResult closes the modal box and returns control to the click that
				// opened it.
				form.DialogResult = DialogResult.OK;
			}
			else if (form != null && !busy)
			{
				// A step's click may open a message box: until it returns, only that is answered.
				busy = true;
				// Any form left after the last step is cancelled, so Setup returns instead of
				// waiting.
				if (step < steps.Length)
					steps[step++](form);
				else
					form.DialogResult = DialogResult.Cancel;
				busy = false;
			}
		}
		Application.Idle += Answer;
		try { setup(); }
		finally { Application.Idle -= Answer; }
		// Fails when the dialog closed before every step was used.
		Assert.Equal(steps.Length, step);
		return messages;
	}

	static void Click(Form form, string button, params (string name, string text)[] edits)
	{
		// Texts are set by control name anywhere in the form's tree, then the button is clicked.
		// Single throws when a name is missing or repeated.
		foreach (var (name, text) in edits)
			Controls(form).Single(c => c.Name == name).Text = text;
		((SimpleButton)Controls(form).Single(c => c.Name == button)).PerformClick();
	}

	/// <summary>
	/// Depth first, each parent before its children, so controls inside nested containers are
	/// found.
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
		public string[] Pages;
		public string Value;
		public int Number { get; set; }
		public DateTime CreationDateTime => DateTime.Now;
		public int PageCount => Pages.Length;
		public int IndexDataCount => 1;
		/// <summary>
		/// Page numbers are 1-based, matching Export's loop.
		/// </summary>
		public IPage GetPage(int n) => new Page { Number = n, OutputFileName = Pages[n - 1] };
		public Guid GetIndexDataId(int i) => Guid.Empty;
		public string GetIndexDataLabel(int i) => "Name";
		public string GetIndexDataValue(int i) => Value;
		public string GetIndexDataValue(string label) => label == "Name" ? Value : null;
	}

	class Batch : IBatch
	{
		public Doc[] Docs;
		/// <summary>
		/// One index field whose label, Name, matches the label each Doc reports.
		/// </summary>
		public IIndexField[] Fields => new IIndexField[] { new Field() };
		public string Name => "B1";
		public DateTime CreationDateTime => DateTime.Now;
		public int DocumentCount => Docs.Length;
		public int FirstDocumentNumber => 1;
		public int LastDocumentNumber => Docs.Length;
		public IDocument GetDocument(int n) => Docs[n - 1];
		public int IndexFieldCount => 1;
		public IIndexField GetIndexField(int i) => new Field();
	}

	class Field : IIndexField
	{
		public Guid Id => Guid.Empty;
		public string Label => "Name";
		public string Default => "";
		public bool Sticky => false;
		public string Format => "";
		public int MinimumLength => 0;
		public bool ReadOnly => false;
		public bool Required => false;
	}
}
