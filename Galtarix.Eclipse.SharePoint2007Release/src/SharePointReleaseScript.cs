/*
 * Releases each multi-page document of a batch to a SharePoint document library. StartRelease
 * picks the output converter and records each index field's format and default pattern by label.
 * StartBatch resolves the placeholders found in the root URL for every document of the batch.
 * Release(IDocument) then converts one document to a temporary file, chooses the site settings for
 * its resolved URL, turns index values into SharePoint property values and uploads the file.
 * Release depends on state left by the earlier calls: the converter from StartRelease, and mc and
 * indexValuesMatch from StartBatch.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Reflection;

using Galtarix.Eclipse.Base;
using Galtarix.Eclipse.Release.SharePoint;
using Galtarix.Eclipse.SharePoint2007Release.Properties;
using System.Xml;
using System.Text.RegularExpressions;
using Galtarix.VRS.UI.Common.Tools;
using System.Globalization;
using System.Threading;



namespace Galtarix.Eclipse.SharePoint2007Release
{
    /// <summary>
    /// Cancel and progress reporting are passed through to the document output converter chosen in
    /// StartRelease.
    /// </summary>
    public class SharePointReleaseScript : IReleaseScript2, ICancelable, IProgressSupport
    {
        private ReleaseSettings m_Settings = new ReleaseSettings();
        private SharePointConnector m_connector = null;
        /// <summary>
        /// Built again in each StartBatch from Resources.PatternRootURL, ignoring case; mc holds
        /// its matches in m_Settings.RootURL, and each match is a placeholder that Release replaces
        /// per document.
        /// </summary>
        private Regex ElementsMask;
        private MatchCollection mc;
        private Dictionary<string, string> formatingDict = new Dictionary<string, string>();
        private Dictionary<string, string> defaultPatternDict = new Dictionary<string, string>();
        /// <summary>
        /// Maps a document number to a list that maps each placeholder's text to the value computed
        /// for that document; filled by StartBatch and read by Release.
        /// </summary>
        private SortedList<int, SortedList<string, string>> indexValuesMatch = null;
        private string m_BatchName;

        private IDocumentOutputConverter m_DocumentOutputConverter = null;
        // delete queries of already released documents, used to remove them again if a later upload fails.
        private List<XmlElement> m_exportedDocuments = new List<XmlElement>();


        #region IReleaseScript2 Members

        static readonly Guid m_Id = new Guid("{EBC7ED66-99F2-44e2-AE0E-B65B23FAB6CB}");
        public Guid Id
        {
            get {return m_Id;}
        }

        public string Name
        {
            get { return Resources.ScriptName; }
        }

        public string Description
        {
            get { return Resources.ScriptDescription; }
        }

        public ReleaseMode WorkingMode
        {
            get { return ReleaseMode.MultiPage; }
        }

        public bool IsSupported(ReleaseMode mode)
        {
            return (mode == ReleaseMode.MultiPage);
        }

        /// <summary>
        /// Forwards with a null licenseData, which the four-argument overload never reads.
        /// </summary>
        public object StartRelease(IList<IExporter> exporters, IIndexField[] indexFields, IDictionary<string, string> releaseData)
        {
            return this.StartRelease(exporters, indexFields, releaseData, null);
        }

        public object StartRelease(IList<IExporter> exporters, IIndexField[] indexFields, IDictionary<string, string> releaseData, IApplication licenseData)
        {
            // The converter is looked up among the exporters by the image file type id in the
            // settings. A null result only throws after the two dictionaries below have been
            // refilled.
            m_DocumentOutputConverter = Utilities.Locate<IDocumentOutputConverter>(exporters, m_Settings.Images_FileTypeId);
            // Clearing first lets StartRelease run again on the same instance, because
            // Dictionary.Add throws on a key that is already present. Fields with an empty label
            // are skipped, but two fields with the same label would still throw ArgumentException.
            formatingDict.Clear();
            defaultPatternDict.Clear();

            foreach (IIndexField indexField in indexFields)
            {
                if (!String.IsNullOrEmpty(indexField.Label))
                {
                    if (!String.IsNullOrEmpty(indexField.Format))
                    {
                        formatingDict.Add(indexField.Label, indexField.Format);
                    }

                    if (!String.IsNullOrEmpty(indexField.Default))
                    {
                        defaultPatternDict.Add(indexField.Label, indexField.Default);
                    }
                }
            }

            if (m_DocumentOutputConverter == null)
            {
                throw new Exception(Resources.Error_ConverterNotFound);
            }
            // Removing the handler before adding it keeps exactly one subscription if StartRelease
            // is called twice; removing a handler that is not attached has no effect.
            if (m_DocumentOutputConverter is IProgressSupport)
            {
                (m_DocumentOutputConverter as IProgressSupport).ProgressChanged -= new EventHandler<ProgressChangedEventArgs>(ConverterProgressChanged);
                (m_DocumentOutputConverter as IProgressSupport).ProgressChanged += new EventHandler<ProgressChangedEventArgs>(ConverterProgressChanged);
            }
            return null;
        }

        public object StartBatch(IBatch batch)
        {
            m_BatchName = batch.Name;
            // Emptied per batch, so a later rollback only covers documents uploaded in this batch.
            m_exportedDocuments.Clear();
            ElementsMask = new Regex(Resources.PatternRootURL, RegexOptions.IgnoreCase);
            mc = ElementsMask.Matches(m_Settings.RootURL);
            indexValuesMatch = new SortedList<int, SortedList<string, string>>();
            // Documents are numbered from 1 here, while their index values are read from 0.
            for (int i = 1; i <= batch.DocumentCount; i++)
            {
                IDocument currentDocument = batch.GetDocument(i);

                string[] documentIndexData = new string[currentDocument.IndexDataCount];
                for (int j = 0; j < currentDocument.IndexDataCount; j++)
                {
                    documentIndexData[j] = currentDocument.GetIndexDataValue(j);
                }

                SortedList<string, string> valuesMatch = new SortedList<string, string>();
                foreach (Match match in mc)
                {
                    // The placeholder text itself is given to CalculateDefaultName as a naming
                    // pattern, together with the batch name, document number and index data. An
                    // empty result throws, stopping the batch before any document is uploaded. A
                    // placeholder that occurs twice in the URL is stored once.
                    String subUrl = DefaultName.CalculateDefaultName(match.ToString(), m_BatchName, currentDocument.Number, String.Empty, documentIndexData, false);
                    if (!valuesMatch.ContainsKey(match.ToString()))
                        valuesMatch.Add(match.ToString(), subUrl);

                    if (String.IsNullOrEmpty(subUrl))
                    {
                        throw new Exception(Resources.Error_InvalidIndexValues);
                    }
                }
                // Keyed by document number; SortedList.Add throws if two documents of the batch
                // have the same number.
                indexValuesMatch.Add(currentDocument.Number, valuesMatch);

            }

            return null;
        }


        
        public void Release(IDocument doc)
        {
            // A document without pages is skipped: no upload, no delete query and no progress
            // event.
            if (doc.PageCount == 0)
            { //if document doesn't contain any pages, nothing to do
                return;
            }

            string[] documentIndexData = new string[doc.IndexDataCount];
            for (int i = 0; i < doc.IndexDataCount; i++)
            {
                documentIndexData[i] = doc.GetIndexDataValue(i);
            }

            string strTmpFileName = String.Empty;

            // Start - Support Image Only Files
            bool bCheckTheInterface = false;
            // Only the first page is checked. If it implements IPageEx and has an InputFileName
            // property, that name is passed to CalculateDefaultName for the file name. A page
            // without IPageEx makes the cast throw InvalidCastException, which is swallowed and
            // leaves the flag false.
            IPage pg = doc.GetPage(1);
            if (pg != null)
            {
                try
                {
                    IPageEx ipg = (IPageEx)pg;
                    bCheckTheInterface = (ipg == null) ? false : true;
                }
                catch { } 
                if (bCheckTheInterface && (pg as IPageEx).Properties.ContainsKey("InputFileName"))
                    strTmpFileName = (pg as IPageEx).Properties["InputFileName"];
            }
            // End - Support Image Only Files

            // other rules (beside SubURL) specify file name
            string SubURL = m_Settings.RootURL;
            // Each placeholder in the root URL is replaced by the value StartBatch computed for
            // this document. The match text is used as the pattern argument of Regex.Replace.
            foreach (Match match in mc)
            {
                SortedList<string, string> valuesMatch;
                string subValue;
                indexValuesMatch.TryGetValue(doc.Number, out valuesMatch);
                valuesMatch.TryGetValue(match.ToString(), out subValue);
                SubURL = Regex.Replace(SubURL, match.ToString(), subValue);
            }
            
            // Settings for the resolved URL are used if they exist; otherwise the default site's
            // settings for that URL are used.
            SiteSetting setting = m_Settings.GetSiteSetting(SubURL) ?? m_Settings.GetSettingOfDefaultSite(SubURL);
            // A connector is created for every document from the chosen site's URL. The stored
            // password is decrypted only when the Encrypted flag is set.
            m_connector = ConnectorFactory.CreateConnector(setting.SharePointURL, 
                                             m_Settings.SharePointUsername,
                                             m_Settings.Encrypted ? AesCryptoUtils.DecryptText(m_Settings.SharePointPassword) : m_Settings.SharePointPassword,
                                             m_Settings.SharePointDomain,
                                             true);

            // The name comes from the site's file name pattern. If it ends in a slash, Trim
            // removes slashes from both ends, so "A/B/" becomes "A/B". The converter's extension
            // is then appended, giving "A/B.pdf" for an extension of "pdf".
            string fileName = DefaultName.CalculateDefaultName(setting.DocumentFileName, m_BatchName, doc.Number, strTmpFileName, documentIndexData, false);

            if (fileName != null &&
                fileName.EndsWith("/"))
            {
                fileName = fileName.Trim(new char[] { '/' });
            }
            fileName = fileName + "." + m_DocumentOutputConverter.DefaultExtension;

            // The temporary file has a new GUID as its name and no extension; the finally block
            // below deletes it.
            string documentPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            m_DocumentOutputConverter.Convert(doc, documentPath);
            // If the configured folder is a key in the connector's DocumentLibraries, the mapped
            // value is used; otherwise the folder name is used as it stands. The file name is then
            // appended after a "/".
            string destinationFolder = String.Format("{0}/{1}", 
                m_connector.DocumentLibraries.ContainsKey(setting.Images_SharePointFolder)? m_connector.DocumentLibraries[setting.Images_SharePointFolder] : setting.Images_SharePointFolder,
                fileName);

            // Keyed by SharePoint field name, each value is the index data selected by that
            // field's EclipseValue.
            SortedList<string, string> docProperties = new SortedList<string, string>();
            foreach (KeyValuePair<string, SiteSetting.FieldInfo> pair in setting.DocProperties)
            {
                docProperties.Add(pair.Key, doc.GetIndexDataValue(pair.Value.EclipseValue));
            }

            // Content type fields are fetched only when the content type has an ID. Without them,
            // every property value is sent exactly as it was read from the index data.
            SortedList<string, Field> contentTypeFields = null;
            if (m_connector != null)
                if (!String.IsNullOrEmpty(setting.ContentType.ID))
                {
                    contentTypeFields = m_connector.GetContentTypeFieldsByName(setting.Images_SharePointFolder, setting.ContentType.Name);
                }
            if (contentTypeFields != null && contentTypeFields.Count > 0)
            {
                foreach (string key in contentTypeFields.Keys)
                {
                    if (docProperties.Keys.Contains(key))
                    {
                        Field curField = contentTypeFields[key];
                        // User fields get the "id;#value" form with -1 as id. A single user "u1"
                        // becomes "-1;#u1". For a multi-user field "u1;u2", the value is split on
                        // ";" with empty entries dropped and becomes "-1;#u1;#-1;#u2". Empty
                        // values are left unchanged.
                        if ((curField.Type.ToUpper().Equals("USER")) ||
                             (curField.Type.ToUpper().Equals("USERMULTI")))
                        {
                            if (!String.IsNullOrEmpty(docProperties[key]))
                            {
                                if (curField.Type.ToUpper().Equals("USER"))
                                {
                                    docProperties[key] = "-1;#" + docProperties[key];
                                }
                                else
                                {
                                    string[] valueArr = docProperties[key].Split(new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries);
                                    string newStr = String.Empty;
                                    foreach (string strValue in valueArr)
                                    {
                                        if (String.IsNullOrEmpty(newStr))
                                        {
                                            newStr = newStr + "-1;#" + strValue;
                                        }
                                        else
                                        {
                                            newStr = newStr + ";#" + "-1;#" + strValue;
                                        }
                                    }
                                    docProperties[key] = newStr;
                                }
                            }
                        }
                        // Dates are parsed with the index field's format first, then with its
                        // default pattern, then by the current culture adjusted to UTC. The
                        // dictionaries are keyed by index field label and are looked up with the
                        // field's EclipseValue. If every attempt fails, the original value is
                        // kept.
                        if (curField.Type.ToUpper().Equals("DATETIME"))
                        {
                            string newStr = String.Empty;
                            DateTime outDateTime = new DateTime();
                            if (!String.IsNullOrEmpty(setting.DocProperties[key].EclipseValue))
                            {
                                if (formatingDict.ContainsKey(setting.DocProperties[key].EclipseValue))
                                {
                                    newStr = DateTimeHelper.ParseToServerString(docProperties[key], formatingDict[setting.DocProperties[key].EclipseValue]);
                                }

                                if (String.IsNullOrEmpty(newStr))
                                {
                                    if (defaultPatternDict.ContainsKey(setting.DocProperties[key].EclipseValue))
                                    {
                                        newStr = DateTimeHelper.ParseToServerString(docProperties[key], defaultPatternDict[setting.DocProperties[key].EclipseValue]);
                                    }
                                }

                                if (String.IsNullOrEmpty(newStr))
                                {
                                    try
                                    {
                                        outDateTime = DateTime.Parse(docProperties[key],
                                                 CultureInfo.CurrentCulture,
                                                 DateTimeStyles.AdjustToUniversal);
                                        newStr = DateTimeHelper.ParseToServerString(outDateTime);
                                    }
                                    catch (System.ArgumentNullException aNullExc)
                                    {
                                        newStr = String.Empty;
                                    }
                                    catch (System.FormatException aFormatExc)
                                    {
                                        newStr = String.Empty;
                                    }
                                }
                            }
                            if (!String.IsNullOrEmpty(newStr))
                            {
                                docProperties[key] = newStr;
                            }
                        }
                    }
                }
            }

            try
            {
                string uniqueFileName = String.Empty;
                string createdDocumentId = m_connector.CreateDocument(destinationFolder.Replace('\\', '/'), documentPath, setting.ContentType.Name, docProperties, out uniqueFileName);
                // A delete query is recorded only when a content type name is set and the call
                // returned a non-empty document id; only recorded documents can be removed by the
                // rollback below.
                if (!String.IsNullOrEmpty(setting.ContentType.Name) && String.Empty != createdDocumentId)
                {
                    XmlElement presentationElement = SharePointConnector.BuildCAMLDeleteQuery(createdDocumentId, uniqueFileName, setting.ContentType.Name, docProperties);
                    m_exportedDocuments.Add(presentationElement);
                }
                // Raised after each successful upload, with 1 as the first argument and the page
                // count as the second.
                if (ProgressChanged != null)
                    ProgressChanged(this, new ProgressChangedEventArgs(1, doc.PageCount));
            }
            catch
            {
                //if unsuccessful, delete those that were a part of operation.
                destinationFolder = destinationFolder.Replace('\\', '/').Trim(new char[] { '/' });
                // The library name is the first path segment before the file name. "Lib/Sub/f.pdf"
                // gives tempStr "Lib/Sub" and docLib "Lib"; "Lib/f.pdf" gives "Lib"; "f.pdf" gives
                // an empty string.
                int siteIndex = destinationFolder.LastIndexOf('/');
                string tempStr = siteIndex > 0 ? destinationFolder.Substring(0, siteIndex) : String.Empty;
                int docLibIndex = tempStr.IndexOf('/');
                string docLib = docLibIndex > 0 ? tempStr.Substring(0, docLibIndex) : tempStr;
                // The recorded queries build up across every document released in the current
                // batch, so the rollback reaches earlier documents of this batch too, not just this one.
                m_connector.DeleteFiles(docLib, m_exportedDocuments);

                // Rethrows the original exception after the rollback, so the caller still sees the
                // failure.
                throw;
            }
            finally
            {
                // Runs whether the upload succeeds or throws.
                if (File.Exists(documentPath))
                {
                    File.Delete(documentPath);
                }
            }
        }

        public object StartDocument(IDocument doc)
        {
            return null;
        }

        /// <summary>
        /// Pages should not be released as documents. But if script can release pages, please specify it accordingly.
        /// </summary>
        public void Release(IPage page)
        {
        }

        public void EndDocument(IDocument doc, object handle, ReleaseResult result)
        {
        }

        public void EndBatch(IBatch batch, object handle, ReleaseResult result)
        {
        }

        public void EndRelease(object handle, ReleaseResult result)
        {
            // Detaches the handler attached in StartRelease, then clears the connectors held by
            // ConnectorFactory.
            if (m_DocumentOutputConverter is IProgressSupport)
            {
                (m_DocumentOutputConverter as IProgressSupport).ProgressChanged -= new EventHandler<ProgressChangedEventArgs>(ConverterProgressChanged);
            }
            ConnectorFactory.ClearConnector();
        }

        /// <summary>
        /// Call it to serialize script settings into specified stream. Eclipse uses it to save settings to a file.
        /// </summary>
        public void SerializeSettings(Stream output)
        {
            // BeforeSerialize is called before writing, so the settings are prepared before they
            // are stored.
            m_Settings.BeforeSerialize();
            Serialization.Write<ReleaseSettings>(output, m_Settings);
        }

        public void DeserializeSettings(Stream input)
        {
            try
            {
                // A null result or any exception while reading leaves fresh default settings in
                // place instead of failing.
                m_Settings = Serialization.Read<ReleaseSettings>(input) ?? new ReleaseSettings();
                m_Settings.AfterDeserialize();
            }
            catch (Exception)
            {
                m_Settings = new ReleaseSettings();
            }
        }

        /// <summary>
        /// Reads the current document and page numbers from releaseData, using empty strings if
        /// they are absent. If the saved language differs from the UI culture, each site's file
        /// name pattern is converted from the saved language, and Language is updated so the
        /// conversion runs only once. The settings are replaced only when the form closes with OK.
        /// </summary>
        public void Setup(IList<IExporter> exporters, IIndexField[] indexFields, IDictionary<string, string> releaseData)
        {
            // get current document and page numbers from releaseData
            string currDocNum = string.Empty;
            string currPageNum = string.Empty;

            if (releaseData.ContainsKey("CurrentDocumentNumber"))
            {
                currDocNum = releaseData["CurrentDocumentNumber"];
            }

            if (releaseData.ContainsKey("CurrentPageNumber"))
            {
                currPageNum = releaseData["CurrentPageNumber"];
            }

            // Convert Default Field to Current UI Culture
            if (!string.IsNullOrEmpty(m_Settings.Language) &&
                m_Settings.Language != System.Threading.Thread.CurrentThread.CurrentUICulture.Name)
            {
                foreach (SiteSetting site in m_Settings.SiteSettings)
                {
                    site.DocumentFileName = FormatLanguagesManager.GetInstance(DefaultIndexValue.DefaultAvailableValues).ConvertDefaultToCurrentLanguage(site.DocumentFileName, m_Settings.Language);
                }

                m_Settings.Language = System.Threading.Thread.CurrentThread.CurrentUICulture.Name;
            }

            using (ReleaseSetupForm form = new ReleaseSetupForm())
            {
                form.InitializeForm(exporters, indexFields, m_Settings, currDocNum, currPageNum);
                System.Windows.Forms.DialogResult result = form.ShowDialog();
                if (result == System.Windows.Forms.DialogResult.OK)
                {
                    m_Settings = form.SaveCurrentReleaseSetting();
                }
            }
        }

        /// <summary>
        /// Works like the other Setup overload but also gives the form the documents of the batch
        /// named in releaseData. The documents are read from 1 to DocumentCount, and the list stays
        /// null if there is no batch name, the batch is not found or it has no documents.
        /// </summary>
        public void Setup(IList<IExporter> exporters, IJob job, IDictionary<string, string> releaseData, IApplication licenseData)
        {
            // get current document and page numbers from releaseData
            string currDocNum = string.Empty;
            string currPageNum = string.Empty;

            List<IDocument> documents = null;

            if (releaseData.ContainsKey("CurrentBatchName"))
            {
                IBatch currentBatch = job.GetBatch(releaseData["CurrentBatchName"]);
                if ((currentBatch != null) && (currentBatch.DocumentCount > 0))
                {
                    documents = new List<IDocument>();
                    for (int i = 1; i <= currentBatch.DocumentCount; i++)
                    {
                        IDocument currentDocument = currentBatch.GetDocument(i);
                        documents.Add(currentDocument);
                    }
                }
            }

            if (releaseData.ContainsKey("CurrentDocumentNumber"))
            {
                currDocNum = releaseData["CurrentDocumentNumber"];
            }

            if (releaseData.ContainsKey("CurrentPageNumber"))
            {
                currPageNum = releaseData["CurrentPageNumber"];
            }

            // Convert Default Field to Current UI Culture
            if (!string.IsNullOrEmpty(m_Settings.Language) &&
                m_Settings.Language != System.Threading.Thread.CurrentThread.CurrentUICulture.Name)
            {
                foreach (SiteSetting site in m_Settings.SiteSettings)
                {
                    site.DocumentFileName = FormatLanguagesManager.GetInstance(DefaultIndexValue.DefaultAvailableValues).ConvertDefaultToCurrentLanguage(site.DocumentFileName, m_Settings.Language);
                }

                m_Settings.Language = System.Threading.Thread.CurrentThread.CurrentUICulture.Name;
            }

            using (ReleaseSetupForm form = new ReleaseSetupForm())
            {
                form.InitializeForm(exporters, job.IndexFields, m_Settings, documents, currDocNum, currPageNum);
                System.Windows.Forms.DialogResult result = form.ShowDialog();
                if (result == System.Windows.Forms.DialogResult.OK)
                {
                    m_Settings = form.SaveCurrentReleaseSetting();
                }
            }
        } 

        public void CustomizeSettings(IList<IExporter> exporters, IJob job, IApplication licenseData)
        {
        }

        #endregion


        #region ICancelable members

        /// <summary>
        /// Only the converter is told to stop, and only when it implements ICancelable.
        /// </summary>
        public void Cancel()
        {
            if (m_DocumentOutputConverter is ICancelable)
            {
                (m_DocumentOutputConverter as ICancelable).Cancel();
            }
        }

        #endregion

        #region IProgressSupport members

        public event EventHandler<ProgressChangedEventArgs> ProgressChanged;

        /// <summary>
        /// Converter progress is scaled to 95 percent of its value, so 80 is reported as 76. The
        /// files-done count is passed on unchanged, and this instance is given as the sender.
        /// </summary>
        private void ConverterProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (ProgressChanged != null)
                ProgressChanged(this, new ProgressChangedEventArgs(e.Percent*0.95, e.FilesDone));
        }
        #endregion
    }
}
