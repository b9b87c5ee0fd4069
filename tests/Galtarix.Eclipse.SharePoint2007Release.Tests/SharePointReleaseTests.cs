/*
 * Runs the SharePoint release script end to end and checks what the site stores. Each test builds
 * a site description file in its own temp folder, starts a server over that folder, writes
 * settings for the script, runs an export and reads the site file back to see which items were
 * stored. The static constructor prepares the install path and loads the scripts and exporters
 * once for all tests. The instance constructor and Dispose give each test its own site and server.
 * Export calls the script in a fixed order: deserialize, customize, start release, start batch,
 * release each document, end batch, end release. Doc, Batch, Page and Field supply in-memory index
 * data with one page per document.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Windows.Forms;
using System.Xml.Linq;
using Galtarix.Eclipse.Base;
using Galtarix.Eclipse.Release.SharePoint;
using Galtarix.Eclipse.SharePoint2007Release;
using Galtarix.Eclipse.Toolkit.Storage;
using Galtarix.VRS.UI.Common.Tools;
using Xunit;
using ZalnoNo;

// The SharePoint release script as an export runs it: found in the program folder by 029's loader,
// a fresh instance given the job's stored settings and driven as 032's BatchExportFlow drives a
// script working per document, against the stand-in SharePoint server on loopback.
public class SharePointReleaseTests : IDisposable
{
	/// <summary>
	/// Loaded once by the static constructor. Export and the setup test never use these objects
	/// directly: they create new instances of the types found here.
	/// </summary>
	static readonly List<IReleaseScript> Scripts;
	static readonly List<IExporter> Exporters;
	/// <summary>
	/// The extension of the default output converter, with a leading dot, so expected file names
	/// follow whatever format that converter writes.
	/// </summary>
	static string Tif => "." + Utilities.Locate<IDocumentOutputConverter>(Exporters, Utilities.DefaultOutputConverterId).DefaultExtension;
	/// <summary>
	/// A random folder under the temp path for each test instance, so tests share no files. Dispose
	/// deletes it with all its contents.
	/// </summary>
	readonly string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
	readonly string site;
	/// <summary>
	/// Started in the constructor over the site folder and stopped in Dispose.
	/// </summary>
	readonly SharePointServer.SharePointServer server;

	static SharePointReleaseTests()
	{
		// What the installer leaves: the install path the image storage reads.
		string store = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
		// Both the environment variable and the configuration path point into this folder, and
		// both are set before any script or exporter is loaded.
		Directory.CreateDirectory(store);
		Environment.SetEnvironmentVariable("ZALNONO_STORE", Path.Combine(store, "zalnono.store"));
		KCIOConfigParam.SetConfigParamStr(@"KFXREGISTRY\Registry\HKEY_LOCAL_MACHINE\Software\Galtarix\Condor", "Path", store);
		Scripts = Utilities.LoadReleaseScriptsAssemblies(false);
		Exporters = Utilities.LoadExporterAssemblies(false);
	}

	public SharePointReleaseTests()
	{
		site = Path.Combine(dir, "site");
		Directory.CreateDirectory(site);
		// A blank 60×40 JPEG is the only page of every document. The uploaded files are later
		// checked to be TIFF, so the check covers the conversion as well as the upload.
		using (var bmp = new Bitmap(60, 40))
			bmp.Save(Path.Combine(dir, "page.jpg"), ImageFormat.Jpeg);
		// The library "Documents" lies in the folder "Shared Documents".
		new XElement("Web", new XAttribute("Title", "Home"),
			new XElement("List", new XAttribute("ID", "{1}"), new XAttribute("Title", "Documents"), new XAttribute("Url", "Shared Documents"),
				new XElement("ContentType", new XAttribute("ID", "0x010100AB"), new XAttribute("Name", "Invoice"), Column("Customer", "Text"), Column("Approver", "User")),
				new XElement("ContentType", new XAttribute("ID", "0x0120"), new XAttribute("Name", "Folder")))).Save(Path.Combine(site, "web.xml"));
		// The server serves this folder, and Items reads uploads back as Item elements of the same
		// web.xml.
		server = ReleaseFromAJobTests.StartServer(site);
	}

	public void Dispose()
	{
		// The server is stopped first, then the folder it serves is removed.
		server.Dispose();
		Directory.Delete(dir, true);
	}

	/// <summary>
	/// Builds a Field element whose internal name and display name are the same.
	/// </summary>
	static XElement Column(string name, string type) => new XElement("Field", new XAttribute("Name", name), new XAttribute("DisplayName", name), new XAttribute("Type", type));

	// As the setup dialog saves them: the site, the library by its title, a name pattern, the
	// content type and the columns mapped to index fields; the password encrypted.
	string Settings(string password = "secret")
	{
		// The library is named by its title "Documents" rather than its folder, so uploads land
		// under "Shared Documents". With batch name B1, the pattern gives "B1_" followed by the
		// document's first index value.
		var siteSetting = new SiteSetting { SharePointURL = server.Url, Images_SharePointFolder = "Documents", DocumentFileName = "{Batch Name}_{IndexValue1}", ContentType = new SiteSetting.Definition("0x010100AB", "Invoice") };
		foreach (string column in new[] { "Customer", "Approver" })
			siteSetting._sDocProperties.Add(new SiteSetting.Mapping(column, new SiteSetting.FieldInfo(column, column, false)));
		// The password is stored encrypted and flagged as such. Settings("wrong") yields identical
		// settings except for the password.
		var settings = new ReleaseSettings { RootURL = server.Url, SharePointUsername = "scan", SharePointPassword = AesCryptoUtils.EncryptText(password), Encrypted = true };
		settings.AddSiteSetting(siteSetting);
		var xml = new MemoryStream();
		Serialization.Write(xml, settings);
		// Returned as the UTF-8 text of the serialized settings, the form Export feeds back to
		// DeserializeSettings.
		return Encoding.UTF8.GetString(xml.ToArray());
	}

	// What BatchExportFlow does; returns the error it would record, or null.
	Exception Export(string settings, params string[] customers)
	{
		// Single fails the test unless exactly one loaded script has this Id.
		IReleaseScript found = Scripts.Single(s => s.Id == new Guid("{EBC7ED66-99F2-44e2-AE0E-B65B23FAB6CB}"));
		// A new instance of the found type, so settings from an earlier test never carry over.
		var script = (IReleaseScript2)Activator.CreateInstance(found.GetType());
		// Counts ProgressChanged events. The check at the end needs at least one per document
		// whenever no error was caught.
		int progress = 0;
		Assert.True(script is ICancelable);
		((IProgressSupport)script).ProgressChanged += (s, e) => progress++;
		script.DeserializeSettings(new MemoryStream(Encoding.UTF8.GetBytes(settings)));
		// One document per customer value, numbered from 1, all sharing the same one-page image.
		var batch = new Batch { Docs = customers.Select((c, i) => new Doc { Number = i + 1, Customer = c, Image = Path.Combine(dir, "page.jpg") }).ToArray() };
		// Stays Succeeded unless a Release call throws.
		ReleaseResult result = ReleaseResult.Succeeded;
		Exception error = null;
		// Initialized before the release starts and terminated only after EndRelease.
		ImageStorage.Initialize();
		script.CustomizeSettings(Exporters, null, null);
		// The index fields are given in the same order as Doc's index data: Customer, then
		// Approver.
		object release = script.StartRelease(Exporters, new IIndexField[] { new Field("Customer"), new Field("Approver") }, new Dictionary<string, string>(), null);
		object state = script.StartBatch(batch);
		// WorkingMode is read after StartBatch and must be MultiPage.
		Assert.Equal(ReleaseMode.MultiPage, script.WorkingMode);
		// Only the per-document calls are guarded. An exception from a start or end call escapes
		// and fails the test directly.
		try
		{
			foreach (Doc doc in batch.Docs)
				script.Release(doc);
		}
		catch (Exception ex)
		{
			result = ReleaseResult.Failed;
			error = ex;
		}
		// EndBatch and EndRelease run whether or not a document failed, and each is told the
		// outcome.
		script.EndBatch(batch, state, result);
		script.EndRelease(release, result);
		ImageStorage.Terminate();
		// Either an error was caught, or every document raised at least one progress event.
		Assert.True(error != null || progress >= customers.Length);
		return error;
	}

	/// <summary>
	/// Reloads the site file each time it is called. It keeps only items with FSObjType "0", which
	/// are files, and leaves out folder items.
	/// </summary>
	XElement[] Items() => XElement.Load(Path.Combine(site, "web.xml")).Element("List").Elements("Item").Where(i => (string)i.Attribute("FSObjType") == "0").ToArray();

	/// <summary>
	/// Single fails the test if the column has no value or more than one.
	/// </summary>
	static string Value(XElement item, string column) => (string)item.Elements("Value").Single(v => (string)v.Attribute("Name") == column);

	[Fact]
	public void BatchOfTwoDocumentsIsUploadedWithTheirIndexValues()
	{
		Assert.Null(Export(Settings(), "Acme", "Globex"));

		// Two customer values give two files in release order, each named "B1_", then the value,
		// then the converter's extension.
		Assert.Equal(new[] { "Shared Documents/B1_Acme" + Tif, "Shared Documents/B1_Globex" + Tif }, Items().Select(i => (string)i.Attribute("FileRef")));
		foreach (XElement item in Items())
		{
			Assert.Equal("Invoice", (string)item.Attribute("ContentType"));
			// Approver is a User column. The fixed index value is stored behind the prefix "-1;#".
			Assert.Equal("-1;#jdoe", Value(item, "Approver"));
			// Opens the stored file through its FileRef under the site folder, confirming it is a
			// TIFF although the source page is a JPEG.
			using (var image = Image.FromFile(Path.Combine(site, (string)item.Attribute("FileRef"))))
				Assert.Equal(ImageFormat.Tiff.Guid, image.RawFormat.Guid);
		}
		Assert.Equal(new[] { "Acme", "Globex" }, Items().Select(i => Value(i, "Customer")));
	}

	// The second document's name is taken: the first one, already uploaded, is deleted again.
	[Fact]
	public void FailedUploadIsUndone()
	{
		// The first export takes the name of the second document in the next run, so that run
		// collides on its second upload.
		Assert.Null(Export(Settings(), "Globex"));

		Exception error = Export(Settings(), "Acme", "Globex");

		Assert.Contains("already exists", error.Message);
		// Only the file from the first run remains. The first document of the failed run is
		// neither listed in the site file nor on disk.
		Assert.Equal(new[] { "Shared Documents/B1_Globex" + Tif }, Items().Select(i => (string)i.Attribute("FileRef")));
		Assert.False(File.Exists(Path.Combine(site, "Shared Documents", "B1_Acme" + Tif)));
	}

	[Fact]
	public void WrongPasswordIsRefusedAndNothingUploaded()
	{
		// The refusal surfaces while documents are released, where Export catches it and returns
		// it.
		Assert.IsType<SPUnauthorizeException>(Export(Settings("wrong"), "Acme"));
		Assert.Empty(Items());
	}

	// The single-site form that older versions and 023's job template write: one site, a folder
	// path in the library (made when missing), no content type.
	[Fact]
	public void OlderSingleSiteSettingsLoad()
	{
		// The older form: a plain, unencrypted password, a folder path in place of a library
		// title, an empty content type and one mapped column.
		string old = "<?xml version=\"1.0\"?><ReleaseSettings xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\">" +
			"<FormSize><Width>0</Width><Height>0</Height></FormSize><SharePointURL>" + server.Url + "</SharePointURL><SharePointUsername>scan</SharePointUsername>" +
			"<SharePointPassword>secret</SharePointPassword><SharePointDomain /><Images_SharePointFolder>Shared Documents/My Scanned Documents</Images_SharePointFolder>" +
			"<Images_FileTypeId>de32ae85-ff8d-42e5-a8e7-d8ef23684e27</Images_FileTypeId><DocumentFileName>{IndexValue1}</DocumentFileName><ContentType><ID /><Name /></ContentType>" +
			"<_sDocProperties><Mapping><Key>Customer</Key><Value><DisplayName>Customer</DisplayName><EclipseValue>Customer</EclipseValue></Value></Mapping></_sDocProperties></ReleaseSettings>";

		Assert.Null(Export(old, "Acme"));

		XElement item = Items().Single();
		// The pattern is only {IndexValue1}, so there is no batch prefix. The file goes under the
		// nested folder path.
		Assert.Equal("Shared Documents/My Scanned Documents/Acme" + Tif, (string)item.Attribute("FileRef"));
		Assert.Equal("Acme", Value(item, "Customer"));
	}

	// The setup dialog connects with what is typed, offers the site's libraries and content types,
	// and OK stores them with the password encrypted.
	[Fact]
	public void SetupConnectsToTheSiteAndStoresTheChoice()
	{
		// A new instance of the same script that Export uses.
		var script = (IReleaseScript)Activator.CreateInstance(Scripts.Single(s => s.Id == new Guid("{EBC7ED66-99F2-44e2-AE0E-B65B23FAB6CB}")).GetType());
		// Fill is attached before Setup shows the dialog. It acts on the first idle pass that
		// finds a visible form, then detaches itself so it runs only once.
		Application.Idle += Fill;
		void Fill(object sender, EventArgs e)
		{
			Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible);
			if (form == null)
				return;
			Application.Idle -= Fill;
			// Searches all nested controls and fails unless exactly one has the name.
			Control Find(string name) => form.Controls.Find(name, true).Single();
			Find("txtSharePointURL").Text = server.Url;
			Find("txtSharePointUsername").Text = "scan";
			Find("txtSharePointPassword").Text = "secret";
			((IButtonControl)Find("btnFolderValidate")).PerformClick();
			((IButtonControl)Find("btnOK")).PerformClick();
			// If OK did not end the dialog, it is closed anyway so Setup returns and the
			// assertions fail instead of the test hanging.
			if (form.DialogResult != DialogResult.OK)
				form.Close();
		}
		// Blocks until the dialog closes.
		script.Setup(Exporters, new IIndexField[] { new Field("Customer") }, new Dictionary<string, string>());
		var saved = new MemoryStream();
		script.SerializeSettings(saved);

		XElement settings = XElement.Parse(Encoding.UTF8.GetString(saved.ToArray()));
		XElement siteSetting = settings.Element("SiteSettings").Element("SiteSetting");
		Assert.Equal(server.Url, (string)siteSetting.Element("SharePointURL"));
		Assert.Equal("Documents", (string)siteSetting.Element("Images_SharePointFolder"));
		Assert.Equal("Invoice", (string)siteSetting.Element("ContentType").Element("Name"));
		// The stored password is encrypted and decrypts back to the typed text.
		Assert.Equal("secret", AesCryptoUtils.DecryptText((string)settings.Element("SharePointPassword")));
	}

	/// <summary>
	/// Only the label varies. Every field is required and has no default or format.
	/// </summary>
	class Field : IIndexField
	{
		public Field(string label) { Label = label; }
		public Guid Id => Guid.Empty;
		public string Label { get; }
		public string Default => "";
		public bool Sticky => false;
		public string Format => "";
		public int MinimumLength => 0;
		public bool ReadOnly => false;
		public bool Required => true;
	}

	/// <summary>
	/// Always page 1 of sheet 1. OutputFileName is the image path the script reads.
	/// </summary>
	class Page : IPage
	{
		public int Number => 1;
		public int SheetNumber => 1;
		public string OutputFileName { get; set; }
		public DateTime CreationDateTime => DateTime.Now;
	}

	/// <summary>
	/// Two index fields per document. The label lookup maps any label other than "Customer" to the
	/// Approver slot.
	/// </summary>
	class Doc : IDocument
	{
		public string Customer, Image;
		public int Number { get; set; }
		public DateTime CreationDateTime => DateTime.Now;
		public int PageCount => 1;
		public int IndexDataCount => 2;
		public IPage GetPage(int n) => new Page { OutputFileName = Image };
		public Guid GetIndexDataId(int i) => Guid.Empty;
		public string GetIndexDataLabel(int i) => i == 0 ? "Customer" : "Approver";
		public string GetIndexDataValue(int i) => i == 0 ? Customer : "jdoe";
		public string GetIndexDataValue(string label) => GetIndexDataValue(label == "Customer" ? 0 : 1);
	}

	class Batch : IBatch
	{
		public Doc[] Docs;
		public string Name => "B1";
		public DateTime CreationDateTime => DateTime.Now;
		public int DocumentCount => Docs.Length;
		public int FirstDocumentNumber => 1;
		public int LastDocumentNumber => Docs.Length;
		/// <summary>
		/// Document numbers are 1-based, matching FirstDocumentNumber.
		/// </summary>
		public IDocument GetDocument(int n) => Docs[n - 1];
		public int IndexFieldCount => 2;
		public IIndexField GetIndexField(int i) => new Field(i == 0 ? "Customer" : "Approver");
	}
}
