/*
 * Creates a job, picks the release script with a fixed id, answers its setup dialog against a
 * local SharePoint server, then scans two documents with index values, exports the batch and
 * checks the uploaded items. Each test gets its own server on a free loopback port and its own
 * site folder, and Dispose removes both. The TestEnvironment comes from the "Jobs" collection, so
 * its jobs state is shared with other tests in that collection.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using System.Xml.Linq;
using DevExpress.XtraVerticalGrid;
using DevExpress.XtraVerticalGrid.Rows;
using Galtarix.Eclipse.Base;
using Galtarix.Eclipse.JobsManagement;
using Xunit;

// The SharePoint release script from the main window: chosen for a job, set up in its dialog
// against the stand-in server's default site, and a batch exported through ReleaseManager.
[Collection("Jobs")]
public class ReleaseFromAJobTests : IDisposable
{
	readonly TestEnvironment env;
	/// <summary>
	/// A new random temp folder for each test instance. Dispose deletes it.
	/// </summary>
	readonly string site = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
	readonly SharePointServer.SharePointServer server;
	JobsManager Jobs => env.Jobs;

	public ReleaseFromAJobTests(TestEnvironment env)
	{
		this.env = env;
		server = StartServer(site);
	}

	/// <summary>The stand-in server on a free loopback port, over the site in the folder.</summary>
	internal static SharePointServer.SharePointServer StartServer(string site)
	{
		// Port 0 lets the operating system pick a free port. The listener is stopped so that the
		// server can bind that port.
		var free = new TcpListener(IPAddress.Loopback, 0);
		free.Start();
		int port = ((IPEndPoint)free.LocalEndpoint).Port;
		free.Stop();
		// The user name and password here are the ones the setup dialog enters.
		var server = new SharePointServer.SharePointServer(port, site, "scan", "secret");
		server.Start();
		return server;
	}

	public void Dispose()
	{
		// The server is disposed before its site folder is deleted.
		server.Dispose();
		Directory.Delete(site, true);
	}

	[Fact]
	public void ChosenScriptIsSetUpAndUploadsABatchOfTwoDocumentsWithTheirIndexValues()
	{
		env.NewJob("SharePoint " + Path.GetRandomFileName().Replace(".", ""));
		Jobs.NewIndexField();
		Guid customer = Jobs.CurrentIndexField.Id;
		string label = Jobs.CurrentIndexField.Label;
		// The script is found by its fixed id, but SetCurrentReleaseScript takes a name.
		Jobs.SetCurrentReleaseScript(Jobs.ReleaseScripts.Single(r => r.Id == new Guid("{EBC7ED66-99F2-44e2-AE0E-B65B23FAB6CB}")).Name);
		env.Dialog = form =>
		{
			Control Find(string name) => TestEnvironment.Descendants(form).First(c => c.Name == name);
			Find("txtSharePointURL").Text = server.Url;
			Find("txtSharePointUsername").Text = "scan";
			Find("txtSharePointPassword").Text = "secret";
			((IButtonControl)Find("btnFolderValidate")).PerformClick();
			// The file name comes from the first index value, which gives Acme.TIFF and
			// Globex.TIFF.
			Find("txtDocFileName").Text = "{IndexValue1}";
			// The default site's library and content type are chosen; its column Title gets the index field.
			((EditorRow)((VGridControl)Find("mappingGrid")).Rows.Single()).Properties.Value = label;
			((IButtonControl)Find("btnOK")).PerformClick();
		};
		Jobs.SetupCurrentReleaseScript();
		// The test expects env.Dialog to be cleared once the setup has used the handler.
		Assert.Null(env.Dialog);
		env.ScanPages(2);
		// The first document holds two pages. NewDocument then starts a second one, which gets one
		// page and the value "Globex".
		Jobs.SetIndexValue(customer, "Acme", 100, true);
		Jobs.NewDocument();
		env.ScanPages(1);
		Jobs.SetIndexValue(customer, "Globex", 100, true);

		ReleaseManager.ReleaseStopEventArgs result = env.Export(false);

		Assert.Null(result.Exception);
		Assert.Equal(ReleaseResult.Succeeded, result.Result);
		// One Item per document, in release order, each holding its file path and the value of its
		// Title column.
		XElement[] items = XElement.Load(Path.Combine(site, "web.xml")).Element("List").Elements("Item").ToArray();
		Assert.Equal(new[] { "Shared Documents/Acme.TIFF", "Shared Documents/Globex.TIFF" }, items.Select(i => (string)i.Attribute("FileRef")));
		Assert.Equal(new[] { "Acme", "Globex" }, items.Select(i => (string)i.Elements("Value").Single(v => (string)v.Attribute("Name") == "Title")));
		Assert.All(items, i => Assert.True(File.Exists(Path.Combine(site, (string)i.Attribute("FileRef")))));
	}
}
