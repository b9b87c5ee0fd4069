// Stand-in for a SharePoint server: answers the web service calls of 017's SharePointConnector (Lists, Copy and Webs .asmx, SOAP over HTTP) on loopback, keeping sites, libraries, files and their column values in a folder.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace SharePointServer
{
	/// <summary>
	/// A site is a folder holding web.xml (its title, libraries, content types and items with
	/// their column values); a library's files and folders lie in the folder named by its Url.
	/// A subsite is a folder below with its own web.xml. Without a web.xml in the root folder,
	/// a site with the library "Shared Documents" and the content type "Document" is made.
	/// </summary>
	public class SharePointServer : IDisposable
	{
		static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
		static readonly XNamespace Sp = "http://schemas.microsoft.com/sharepoint/soap/";
		static readonly XNamespace Rs = "urn:schemas-microsoft-com:rowset";
		static readonly XNamespace Z = "#RowsetSchema";
		const string Ok = "0x00000000";

		readonly HttpListener listener = new HttpListener();
		readonly string root, userName, password;
		Thread thread;

		/// <summary>
		/// With a user name, requests must bring it and the password (HTTP Basic; a domain before
		/// a backslash is not compared).
		/// </summary>
		public SharePointServer(int port, string folder, string userName = null, string password = null)
		{
			Url = "http://127.0.0.1:" + port;
			root = Path.GetFullPath(folder);
			this.userName = userName;
			this.password = password;
			listener.Prefixes.Add(Url + "/");
		}

		public string Url { get; private set; }

		public static void Main(string[] args)
		{
			if (args.Length < 2)
			{
				Console.WriteLine("usage: SharePointServer.exe <port> <folder> [<user> <password>]");
				return;
			}
			using (SharePointServer server = new SharePointServer(int.Parse(args[0]), args[1], args.ElementAtOrDefault(2), args.ElementAtOrDefault(3)))
			{
				server.Start();
				Console.WriteLine("SharePoint stand-in at " + server.Url + ", data in " + server.root + "; Enter stops it.");
				Console.ReadLine();
			}
		}

		public void Start()
		{
			string web = Path.Combine(root, "web.xml");
			if (!File.Exists(web))
			{
				Directory.CreateDirectory(Path.Combine(root, "Shared Documents"));
				new XElement("Web", new XAttribute("Title", "Home"),
					new XElement("List", new XAttribute("ID", Guid.NewGuid().ToString("B")), new XAttribute("Title", "Shared Documents"), new XAttribute("Url", "Shared Documents"),
						new XElement("ContentType", new XAttribute("ID", "0x0101"), new XAttribute("Name", "Document"),
							new XElement("Field", new XAttribute("Name", "Title"), new XAttribute("DisplayName", "Title"), new XAttribute("Type", "Text"))),
						new XElement("ContentType", new XAttribute("ID", "0x0120"), new XAttribute("Name", "Folder")))).Save(web);
			}
			listener.Start();
			thread = new Thread(Serve) { IsBackground = true };
			thread.Start();
		}

		public void Stop()
		{
			if (listener.IsListening)
			{
				listener.Stop();
				thread.Join();
			}
		}

		public void Dispose()
		{
			Stop();
			listener.Close();
		}

		void Serve()
		{
			while (true)
			{
				HttpListenerContext context;
				try
				{
					context = listener.GetContext();
				}
				catch (Exception)
				{
					return;
				}
				try
				{
					Answer(context);
				}
				catch (Exception)
				{
					// The client went away.
				}
			}
		}

		void Answer(HttpListenerContext context)
		{
			HttpListenerResponse response = context.Response;
			string path = Uri.UnescapeDataString(context.Request.Url.AbsolutePath).Trim('/');
			int service = path.IndexOf("_vti_bin/", StringComparison.OrdinalIgnoreCase);
			if (userName != null && !Authorized(context.Request.Headers["Authorization"]))
			{
				response.StatusCode = 401;
				response.AddHeader("WWW-Authenticate", "Basic realm=\"SharePoint\"");
				response.Close();
				return;
			}
			string webPath = service < 0 ? null : path.Substring(0, service).Trim('/');
			// Only POSTs to a _vti_bin path of a site that has a web.xml are answered. A GET of a
			// library file, which SharePoint answers with the file's content, gets 404 here.
			if (webPath == null || context.Request.HttpMethod != "POST" || !File.Exists(Path.Combine(root, webPath, "web.xml")))
			{
				response.StatusCode = 404;
				response.Close();
				return;
			}
			XElement call = XDocument.Load(context.Request.InputStream).Root.Element(Soap + "Body").Elements().First();
			XElement result;
			try
			{
				result = new XElement(Sp + (call.Name.LocalName + "Response"), Run(webPath, call));
				response.StatusCode = 200;
			}
			catch (SoapException ex)
			{
				result = new XElement(Soap + "Fault", new XElement("faultcode", "soap:Server"), new XElement("faultstring", "Exception of type 'SoapServerException' was thrown."),
					new XElement("detail", new XElement(Sp + "errorstring", ex.Message)));
				response.StatusCode = 500;
			}
			byte[] body = Encoding.UTF8.GetBytes(new XDocument(new XElement(Soap + "Envelope", new XAttribute(XNamespace.Xmlns + "soap", Soap), new XElement(Soap + "Body", result))).ToString());
			response.ContentType = "text/xml; charset=utf-8";
			response.ContentLength64 = body.Length;
			response.OutputStream.Write(body, 0, body.Length);
			response.Close();
		}

		bool Authorized(string header)
		{
			if (header == null || !header.StartsWith("Basic ", StringComparison.OrdinalIgnoreCase))
				return false;
			string[] pair = Encoding.UTF8.GetString(Convert.FromBase64String(header.Substring(6))).Split(new[] { ':' }, 2);
			return pair.Length == 2 && string.Equals(pair[0].Substring(pair[0].IndexOf('\\') + 1), userName, StringComparison.OrdinalIgnoreCase) && pair[1] == password;
		}

		/// <summary>
		/// The result elements of one call.
		/// </summary>
		object Run(string webPath, XElement call)
		{
			string webFile = Path.Combine(root, webPath, "web.xml");
			XElement web = XElement.Load(webFile);
			string prefix = webPath.Length == 0 ? string.Empty : webPath + "/";
			Func<string, string> arg = name => (string)call.Element(Sp + name) ?? string.Empty;
			switch (call.Name.LocalName)
			{
				case "GetListCollection":
					// Every list is reported with ServerTemplate 101, a document library, whatever
					// it holds; SharePoint gives each list its own template number.
					return new XElement(Sp + "GetListCollectionResult", new XElement(Sp + "Lists", web.Elements("List").Select(l =>
						new XElement(Sp + "List", new XAttribute("ID", (string)l.Attribute("ID")), new XAttribute("Title", (string)l.Attribute("Title")),
							new XAttribute("DefaultViewUrl", "/" + prefix + l.Attribute("Url").Value + "/Forms/AllItems.aspx"), new XAttribute("ServerTemplate", "101")))));

				case "GetWebCollection":
					return new XElement(Sp + "GetWebCollectionResult", new XElement(Sp + "Webs",
						Directory.GetDirectories(Path.Combine(root, webPath)).Where(d => File.Exists(Path.Combine(d, "web.xml"))).Select(d =>
							new XElement(Sp + "Web", new XAttribute("Title", (string)XElement.Load(Path.Combine(d, "web.xml")).Attribute("Title")),
								new XAttribute("Url", Url + "/" + prefix + Path.GetFileName(d))))));

				case "GetListContentTypes":
					return new XElement(Sp + "GetListContentTypesResult", new XElement(Sp + "ContentTypes", List(web, arg("listName")).Elements("ContentType").Select(c =>
						new XElement(Sp + "ContentType", new XAttribute("ID", (string)c.Attribute("ID")), new XAttribute("Name", (string)c.Attribute("Name"))))));

				case "GetListContentType":
					XElement contentType = List(web, arg("listName")).Elements("ContentType").FirstOrDefault(c => (string)c.Attribute("ID") == arg("contentTypeId"));
					if (contentType == null)
						throw new SoapException("Content type not found: " + arg("contentTypeId"));
					return new XElement(Sp + "GetListContentTypeResult", new XElement(Sp + "ContentType", contentType.Attributes(),
						new XElement(Sp + "Fields", contentType.Elements("Field").Select(f => new XElement(Sp + "Field", f.Attributes())))));

				case "GetListItems":
					XElement where = call.Descendants(Sp + "Where").FirstOrDefault();
					XElement[] rows = List(web, arg("listName")).Elements("Item").Where(i => where == null || Matches(i, where.Elements().First())).Select(Row).ToArray();
					return new XElement(Sp + "GetListItemsResult", new XElement(Sp + "listitems", new XAttribute(XNamespace.Xmlns + "rs", Rs), new XAttribute(XNamespace.Xmlns + "z", Z),
						new XElement(Rs + "data", new XAttribute("ItemCount", rows.Length), rows)));

				case "UpdateListItems":
					XElement list = List(web, arg("listName"));
					XElement batch = call.Descendants(Sp + "Batch").First();
					XElement results = new XElement(Sp + "Results", batch.Elements(Sp + "Method").Select(m => Update(list, prefix, batch, m)).ToArray());
					web.Save(webFile);
					return new XElement(Sp + "UpdateListItemsResult", results);

				case "CopyIntoItems":
					byte[] content = Convert.FromBase64String(arg("Stream"));
					XElement[] copied = call.Element(Sp + "DestinationUrls").Elements().Select(d => Copy(web, prefix, d.Value, call.Element(Sp + "Fields"), content)).ToArray();
					web.Save(webFile);
					return new object[] { new XElement(Sp + "CopyIntoItemsResult", 0), new XElement(Sp + "Results", copied) };
			}
			// Any other web service operation gives a SOAP fault here, although SharePoint's
			// Lists, Copy and Webs services offer many more.
			throw new SoapException("Not supported: " + call.Name.LocalName);
		}

		/// <summary>
		/// A list by its title, folder or ID.
		/// </summary>
		static XElement List(XElement web, string name)
		{
			XElement list = web.Elements("List").FirstOrDefault(l => new[] { "Title", "Url", "ID" }.Any(a => string.Equals((string)l.Attribute(a), name, StringComparison.OrdinalIgnoreCase)));
			if (list == null)
				throw new SoapException("List does not exist: " + name);
			return list;
		}

		static XElement Row(XElement item)
		{
			string id = (string)item.Attribute("ID");
			return new XElement(Z + "row", new XAttribute("ows_ID", id), new XAttribute("ows_FileRef", id + ";#" + item.Attribute("FileRef").Value),
				new XAttribute("ows_FSObjType", id + ";#" + item.Attribute("FSObjType").Value), new XAttribute("ows_ContentType", (string)item.Attribute("ContentType") ?? string.Empty),
				item.Elements("Value").Select(v => new XAttribute("ows_" + v.Attribute("Name").Value, v.Value)));
		}

		/// <summary>
		/// CAML: Eq, Neq, And, Or on the item's FileRef, FSObjType, ID, ContentType or a column.
		/// </summary>
		static bool Matches(XElement item, XElement condition)
		{
			switch (condition.Name.LocalName)
			{
				case "And": return condition.Elements().All(c => Matches(item, c));
				case "Or": return condition.Elements().Any(c => Matches(item, c));
				case "Eq":
				case "Neq":
					string field = (string)condition.Element(Sp + "FieldRef").Attribute("Name");
					string wanted = (string)condition.Element(Sp + "Value");
					string value = (string)item.Attribute(field) ?? (string)item.Elements("Value").FirstOrDefault(v => (string)v.Attribute("Name") == field) ?? string.Empty;
					bool equal = field == "FileRef" ? SamePath(value, wanted) : string.Equals(value, wanted, StringComparison.OrdinalIgnoreCase);
					return equal == (condition.Name.LocalName == "Eq");
			}
			// CAML operators other than Eq, Neq, And and Or, such as Contains, BeginsWith, Gt or
			// IsNull, give a fault here although SharePoint supports them. Eq and Neq compare as
			// text, ignoring case (FileRef as a path), whatever Type the Value declares.
			throw new SoapException("Not supported in a query: " + condition.Name.LocalName);
		}

		/// <summary>
		/// One method of a batch: a new folder, or the delete of an item (with its file).
		/// </summary>
		XElement Update(XElement list, string prefix, XElement batch, XElement method)
		{
			Func<string, string> field = name => (string)method.Elements(Sp + "Field").FirstOrDefault(f => (string)f.Attribute("Name") == name);
			string cmd = (string)method.Attribute("Cmd");
			XElement result = new XElement(Sp + "Result", new XAttribute("ID", method.Attribute("ID").Value + "," + cmd));
			string error = null;
			// Only New with FSObjType 1 (a folder) and Delete are handled. Cmd Update, and New for
			// anything but a folder, get 0x80070057 here, though SharePoint's UpdateListItems
			// updates and creates list items.
			if (cmd == "New" && field("FSObjType") == "1")
			{
				string parent = ((string)batch.Attribute("RootFolder") ?? prefix + list.Attribute("Url").Value).Trim('/');
				string folder = parent + "/" + field("BaseName");
				if (!IsFolder(list, prefix, parent) || Item(list, folder) != null)
					error = "0x8107090d";
				else
				{
					Directory.CreateDirectory(LocalPath(folder));
					result.Add(Row(AddItem(list, folder, "1", "Folder")));
				}
			}
			else if (cmd == "Delete")
			{
				XElement item = list.Elements("Item").FirstOrDefault(i => (string)i.Attribute("ID") == field("ID") && (field("FileRef") == null || SamePath(i.Attribute("FileRef").Value, field("FileRef"))));
				if (item == null)
					error = "0x81020016";
				else
				{
					string local = LocalPath(item.Attribute("FileRef").Value);
					if (item.Attribute("FSObjType").Value == "1")
					{
						Directory.Delete(local, true);
						list.Elements("Item").Where(i => i.Attribute("FileRef").Value.StartsWith(item.Attribute("FileRef").Value + "/", StringComparison.OrdinalIgnoreCase)).Remove();
					}
					else
						File.Delete(local);
					item.Remove();
				}
			}
			else
				error = "0x80070057";
			result.AddFirst(new XElement(Sp + "ErrorCode", error ?? Ok));
			return result;
		}

		/// <summary>
		/// Writes the file and its item; only the columns of the list's content types are kept.
		/// </summary>
		XElement Copy(XElement web, string prefix, string url, XElement fields, byte[] content)
		{
			string path = ServerPath(url);
			string libraryPath = path.Length > prefix.Length && path.StartsWith(prefix, StringComparison.OrdinalIgnoreCase) ? path.Substring(prefix.Length) : string.Empty;
			XElement list = web.Elements("List").FirstOrDefault(l => string.Equals(libraryPath.Split('/')[0], (string)l.Attribute("Url"), StringComparison.OrdinalIgnoreCase));
			int slash = path.LastIndexOf('/');
			XElement result = new XElement(Sp + "CopyResult", new XAttribute("DestinationUrl", url));
			if (list == null || slash < 0 || !libraryPath.Contains("/") || !IsFolder(list, prefix, path.Substring(0, slash)) || (Item(list, path) != null && Item(list, path).Attribute("FSObjType").Value == "1"))
			{
				result.Add(new XAttribute("ErrorCode", "DestinationInvalid"), new XAttribute("ErrorMessage", "The destination is no folder of a document library."));
				return result;
			}
			Directory.CreateDirectory(Path.GetDirectoryName(LocalPath(path)));
			File.WriteAllBytes(LocalPath(path), content);
			XElement item = Item(list, path) ?? AddItem(list, path, "0", null);
			item.Elements("Value").Remove();
			string[] columns = list.Elements("ContentType").Elements("Field").Select(f => (string)f.Attribute("Name")).ToArray();
			foreach (XElement field in fields.Elements(Sp + "FieldInformation"))
			{
				string name = (string)field.Attribute("InternalName");
				if (name == "ContentType")
					item.SetAttributeValue("ContentType", (string)field.Attribute("Value"));
				else if (columns.Contains(name))
					item.Add(new XElement("Value", new XAttribute("Name", name), (string)field.Attribute("Value")));
			}
			result.Add(new XAttribute("ErrorCode", "Success"), new XAttribute("ErrorMessage", string.Empty));
			return result;
		}

		static XElement AddItem(XElement list, string path, string fsObjType, string contentType)
		{
			int id = list.Elements("Item").Select(i => (int)i.Attribute("ID")).DefaultIfEmpty(0).Max() + 1;
			if (list.Attribute("NextID") != null)
				id = Math.Max(id, (int)list.Attribute("NextID"));
			list.SetAttributeValue("NextID", id + 1);
			XElement item = new XElement("Item", new XAttribute("ID", id), new XAttribute("FileRef", path), new XAttribute("FSObjType", fsObjType));
			if (contentType != null)
				item.SetAttributeValue("ContentType", contentType);
			list.Add(item);
			return item;
		}

		static XElement Item(XElement list, string path)
		{
			return list.Elements("Item").FirstOrDefault(i => SamePath(i.Attribute("FileRef").Value, path));
		}

		/// <summary>
		/// The library's own folder, or a folder item in it.
		/// </summary>
		static bool IsFolder(XElement list, string prefix, string path)
		{
			XElement item = Item(list, path);
			return SamePath(path, prefix + list.Attribute("Url").Value) || (item != null && item.Attribute("FSObjType").Value == "1");
		}

		/// <summary>
		/// "http://host/a/b", "/a/b" and "a/b" name the same path.
		/// </summary>
		static string ServerPath(string url)
		{
			if (url.Contains("://"))
				url = Uri.UnescapeDataString(new Uri(url).AbsolutePath);
			return url.Trim('/');
		}

		static bool SamePath(string a, string b)
		{
			return string.Equals(ServerPath(a ?? string.Empty), ServerPath(b ?? string.Empty), StringComparison.OrdinalIgnoreCase);
		}

		string LocalPath(string path)
		{
			return Path.Combine(root, ServerPath(path).Replace('/', Path.DirectorySeparatorChar));
		}

		class SoapException : Exception
		{
			public SoapException(string message) : base(message) { }
		}
	}
}
