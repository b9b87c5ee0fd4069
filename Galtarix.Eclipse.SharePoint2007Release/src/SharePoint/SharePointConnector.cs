/*
 * Talks to one SharePoint site by building SOAP envelopes as strings and posting them through
 * Call, which turns HTTP failures into exceptions and returns the method's response element. The
 * constructor can fill a title-to-folder map of the document libraries, and path handling depends
 * on it. ValidateFolderTree rejects a path whose first part is not a known library folder, and
 * ListName turns a first part back into the library title the services expect. CreateDocument
 * checks or creates the folder chain, refuses an occupied destination, uploads through
 * CopyIntoItems and looks the new item up again to get its ID. Item paths are relative to the
 * site, while FileRef queries use the server-relative form made by ServerRelative.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Xml;
using Galtarix.Eclipse.SharePoint2007Release.Properties;

namespace Galtarix.Eclipse.Release.SharePoint
{
    /// <summary>
    /// Client of one SharePoint site through its web services (SOAP over HTTP): Lists.asmx for
    /// libraries, content types, folders, item look-ups and deletes, Copy.asmx for uploads with
    /// column values, Webs.asmx for subsites.
    /// </summary>
    public class SharePointConnector
    {
        private const string SoapNamespace = "http://schemas.microsoft.com/sharepoint/soap/";
        private const string DocumentLibraryTemplate = "101";
        private const string DocumentContentTypePrefix = "0x0101";

        private readonly string m_SiteURL;
        private readonly ICredentials m_Credentials;
        /// <summary>
        /// Lookups by title ignore case, but ContainsValue and IndexOfValue compare folder paths
        /// exactly. The map stays empty when the constructor does not read the libraries, and then
        /// ValidateFolderTree throws Error_LibraryNotFound for every path.
        /// </summary>
        private readonly SortedList<string, string> m_DocumentLibraries = new SortedList<string, string>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Connects to the site. With isRequiredGetLibraries the document libraries are read at
        /// once, which also checks the URL and the credentials.
        /// </summary>
        public SharePointConnector(string siteURL, string userName, string password, string domain, bool isRequiredGetLibraries)
        {
            // Trimming the trailing '/' lets every later URL be built as m_SiteURL + "/" + rest
            // without a doubled slash.
            m_SiteURL = siteURL.Trim().TrimEnd('/');
            // With no user name, the process's default credentials are used.
            m_Credentials = String.IsNullOrEmpty(userName) ? CredentialCache.DefaultCredentials : new NetworkCredential(userName, password, domain);
            if (isRequiredGetLibraries)
            {
                // GetListCollection takes no parameters, so passing null leaves the method element
                // empty.
                XmlElement lists = Call("Lists", "GetListCollection", null);
                foreach (XmlElement list in lists.GetElementsByTagName("List", SoapNamespace))
                {
                    // Only lists whose ServerTemplate equals DocumentLibraryTemplate are kept; a
                    // later library whose title matches an earlier one, ignoring case, overwrites
                    // it.
                    if (list.GetAttribute("ServerTemplate") == DocumentLibraryTemplate)
                    {
                        m_DocumentLibraries[list.GetAttribute("Title")] = LibraryUrl(list.GetAttribute("DefaultViewUrl"));
                    }
                }
            }
        }

        /// <summary>
        /// Document libraries of the site: title to the library's folder, relative to the site.
        /// </summary>
        public SortedList<string, string> DocumentLibraries
        {
            get { return m_DocumentLibraries; }
        }

        /// <summary>
        /// Uploads a file to destination ("library/folders/name", relative to the site) with the
        /// content type and column values given, creating missing folders. Returns the new item's
        /// ID; uniqueFileName is the file's URL.
        /// </summary>
        public string CreateDocument(string destination, string filePath, string contentTypeName, SortedList<string, string> properties, out string uniqueFileName)
        {
            // For "Docs/Invoices/a.pdf", nameIndex is 13, so the folder "Docs/Invoices" is checked
            // and created if needed. A destination without an inner '/' skips the folder step.
            destination = destination.Trim('/');
            int nameIndex = destination.LastIndexOf('/');
            if (nameIndex > 0)
            {
                ValidateFolderTree(destination.Substring(0, nameIndex), true);
            }
            string listName = ListName(destination);
            uniqueFileName = m_SiteURL + "/" + destination;
            // Nothing is overwritten: an existing item throws, with its own message when the path
            // is a folder.
            XmlElement existing = FindItem(listName, destination);
            if (existing != null)
            {
                throw new Exception(IsFolder(existing) ? String.Format(Resources.Error_DocumentPathIsFolder, destination) : Resources.Error_FileAlreadyExists);
            }

            StringBuilder fields = new StringBuilder();
            // The content type is sent as a Choice field, and every property is sent as Text with
            // its key used as both the internal and the display name.
            if (!String.IsNullOrEmpty(contentTypeName))
            {
                fields.Append(FieldInformation("ContentType", "Choice", contentTypeName));
            }
            foreach (KeyValuePair<string, string> property in properties)
            {
                fields.Append(FieldInformation(property.Key, "Text", property.Value));
            }
            // The whole file is read into memory and sent Base64-encoded inside the envelope.
            // SourceUrl carries only the file name.
            XmlElement result = Call("Copy", "CopyIntoItems",
                Element("SourceUrl", Path.GetFileName(filePath)) +
                "<DestinationUrls>" + Element("string", uniqueFileName) + "</DestinationUrls>" +
                "<Fields>" + fields + "</Fields>" +
                Element("Stream", Convert.ToBase64String(File.ReadAllBytes(filePath))));
            // There is one destination, so only the first CopyResult is read.
            XmlElement copyResult = result.GetElementsByTagName("CopyResult", SoapNamespace)[0] as XmlElement;
            if (copyResult == null)
            {
                throw new Exception(Resources.Error_WSResultParsingFailure);
            }
            if (copyResult.GetAttribute("ErrorCode") != "Success")
            {
                string message = copyResult.GetAttribute("ErrorMessage");
                throw new Exception(String.IsNullOrEmpty(message) ? Resources.Error_WSResultUnknown : message);
            }

            // The item's ID is not taken from the copy response; the new item is looked up by its
            // path, and the ows_ID attribute of its row is returned.
            XmlElement created = FindItem(listName, destination);
            if (created == null)
            {
                throw new Exception(Resources.Error_WSResultUnknown);
            }
            return created.GetAttribute("ows_ID");
        }

        /// <summary>
        /// Runs the delete methods made by BuildCAMLDeleteQuery against the library, in one batch
        /// that goes on past a failed item.
        /// </summary>
        public void DeleteFiles(string library, List<XmlElement> deleteQueries)
        {
            // For an empty list no request is sent.
            if (deleteQueries.Count == 0)
            {
                return;
            }
            // With OnError="Continue" the server goes on after a failed method. Each passed
            // element is changed in place: its ID becomes its position 1..n, replacing the "1" set
            // by BuildCAMLDeleteQuery.
            StringBuilder batch = new StringBuilder("<Batch OnError=\"Continue\">");
            for (int i = 0; i < deleteQueries.Count; i++)
            {
                deleteQueries[i].SetAttribute("ID", (i + 1).ToString());
                batch.Append(deleteQueries[i].OuterXml);
            }
            batch.Append("</Batch>");
            // Only failures raised by Call make this method throw.
            Call("Lists", "UpdateListItems", Element("listName", ListName(library)) + "<updates>" + batch + "</updates>");
        }

        /// <summary>
        /// A CAML method that deletes the uploaded item by its ID and URL.
        /// </summary>
        public static XmlElement BuildCAMLDeleteQuery(string id, string fileRef, string contentTypeName, SortedList<string, string> properties)
        {
            // The element belongs to its own XmlDocument; DeleteFiles reads only its OuterXml. For
            // id "7" it holds a Delete method with an ID field "7" and a FileRef field holding
            // fileRef, and InnerText escapes both values.
            XmlDocument document = new XmlDocument();
            XmlElement method = document.CreateElement("Method");
            method.SetAttribute("ID", "1");
            method.SetAttribute("Cmd", "Delete");
            foreach (KeyValuePair<string, string> field in new[] { new KeyValuePair<string, string>("ID", id), new KeyValuePair<string, string>("FileRef", fileRef) })
            {
                XmlElement element = document.CreateElement("Field");
                element.SetAttribute("Name", field.Key);
                element.InnerText = field.Value;
                method.AppendChild(element);
            }
            document.AppendChild(method);
            return method;
        }

        /// <summary>
        /// Document content types of the library: ID to name.
        /// </summary>
        public SortedList<string, string> GetSiteDocumentContentTypes(string library)
        {
            SortedList<string, string> result = new SortedList<string, string>();
            XmlElement contentTypes = Call("Lists", "GetListContentTypes", Element("listName", ListName(library)) + Element("contentTypeId", String.Empty));
            foreach (XmlElement contentType in contentTypes.GetElementsByTagName("ContentType", SoapNamespace))
            {
                // Keeps only IDs that start with DocumentContentTypePrefix, ignoring case.
                if (contentType.GetAttribute("ID").StartsWith(DocumentContentTypePrefix, StringComparison.OrdinalIgnoreCase))
                {
                    result[contentType.GetAttribute("ID")] = contentType.GetAttribute("Name");
                }
            }
            return result;
        }

        /// <summary>
        /// The columns a user can set in the content type: internal name to field.
        /// </summary>
        public SortedList<string, Field> GetContentTypeFields(string library, string contentTypeId)
        {
            SortedList<string, Field> result = new SortedList<string, Field>();
            XmlElement contentType = Call("Lists", "GetListContentType", Element("listName", ListName(library)) + Element("contentTypeId", contentTypeId));
            foreach (XmlElement field in contentType.GetElementsByTagName("Field", SoapNamespace))
            {
                // IsTrue accepts only "TRUE" in any case, so a missing Hidden or ReadOnly
                // attribute counts as false and the field is kept.
                if (!IsTrue(field.GetAttribute("Hidden")) && !IsTrue(field.GetAttribute("ReadOnly")))
                {
                    result[field.GetAttribute("Name")] = new Field(field.GetAttribute("Name"), field.GetAttribute("DisplayName"), field.GetAttribute("Type"), IsTrue(field.GetAttribute("Required")));
                }
            }
            return result;
        }

        /// <summary>
        /// Makes two web calls: it takes the first document content type whose name matches,
        /// ignoring case, and an unknown name throws Error_InvalidContentType.
        /// </summary>
        public SortedList<string, Field> GetContentTypeFieldsByName(string library, string contentTypeName)
        {
            foreach (KeyValuePair<string, string> contentType in GetSiteDocumentContentTypes(library))
            {
                if (String.Equals(contentType.Value, contentTypeName, StringComparison.OrdinalIgnoreCase))
                {
                    return GetContentTypeFields(library, contentType.Key);
                }
            }
            throw new Exception(String.Format(Resources.Error_InvalidContentType, contentTypeName));
        }

        /// <summary>
        /// Checks that the folder ("library/folders", relative to the site) exists; with create,
        /// the missing folders below the library are made.
        /// </summary>
        public void ValidateFolderTree(string folder, bool create)
        {
            // Backslashes and empty parts are accepted: "\Docs\\A\" becomes "Docs/A" and is split
            // into ["Docs", "A"].
            string[] parts = folder.Replace('\\', '/').Trim('/').Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0 || !m_DocumentLibraries.ContainsValue(parts[0]))
            {
                throw new Exception(Resources.Error_LibraryNotFound);
            }
            string listName = ListName(parts[0]);
            string path = parts[0];
            // The walk goes down one level at a time, so each folder's parent already exists when
            // the folder is created.
            for (int i = 1; i < parts.Length; i++)
            {
                string parent = path;
                path += "/" + parts[i];
                XmlElement item = FindItem(listName, path);
                if (item != null && IsFolder(item))
                {
                    continue;
                }
                // A file standing where a folder is expected throws, and so does a missing folder
                // when create is false.
                if (item != null || !create)
                {
                    throw new Exception(String.Format(Resources.Error_FolderPathInvalid, folder));
                }
                // The new folder is created inside its parent, named by RootFolder in
                // server-relative form. FSObjType 1 is the same marker that IsFolder tests for.
                XmlElement results = Call("Lists", "UpdateListItems", Element("listName", listName) +
                    "<updates><Batch OnError=\"Return\" RootFolder=\"" + Escape(ServerRelative(parent)) + "\"><Method ID=\"1\" Cmd=\"New\">" +
                    "<Field Name=\"ID\">New</Field><Field Name=\"FSObjType\">1</Field><Field Name=\"BaseName\">" + Escape(parts[i]) + "</Field>" +
                    "</Method></Batch></updates>");
                XmlNodeList errorCode = results.GetElementsByTagName("ErrorCode", SoapNamespace);
                // Any response other than exactly this ErrorCode text, or a response with no
                // ErrorCode, counts as a failure.
                if (errorCode.Count == 0 || errorCode[0].InnerText != "0x00000000")
                {
                    throw new Exception(Resources.Error_CreateDocumentFailure);
                }
            }
        }

        /// <summary>
        /// The sites right below this one.
        /// </summary>
        public List<SiteDataBackend> GetSubSites()
        {
            List<SiteDataBackend> result = new List<SiteDataBackend>();
            XmlElement webs = Call("Webs", "GetWebCollection", null);
            foreach (XmlElement web in webs.GetElementsByTagName("Web", SoapNamespace))
            {
                // For site ".../sites/x" and web ".../sites/x/team", SubURL is "team"; a web
                // outside that prefix keeps its full URL as SubURL.
                string url = web.GetAttribute("Url").TrimEnd('/');
                result.Add(new SiteDataBackend()
                {
                    Title = web.GetAttribute("Title"),
                    URL = url,
                    SubURL = url.StartsWith(m_SiteURL + "/", StringComparison.OrdinalIgnoreCase) ? url.Substring(m_SiteURL.Length + 1) : url
                });
            }
            return result;
        }

        #region Helpers

        /// <summary>
        /// The list item at path ("library/folders/name"), or null.
        /// </summary>
        private XmlElement FindItem(string listName, string path)
        {
            // FileRef is matched against the server-relative path, and the RecursiveAll scope also
            // finds folders and items inside subfolders. Only the first row is used.
            XmlElement items = Call("Lists", "GetListItems", Element("listName", listName) +
                "<query><Query><Where><Eq><FieldRef Name=\"FileRef\" /><Value Type=\"Text\">" + Escape(ServerRelative(path)) + "</Value></Eq></Where></Query></query>" +
                "<queryOptions><QueryOptions><ViewAttributes Scope=\"RecursiveAll\" /></QueryOptions></queryOptions>");
            foreach (XmlNode row in items.GetElementsByTagName("row", "#RowsetSchema"))
            {
                return (XmlElement)row;
            }
            return null;
        }

        private static bool IsFolder(XmlElement row)
        {
            // Only the end of the value is tested, so any ows_FSObjType value ending in "1" counts
            // as a folder.
            return row.GetAttribute("ows_FSObjType").EndsWith("1");
        }

        private static bool IsTrue(string value)
        {
            return String.Equals(value, "TRUE", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// The list to send a call for a library or folder: the library's title where known.
        /// </summary>
        private string ListName(string folder)
        {
            // A known title is returned as given. Otherwise the path's first part is matched
            // exactly against the library folders: a title "Invoices Library" with folder
            // "Invoices" turns "Invoices/A" into "Invoices Library". An unknown first part is
            // returned unchanged.
            if (m_DocumentLibraries.ContainsKey(folder))
            {
                return folder;
            }
            string library = folder.Replace('\\', '/').Trim('/').Split('/')[0];
            int index = m_DocumentLibraries.IndexOfValue(library);
            return index >= 0 ? m_DocumentLibraries.Keys[index] : library;
        }

        /// <summary>
        /// "/sites/x/Shared Documents/Forms/AllItems.aspx" of site "/sites/x" gives "Shared Documents".
        /// </summary>
        private string LibraryUrl(string defaultViewUrl)
        {
            // defaultViewUrl must start with the site's server-relative path, or Substring throws.
            // Without "/Forms/" the last segment is dropped, so "Docs/AllItems.aspx" gives "Docs",
            // and a value with no '/' gives an empty string.
            string path = defaultViewUrl.Substring(ServerRelative(String.Empty).Length).Trim('/');
            int forms = path.IndexOf("/Forms/", StringComparison.OrdinalIgnoreCase);
            return forms >= 0 ? path.Substring(0, forms) : path.Substring(0, Math.Max(0, path.LastIndexOf('/')));
        }

        private string ServerRelative(string path)
        {
            // m_SiteURL must be an absolute URL for the Uri constructor. The path is unescaped, so
            // "%20" becomes a space, and the trailing '/' is trimmed, so an empty path gives
            // "/sites/x" for site ".../sites/x".
            return (Uri.UnescapeDataString(new Uri(m_SiteURL + "/").AbsolutePath) + path).TrimEnd('/');
        }

        private static string FieldInformation(string name, string type, string value)
        {
            return "<FieldInformation Type=\"" + type + "\" InternalName=\"" + Escape(name) + "\" DisplayName=\"" + Escape(name) + "\" Value=\"" + Escape(value) + "\" />";
        }

        private static string Element(string name, string value)
        {
            return "<" + name + ">" + Escape(value) + "</" + name + ">";
        }

        private static string Escape(string value)
        {
            // SecurityElement.Escape replaces <, >, &, " and ' with entities, and null becomes an
            // empty string.
            return System.Security.SecurityElement.Escape(value ?? String.Empty);
        }

        /// <summary>
        /// Posts one SOAP call to the site's service and returns its response element.
        /// </summary>
        private XmlElement Call(string service, string method, string parameters)
        {
            // The parameters are inserted without escaping, so callers pass them already built by
            // Element, FieldInformation or Escape.
            string envelope = "<?xml version=\"1.0\" encoding=\"utf-8\"?>" +
                "<soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body>" +
                "<" + method + " xmlns=\"" + SoapNamespace + "\">" + parameters + "</" + method + ">" +
                "</soap:Body></soap:Envelope>";
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(m_SiteURL + "/_vti_bin/" + service + ".asmx");
            request.Method = "POST";
            request.ContentType = "text/xml; charset=utf-8";
            request.Headers.Add("SOAPAction", "\"" + SoapNamespace + method + "\"");
            request.Credentials = m_Credentials;
            // PreAuthenticate lets the request send credentials without waiting for a challenge.
            request.PreAuthenticate = true;
            XmlDocument response = new XmlDocument();
            try
            {
                byte[] body = Encoding.UTF8.GetBytes(envelope);
                using (Stream stream = request.GetRequestStream())
                {
                    stream.Write(body, 0, body.Length);
                }
                using (WebResponse webResponse = request.GetResponse())
                using (Stream stream = webResponse.GetResponseStream())
                {
                    response.Load(stream);
                }
            }
            catch (WebException ex)
            {
                HttpWebResponse errorResponse = ex.Response as HttpWebResponse;
                // No HTTP response at all, such as a failed connection, is reported the same way
                // as a 404: the site is treated as not found.
                if (errorResponse == null || errorResponse.StatusCode == HttpStatusCode.NotFound)
                {
                    throw new SPSiteNotFoundException(ex);
                }
                if (errorResponse.StatusCode == HttpStatusCode.Unauthorized)
                {
                    throw new SPUnauthorizeException(ex);
                }
                if (errorResponse.StatusCode == HttpStatusCode.ServiceUnavailable)
                {
                    throw new SPServiceUnavailableException(ex);
                }
                // Any other status uses the SOAP fault text when one can be read, and otherwise a
                // generic message.
                throw new Exception(FaultText(errorResponse) ?? Resources.Error_WebServiceFailure, ex);
            }
            catch (XmlException ex)
            {
                throw new Exception(Resources.Error_WSResultParsingFailure, ex);
            }
            XmlNodeList results = response.GetElementsByTagName(method + "Response", SoapNamespace);
            // A body without the method's Response element is treated as a parse failure.
            if (results.Count == 0)
            {
                throw new Exception(Resources.Error_WSResultParsingFailure);
            }
            return (XmlElement)results[0];
        }

        /// <summary>
        /// The error text of a SOAP fault, or null.
        /// </summary>
        private static string FaultText(WebResponse response)
        {
            // Only XML errors give null; other errors while reading the stream propagate to Call's
            // caller.
            try
            {
                XmlDocument fault = new XmlDocument();
                using (Stream stream = response.GetResponseStream())
                {
                    fault.Load(stream);
                }
                XmlNodeList text = fault.GetElementsByTagName("errorstring", SoapNamespace);
                return text.Count > 0 ? text[0].InnerText : null;
            }
            catch (XmlException)
            {
                return null;
            }
        }

        #endregion
    }
}
