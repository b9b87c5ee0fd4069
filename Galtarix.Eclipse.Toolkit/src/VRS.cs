/*
 * Starts and supervises a pool of external VrsServer processes and exchanges image-processing work
 * with them over a .NET Remoting IPC channel whose names are built from the current process id.
 * SendSheet fills in missing DPI settings and enqueues a VrsRequest on the shared VrsQueue;
 * ReceiveResponse then blocks for the matching VrsResponse, repairs or sanitizes its XML in
 * AdjustResponse, and parses each page element into a VrsResults that it assigns to the sheet's
 * pages in order. Classifier responses skip the XML path and are split on colons instead. The
 * queue holds delegates back into this class, which it uses to check whether a pid belongs to a
 * launched server, to notice exited servers and to run RestartServer. A string extension decides
 * whether annotation and barcode text is Base64-encoded UTF-8 or plain text.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using System.Diagnostics;
using System.Windows.Forms;
using System.Runtime.Remoting;
using System.Runtime.Serialization.Formatters;
using System.Security.Principal;
using System.Text.RegularExpressions;
using System.Xml;
using ZalnoNo;
using Galtarix.Eclipse.Toolkit.Pages;
using Galtarix.Eclipse.Toolkit.Storage;
using System.Threading;
namespace Galtarix.Eclipse.Toolkit
{
    /// <summary>
    /// A single instance is created lazily through Instance. The constructor registers an IPC
    /// channel with exclusiveAddressUse on a port name derived from the process id, so a second
    /// instance in the same process would collide with the first one's channel.
    /// </summary>
    public class VRS
    {

        #region Data Members

        /// <summary>
        /// Passed into every VrsRequest built by SendSheet. It starts empty and changes only
        /// through Profile.
        /// </summary>
        private string m_profile = string.Empty;
        /// <summary>
        /// Assigned only inside the Instance getter, under sm_oLock.
        /// </summary>
        private static VRS m_Instance = null;
        /// <summary>
        /// Shared by the Instance getter and RestartServer, so relaunching servers and creating the
        /// singleton never run at the same time.
        /// </summary>
        private static object sm_oLock = new object();
        /// <summary>
        /// Holds one slot per server, allocated on the first StartServers call. A slot stays null
        /// when all three launch attempts for it failed.
        /// </summary>
        private Process[] m_vrsServers = null;
        /// <summary>
        /// Fixed on the first StartServers call. Every loop in this class bounds itself with this
        /// count rather than with the array length.
        /// </summary>
        private int m_numVrsServers = 0;

        /// <summary>
        /// Read only while the first StartServers sizes the pool, so changing it after the
        /// singleton exists does not change the number of servers.
        /// </summary>
        private static bool m_limitOneInstance = false;

        /// <summary>
        /// Makes the port and service names unique per host process, and is passed as the first
        /// command-line argument to each server.
        /// </summary>
        private string m_strPid = null;
        /// <summary>
        /// Built once in the constructor; every launch and relaunch uses this same command line.
        /// </summary>
        private string m_VrsServerArgs;
        /// <summary>
        /// Registry key read for the install Path and for the VrsServers count.
        /// </summary>
        private string m_CatSWGaltarixCondor;
        /// <summary>
        /// Checked with File.Exists before any server is launched.
        /// </summary>
        private string m_VrsServerPath = String.Empty;
        private object m_lock = new object();
        private VrsQueue m_vrsQueue;
        /// <summary>
        /// The channel address handed to each server on its command line.
        /// </summary>
        private string m_url;
        /// <summary>
        /// False during the constructor's own StartServers call, which sizes and fills the pool;
        /// set true afterwards, so later calls only relaunch slots that are empty or whose process
        /// has exited.
        /// </summary>
        private bool m_bStartServerOnce;

        #endregion 


        #region Singleton Constructor / Destructor

        /// <summary>
        /// Constructor
        /// </summary>
        private VRS()
        {
            // Captured first because the port name, service name and server arguments are all
            // derived from it.
            m_strPid = Process.GetCurrentProcess().Id.ToString();

            // The following raises the net service methods execution to a higher priority
            // so as to not get "stuck" at a lower priority and not give satisfactory performance. 
            Process.GetCurrentProcess().PriorityClass = ProcessPriorityClass.AboveNormal;

            // Create an Ipc channel for inter-process communication. 

            // Create Srever formatter sink
            BinaryServerFormatterSinkProvider oServerProvider = new BinaryServerFormatterSinkProvider();
            // Full lets the server-side binary formatter deserialize any serializable type, not
            // only the reduced set allowed at the Low level.
            oServerProvider.TypeFilterLevel = TypeFilterLevel.Full;

            // Create Client formatter sink
            BinaryClientFormatterSinkProvider oClientProvider = new BinaryClientFormatterSinkProvider();

            string portName = "PortVrs" + m_strPid;
            string serviceName = "VrsQueue" + m_strPid;
            m_url = "ipc://" + portName + "/" + serviceName;

            // Register Channel
            Hashtable properties = new Hashtable();


            // The channel listens on a named pipe with this name.
            properties["portName"] = portName;
            // Only processes running under the current account (such as the VrsServer instances launched below) may connect.
            properties["authorizedGroup"] = WindowsIdentity.GetCurrent().Name;
            // With exclusive use, registering a second channel under the same port name fails
            // instead of sharing the pipe.
            properties["exclusiveAddressUse"] = true;

            // The client sink formats outgoing calls and the server sink handles incoming ones;
            // RegisterChannel is then called with ensureSecurity set to false.
            IpcChannel oIpcChannel = new IpcChannel(properties, oClientProvider, oServerProvider);
            ChannelServices.RegisterChannel(oIpcChannel, false);

            // Register remote object type.
            RemotingConfiguration.RegisterWellKnownServiceType(
                typeof(VrsQueueRemote),
                serviceName,
                WellKnownObjectMode.Singleton);

            // Create VrsQueue console object
            m_vrsQueue = new VrsQueue();
            // The queue calls back through these three delegates: to relaunch exited servers, to
            // check whether a pid is one of the launched servers, and to test whether any server
            // has exited. They are set before StartServers runs.
            m_vrsQueue.ServerRestart = RestartServer;
            m_vrsQueue.IsActiveServer = IsActiveVrsServer;
            m_vrsQueue.ServerExited = VrsServerExited;
            
            // Read from the VRSQUEUECAPACITY registry value, with the queue's current
            // RequestQueueCapacity passed in as the default.
            int maxCapacity;
            try
            {
                const string k_szRegistryPath = "KFXREGISTRY\\Registry\\HKEY_LOCAL_MACHINE\\Software\\Galtarix\\Galtarix Express";
                KCIOConfigParam.GetConfigParamInt(k_szRegistryPath, "VRSQUEUECAPACITY", out maxCapacity, m_vrsQueue.RequestQueueCapacity);
            }
            catch (MiveZa.Exception.KCIOException)
            {   //in the case that registry setting is improperly configured, use the default for the Queue size.
                // A KCIOException while reading the setting falls back to the queue's existing
                // capacity instead of failing construction.
                maxCapacity = m_vrsQueue.RequestQueueCapacity;
            }
            // The same value is used for both capacities, so the response list can hold as many
            // entries as the request queue.
            m_vrsQueue.RequestQueueCapacity = maxCapacity;
            m_vrsQueue.ResponseListCapacity = maxCapacity;
            if (ToolkitManager.LoggingEnabled)
                ToolkitManager.LogAppend(string.Format("VrsQueue settings: RequestQueueCapacity = {0}, ResponseListCapacity = {1}",
                    m_vrsQueue.RequestQueueCapacity, m_vrsQueue.ResponseListCapacity));
            
            // A CallerId of "7" gives "/id7 " with a trailing space, which separates it from the
            // next argument. An empty CallerId adds nothing.
            string callerIdOption = ToolkitManager.CallerId.Length > 0 ? ("/id" + ToolkitManager.CallerId + " ") : string.Empty;
            
            // The folder is wrapped in quotes so that a path with spaces stays a single argument,
            // for example /log"C:\My Logs" followed by a space. A null or empty folder adds
            // nothing.
            string logFolderOption = ToolkitManager.LogFolder!=null && ToolkitManager.LogFolder.Length > 0 ? ("/log" + "\"" + ToolkitManager.LogFolder + "\" ") : string.Empty;
            
            m_VrsServerArgs = m_strPid + " " + callerIdOption + logFolderOption + m_url;

            // Get the registry setting for the number of VRS servers
            m_CatSWGaltarixCondor = "KFXREGISTRY\\Registry\\HKEY_LOCAL_MACHINE\\Software\\Galtarix\\Condor";

            // Launch the VrsServer
            KCIOConfigParam.GetConfigParamStr(m_CatSWGaltarixCondor, "Path", out string szPathToCondor);
            // The executable is expected in the bin folder under the installation Path read from
            // the registry.
            m_VrsServerPath = Path.Combine(szPathToCondor, "bin", "VrsServer.exe");

            // A missing executable shows a message box and then throws. Construction does not
            // complete, so m_Instance stays null.
            if (!File.Exists(m_VrsServerPath))
            {
                ToolkitMessageBox.Show(Resources.VrsServerNotFoundError, ToolkitManager.ApplicationName);
                throw new FileNotFoundException(string.Format(Resources.VrsServerNotFoundError, m_VrsServerPath));
            }
            // The first call runs while m_bStartServerOnce is still false, so it takes the branch
            // that sizes the pool; the flag is set right after.
            StartServers();
            m_bStartServerOnce = true;
        }
        /// <summary>
        /// Scans the launched slots for a process with this id and skips null slots. It returns
        /// false before any server has been launched, because the count is still zero then.
        /// </summary>
        public bool IsActiveVrsServer(int pid)
        {
            for (int i = 0; i < m_numVrsServers; i++)
            {
                if (m_vrsServers[i] != null && m_vrsServers[i].Id == pid)
                    return true;
            }
            return false;
        }
        /// <summary>
        /// Runs in one of two modes, chosen by m_bStartServerOnce: the first call sizes and
        /// launches the whole pool, and later calls relaunch only empty or exited slots.
        /// </summary>
        public void StartServers()
        {
            int retry;
            // Relaunch mode: live servers are left untouched.
            if (m_bStartServerOnce)
            {
                for (int k = 0; k < m_numVrsServers; k++)
                {
                    bool lastServerExited = false;
                    if (m_vrsServers[k] != null)
                    {
                        // An exited process is disposed before its slot is refilled; the existing
                        // comment gives the reason.
                        if (m_vrsServers[k].HasExited)
                        {
                            //this Dispose() has to be called to avoid error thrown in VrsClean - You can't calls Start() on a terminated process object.
                            m_vrsServers[k].Dispose();
                            lastServerExited = true;
                        }
                    }

                    // A slot is relaunched both when its process exited and when it never started.
                    if (lastServerExited || m_vrsServers[k] == null)
                    {

                        // Up to three attempts, 100 ms apart. The first successful start reaches
                        // break; an exception is logged and leads to the next attempt.
                        for (retry = 0; retry < 3; retry++)
                        {
                            try
                            {
                                ToolkitManager.LogAppend(string.Format("Relaunching VRS Servers instance #{0}.", k));
                                m_vrsServers[k] = Process.Start(m_VrsServerPath, m_VrsServerArgs);
                                ToolkitManager.LogAppend("Relaunching instance completed.");
                            }
                            catch (Exception ex)
                            {
                                ToolkitManager.LogAppend("An error has occurred while relaunching VRS instance:");
                                ToolkitManager.LogAppend(ex.StackTrace);
                                Thread.Sleep(100);
                                continue;
                            }
                            break;
                        }
                    }

                }
            }
            else
            {
                // Requested pool size, taken from the VrsServers registry value.
                int numVrsServers = KCIOConfigParam.GetConfigParamInt(m_CatSWGaltarixCondor, "VrsServers");
                if (LimitOneInstance)
                {
                    m_numVrsServers = 1;
                }
                else
                {
                    // A positive registry value wins; zero or a negative value falls back to
                    // ToolkitManager.VrsProcessorCount.
                    m_numVrsServers = (numVrsServers > 0) ? numVrsServers : ToolkitManager.VrsProcessorCount;
                }

                // The pool always has at least one server, even if the fallback count is zero.
                if (m_numVrsServers < 1)
                {
                    m_numVrsServers = 1;
                }

                // The upper bound is twice the logical processor count. On a 4-processor machine,
                // a registry value of 20 gives 20, which is capped to 8, so eight servers are
                // launched.
                int k_cnMaxServers = 2 * DefaultVrsProcessorCount;    // No server should ever have
                // this many instances.
                if (m_numVrsServers > k_cnMaxServers)
                {
                    m_numVrsServers = k_cnMaxServers;
                }

                ToolkitManager.LogAppend(string.Format("Launching {0} VRS Servers", m_numVrsServers));
                // Allocated once, at the final clamped count; later calls reuse this array.
                m_vrsServers = new Process[m_numVrsServers];

                for (int i = 0; i < m_numVrsServers; i++)
                {
                    // Same policy as a relaunch: three attempts, 100 ms apart, keeping the first
                    // success.
                    for (retry = 0; retry < 3; retry++)
                    {
                        try
                        {
                            ToolkitManager.LogAppend(string.Format("Launching VRS Servers instance #{0}.", i));
                            m_vrsServers[i] = Process.Start(m_VrsServerPath, m_VrsServerArgs);
                            ToolkitManager.LogAppend("Launching instance completed.");
                        }
                        catch (Exception ex)
                        {
                            ToolkitManager.LogAppend(Resources.CannotLaunchVrsServerError);
                            ToolkitManager.LogAppend("An error has occurred while relaunching VRS instance:");
                            ToolkitManager.LogAppend(ex.StackTrace);
                            Thread.Sleep(100);
                            continue;
                        }
                        break;
                    }
                    // A slot that never started stays null. RestartServer, IsActiveVrsServer and
                    // VrsServerExited all skip null slots; only a later StartServers call in
                    // relaunch mode tries to fill them.
                    if (m_vrsServers[i] != null)
                        ToolkitManager.LogAppend(string.Format("{0} is process Id of VrsServer #{1}", m_vrsServers[i].Id, i));
                    else
                        ToolkitManager.LogAppend(string.Format("Unable to start VrsServer at instance #{0}.", i));
                }
            }
        }
        /// <summary>
        /// To use only when multiple VRS have to serve the same toolkit and process this nullify the benefit of multitask VRS
        /// </summary>
        public static bool LimitOneInstance
        { 
            // Only affects pool sizing if it is set before the first access to Instance.
            set { m_limitOneInstance = value; }
            get { return m_limitOneInstance; }
        
        }
        #endregion

        #region VRS Methods

        /// <summary>
        /// Sends the sheet to the instance of the VrsServer app for processing.
        /// This method does NOT WAIT for a response message from the VrsServer.
        /// </summary>
        /// <param name="sheet"></param>
        /// 
        public void SendSheet(Sheet sheet)
        {
            // A null sheet skips the DPI defaults but is still wrapped in a request and queued.
            if (sheet != null)
            {
                foreach (Page page in sheet.Pages)
                {
                    // Settings the caller left unset are filled from the master image's resolution
                    // before the request leaves the process.
                    ImageInfo inputInfo = page.MasterImage.ImageInfo;
                    // ScanDPI is set to the mean of the two resolutions: 200 horizontal and 300
                    // vertical give 250. An explicit zero is kept here, unlike the two settings
                    // below.
                    if (!page.VrsCmdSettings.ScanDPI.HasValue)
                        page.VrsCmdSettings.ScanDPI = (inputInfo.HorizontalDPI + inputInfo.VerticalDPI) / 2;
                    // The destination DPI settings are replaced when they are unset or zero, each
                    // from its own axis of the master image.
                    if (!page.VrsCmdSettings.DDPIH.HasValue || page.VrsCmdSettings.DDPIH == 0)
                        page.VrsCmdSettings.DDPIH = inputInfo.HorizontalDPI;
                    if (!page.VrsCmdSettings.DDPIV.HasValue || page.VrsCmdSettings.DDPIV == 0)
                        page.VrsCmdSettings.DDPIV = inputInfo.VerticalDPI;
                }
            }
            // The current Profile is captured now, so changing Profile later does not affect a
            // request already queued.
            VrsRequest request = new VrsRequest(sheet, m_profile);
            // Returns without waiting for the server; ReceiveResponse collects the result.
            m_vrsQueue.SendRequest(request, ToolkitManager.ImageProcessorTimeout);
        }
        /// <summary>
        /// Receives the sheet that was processed by the VrsServer App.
        /// This method WAITS for the VrsServer App to return the processed sheet.
        /// </summary>
        /// <param name="sheet"></param>
        /// 
        public void ReceiveResponse(Sheet sheet)
        {
            // Blocks, up to the image processor timeout, for the response to this sheet.
            VrsResponse response = m_vrsQueue.ReceiveResponse(sheet, ToolkitManager.ImageProcessorTimeout);
            // Compares by reference, so the response must carry the very Sheet object that was
            // sent.
            if (sheet != response.VrsRequest.Sheet)
                throw new ToolkitException(this, Resources.SheetResponseMismatchException);

            // For a cancelled sheet, nothing is copied: the pages keep their previous results, and
            // the elapsed and CPU times are not set.
            if (sheet.ProcessingCancelled)
            {
                return;
            }

            // A classifier result is colon-delimited text rather than XML, so it bypasses
            // AdjustResponse and the XML parse.
            if (response.Results.StartsWith("Classifier"))
            {
                ReceiveClassifierResponse(sheet, response);
                return;
            }
            // Must run before parsing: it builds substitute XML when the server failed and
            // replaces characters that would make XmlReader throw.
            AdjustResponse(response);

            // Initial capacity covers a front and a back page; the list grows if there are more.
            List<VrsResults> processingResultsList = new List<VrsResults>(2);
            #region "Deserialization Pass"
            using (XmlReader xmlReader = XmlReader.Create(new StringReader(response.Results)))
            {
                // ReadStartElement moves to the content, checks that the root is VRS_results and
                // steps inside it; any other root throws XmlException.
                xmlReader.Read();   // Read <VRS_results>
                xmlReader.ReadStartElement("VRS_results");

                // Deserialize the VRS_results
                while (xmlReader.IsStartElement("page"))
                {
                    // One VrsResults per page element, in document order. Each one keeps the full
                    // response XML.
                    VrsResults results = new VrsResults();
                    processingResultsList.Add(results);
                    results.ResultsXML = response.Results;

                    // Steps past the page start tag, so its id attribute is not read.
                    xmlReader.Read();
                    // Each child element is handled by name. AddVrsProcessResult must consume the
                    // whole element so that this loop moves on; the loop ends at the page end tag.
                    while (xmlReader.IsStartElement())
                    {
                        string name = xmlReader.LocalName;
                        AddVrsProcessResult(xmlReader, results, name);
                    }

                    xmlReader.ReadEndElement();
                }
                xmlReader.ReadEndElement();
            }
            #endregion
            // Set the processing results of each page.
            int imageIndex = 0;
            // Pages are matched to results by position. If there are fewer page elements than
            // pages, the list indexer throws ArgumentOutOfRangeException.
            foreach (Page page in sheet.Pages)
            {
                VrsResults results = processingResultsList[imageIndex];
                page.IsBlank = results.IsBlank;
                page.VrsResults = results;
                page.OutputImage.IsSaved = true;
                page.OutputImage.ImageInfo = new ImageInfo(results);
                // The color mode setting is derived back from the output image rather than taken
                // from the request.
                page.VrsCmdSettings.ColorMode = VrsCmdSettings.ColorModeToInt(page.OutputImage.ColorMode);
                ++imageIndex;
            }
            // Timing is copied only after every page has received its results.
            sheet.ElapsedTime = response.ElapsedTime;
            sheet.CPUTime = response.CPUTime;
        }

        /// <summary>
        /// Expects four colon-separated fields: field 1 is the class name and field 3 an integer
        /// score. "Classifier:Invoice:x:87" gives class Invoice and score 87 on every page of the
        /// sheet.
        /// </summary>
        private void ReceiveClassifierResponse(Sheet sheet, VrsResponse vrsResponse)
        {
            foreach (Page page in sheet.Pages)
            {
                string[] responseParts = vrsResponse.Results.Split(new char[] { ':' });
                // Any other field count throws. A non-integer score makes Int32.Parse throw
                // FormatException.
                if (responseParts.GetLength(0) != 4)
                {
                    throw new ToolkitException(this, Resources.AutoProfileUnableToParseClassifierResultError);
                }
                page.ClassifierClassName = responseParts[1];
                page.ClassifierScore = Int32.Parse(responseParts[3]);
            }
            sheet.ElapsedTime = vrsResponse.ElapsedTime;
            sheet.CPUTime = vrsResponse.CPUTime;
        }

        /// <summary>
        /// Runs before parsing. When VrsStatus is nonzero it replaces the XML with one substitute
        /// page per sheet page. It also copies a default image over the output of each failed page
        /// and replaces characters that are invalid in XML.
        /// </summary>
        private void AdjustResponse(VrsResponse vrsResponse)
        {
            // When VRS fails, build a substitute result string so that the pages can still be parsed.
            if (0 != vrsResponse.VrsStatus)
            {
                // On failure the server's text is discarded and the document is rebuilt from its
                // root tag.
                vrsResponse.Results = @"<VRS_results>";
            }

            // Incremented for every page, not only failed ones, so the substitute page ids run 1,
            // 2 and so on in sheet order.
            var numOfFailedPage = 0;

            // A failed page gets the default output image copied over its output image path.
            foreach (Page page in vrsResponse.VrsRequest.Sheet.Pages)
            {
                numOfFailedPage++;

                // A page that has no status of its own takes the response's status; a page that
                // already has a nonzero status keeps it.
                if (page.Status == 0 && 0 != vrsResponse.VrsStatus)
                {
                    page.Status = vrsResponse.VrsStatus;
                    page.StatusMessage = ToolkitManager.StatusToErrorText(page.Status);
                }

                // Each failed page stops its folder scan when StopOnError is set and gets a
                // default image written over its output path.
                if (page.Status != 0)
                {
                    if (page.InputFolderScan != null && page.InputFolderScan.StopOnError)
                    {
                        page.InputFolderScan.Stopped = true;
                    }
                    // DefaultOutputImage.tif is expected in the application's startup folder.
                    // File.Copy overwrites the existing output and throws if the source is
                    // missing.
                    string sourcedFilePath = Path.Combine(Application.StartupPath, @"DefaultOutputImage.tif");
                    File.Copy(sourcedFilePath, page.OutputImage.Pathname, true);
                }
                if (0 != vrsResponse.VrsStatus)
                {
                    // The substitute page holds fixed values and only element names that
                    // AddVrsProcessResult accepts, so the parse succeeds and yields one VrsResults
                    // per sheet page.
                    vrsResponse.Results += "<page id='" + numOfFailedPage + "'>" +
                        "<ImageWidth>1750</ImageWidth>" +
                      "<ImageLength>2200</ImageLength>" +
                      "<ImageCmpFormat>16</ImageCmpFormat>" +
                      "<ImageDataSize>448102</ImageDataSize>" +
                      "<ImageHDPI>300</ImageHDPI>" +
                      "<ImageVDPI>300</ImageVDPI>"+
                      "<ImageSamplesPerPixel>3</ImageSamplesPerPixel>"+
                      "<ImageBitsPerSample>8</ImageBitsPerSample>"+
                      "<DetectedBrightness>115</DetectedBrightness>"+
                      "<DetectedContrast>128</DetectedContrast>"+
                      "<OptimizedBrightness>128</OptimizedBrightness>"+
                      "<OptimizedContrast>128</OptimizedContrast>"+
                      "<DespecRemoved>0</DespecRemoved>"+
                      "<NumHolesDetected>0</NumHolesDetected>"+
                      "<FinalRotation>1</FinalRotation>"+
                    "</page>";
                }
            }

            // The root is closed only when it was reopened above, so a successful response keeps
            // the server's own closing tag.
            if (0 != vrsResponse.VrsStatus)
            {
                vrsResponse.Results += "</VRS_results>";
            }
            #region "XML SANITIZER"

            string filterXmls = "";
            // The response is rebuilt one character at a time, checking each character's code.
            char[] charXmlSanitizer = vrsResponse.Results.ToCharArray();
            int i = 0;
            //XML Spec: Char ::= #x9 | #xA | #xD | [#x20-#xD7FF] | [#xE000-#xFFFD] | [#x10000-#x10FFFF]
            //https://www.w3.org/TR/REC-xml/#charsets
            foreach (var xmlfilter in charXmlSanitizer)
            {   
                i = Convert.ToInt32(xmlfilter);
                // A character is kept if it is a tab, line feed or carriage return, or lies in
                // 0x20–0xD7FF or 0xE000–0xFFFD. For example, a NUL or an ESC (0x1B) becomes '*'.
                if (( i >= 0x20 &&  i <= 0xD7FF ) || (i >= 0xE000 && i <= 0xFFFD) || i == 0x9 || i == 0xA || i == 0xD)      
                {
                    filterXmls += xmlfilter.ToString();
                }
                else
                {
                    filterXmls += "*"; // Place holder for an invalid XML char, keeps the string length unchanged.
                }
            }
            // The sanitized text replaces Results and is what ReceiveResponse parses.
            vrsResponse.Results = filterXmls;
            #endregion
        }

        /// <summary>
        /// Calls SendSheet() and then calls ReceiveResponse().
        /// </summary>
        /// <param name="sheet"></param>
        public void ProcessSheet(Sheet sheet)
        {
            // The request is queued before the master images are checked, so when the check
            // throws, that request has already been sent.
            SendSheet(sheet);
            // Only check if the master image exists if Toolkit isn't skip processing:ie for non-sheet media
            if (((sheet.Front == null) && (sheet.Back == null)) || 
                (((sheet.Front != null) && (!File.Exists(sheet.Front.MasterImage.Filename))) ||
                ((sheet.Back != null) && (!File.Exists(sheet.Back.MasterImage.Filename)))))
                throw new ToolkitException(this, Resources.MasterImageFileNotFoundException);
            // Blocks until the server returns the sheet, then copies the results onto its pages.
            ReceiveResponse(sheet);
        }

        /// <summary>
        /// Wraps the page in a sheet and calls ProcessSheet().
        /// </summary>
        /// <param name="page"></param>
        public void ProcessPage(Page page)
        {
            // A back page is placed on the back of a sheet with a null front; any other page
            // becomes the front of a one-sided sheet.
            Page frontPage = null;
            Sheet sheet = null;
            if (page.TypeOf == Page.Type.Back)
            {
                sheet = new Sheet(frontPage, page);
            }
            else
            {
                sheet = new Sheet(page);
            }
            ProcessSheet(sheet);
        }
        /// <summary>
        /// Cancels all sheets that have been queued for processing
        /// </summary>
        public void CancelSheetsQueuedForProcessing()
        {
            // Delegates to the queue; servers already processing a request are not stopped here.
            m_vrsQueue.CancelAllPendingRequests();
        }
        #endregion

        #region Helper Methods
        /// <summary>
        /// Returns true as soon as any launched slot's process has exited; null slots are skipped.
        /// </summary>
        public bool VrsServerExited()
        {
            for (int i = 0; i < m_numVrsServers; i++)
            {
                if (m_vrsServers[i] != null && m_vrsServers[i].HasExited)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Under sm_oLock, each exited server is disposed and started once again. A failed start
        /// shows a message and throws, so slots after the failing one are not visited in that call.
        /// </summary>
        private void RestartServer()
        {
            lock (sm_oLock)
            {
                for (int i = 0; i < m_numVrsServers; i++)
                {
                    if (m_vrsServers[i] != null)
                    {
                        if (m_vrsServers[i].HasExited)
                        {
                            m_vrsServers[i].Dispose();
                            // The slot is cleared before Start, so if Start throws, the slot stays
                            // null rather than holding a disposed process.
                            m_vrsServers[i] = null;
                            ToolkitManager.LogAppend(String.Format("Launching VRS Server at index {0}",i));

                            try
                            {
                                m_vrsServers[i] = Process.Start(m_VrsServerPath, m_VrsServerArgs);
                            }
                            catch (Exception ex)
                            {
                                ToolkitMessageBox.Show(Resources.CannotLaunchVrsServerError, ToolkitManager.ApplicationName);
                                throw new ToolkitException(this, ex, Resources.CannotLaunchVrsServerError);
                            }
                            ToolkitManager.LogAppend(String.Format("{0} is process Id of VrsServer #{1}", m_vrsServers[i].Id, i));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Each case reads its entire element with ReadElementContentAs*, which leaves the reader
        /// on the next node; the caller's loop depends on that. Any name not listed throws
        /// ToolkitException with that name.
        /// </summary>
        private void AddVrsProcessResult(XmlReader xmlReader, VrsResults results, string name)
        {
            switch (name)
            {
                case "BackgroundColorConfidence":
                    results.BackgroundColorConfidence = xmlReader.ReadElementContentAsInt();
                    break;
                case "barcodenumfound":
                    results.BarcodeNumFound = xmlReader.ReadElementContentAsInt();
                    break;
                case "BarCoordinatesFound":
                    results.BarCoordinatesFound = xmlReader.ReadElementContentAsInt();
                    break;
                case "barcode":
                    // Barcodes have nested children and are parsed by ReadBarcodeResults instead
                    // of a single ReadElementContent call.
                    ReadBarcodeResults(xmlReader, results);
                    break;
                case "ColorConfidence":
                    results.ColorConfidence = xmlReader.ReadElementContentAsInt();
                    break;
                case "ColorDetectIsColor":
                    // Only the value 1 means true; 0, 2 or any other integer gives false. The
                    // other flag cases below use the same rule.
                    results.ColorDetectIsColor = xmlReader.ReadElementContentAsInt() == 1;
                    break;
                case "DespecRemoved":
                    results.NumSpecklesRemoved = xmlReader.ReadElementContentAsInt();
                    break;
                case "DetectedBrightness":
                    results.DetectedBrightness = xmlReader.ReadElementContentAsInt();
                    break;
                case "DetectedContrast":
                    results.DetectedContrast = xmlReader.ReadElementContentAsInt();
                    break;
                case "DetectedOrientation":
                    results.DetectedOrientation = xmlReader.ReadElementContentAsInt();
                    break;
                case "DetectedOrientationConfidence":
                    results.DetectedOrientationConfidence = xmlReader.ReadElementContentAsInt();
                    break;
                case "ImageCmpFormat":
                    // The integer is cast straight to the enum.
                    results.ImageCompressionFormat = (CompressionFormat)xmlReader.ReadElementContentAsInt();
                    break;
                case "ImageDataSize":
                    results.ImageDataSize = xmlReader.ReadElementContentAsInt();
                    break;
                case "ImageHDPI":
                    results.ImageHDPI = xmlReader.ReadElementContentAsInt();
                    break;
                case "ImageLength":
                    // The element ImageLength fills ImageHeight.
                    results.ImageHeight = xmlReader.ReadElementContentAsInt();
                    break;
                case "ImageSamplesPerPixel":
                    results.ImageSamplesPerPixel = xmlReader.ReadElementContentAsInt();
                    break;
                case "ImageBitsPerSample":
                    results.ImageBitsPerSample = xmlReader.ReadElementContentAsInt();
                    break;
                case "ImageVDPI":
                    results.ImageVDPI = xmlReader.ReadElementContentAsInt();
                    break;
                case "ImageWidth":
                    results.ImageWidth = xmlReader.ReadElementContentAsInt();
                    break;
                case "IsBackGroundColor":
                    results.IsBackgroundColor = xmlReader.ReadElementContentAsInt() == 1;
                    break;
                case "OptimizedBrightness":
                    results.OptimizedBrightness = xmlReader.ReadElementContentAsInt();
                    break;
                case "OptimizedContrast":
                    results.OptimizedContrast = xmlReader.ReadElementContentAsInt();
                    break;
                case "pageisblank":
                    results.IsBlank = xmlReader.ReadElementContentAsInt() == 1;
                    break;
                case "patchcode":
                    results.PatchCode = (PatchCodeType)xmlReader.ReadElementContentAsInt();
                    break;
                case "patchorient":
                    results.PatchCodeOrientation = (Orientation)xmlReader.ReadElementContentAsInt();
                    break;
                case "NumHolesDetected":
                    results.NumHolesDetected = xmlReader.ReadElementContentAsInt();
                    break;
                case "FinalRotation":
                    results.Rotation = (Rotation)xmlReader.ReadElementContentAsInt();
                    break;
                case "SkewAngleDetected":
                    // The value is read as hundredths: 250 becomes 2.5.
                    results.SkewAngleDetected = xmlReader.ReadElementContentAsDouble() / 100.0;
                    break;
                case "TrapError":
                    results.TrapError = xmlReader.ReadElementContentAsInt();
                    break;
                case "CHealthFoundTarget":
                    results.CHealthFoundTarget = xmlReader.ReadElementContentAsInt();
                    break;
                case "CHealthAnalysisStatus":
                    results.CHealthAnalysisStatus = xmlReader.ReadElementContentAsInt();
                    break;
                case "CHealthDataValidStatus":
                    results.CHealthDataValidStatus = xmlReader.ReadElementContentAsInt();
                    break;
                case "CHealthUniformity":
                    results.CHealthUniformity = xmlReader.ReadElementContentAsInt();
                    break;
                case "CHealthClarity":
                    results.CHealthClarity = xmlReader.ReadElementContentAsInt();
                    break;
                case "CHealthRollers":
                    results.CHealthRollers = xmlReader.ReadElementContentAsInt();
                    break;
                case "TrapTable":
                    results.TrapTable = xmlReader.ReadElementContentAsString();
                    break;
                case "AnnotationString":
                    results.AnnotationString = xmlReader.ReadElementContentAsString();
                    // An empty annotation is stored as-is and leaves ImprintedText unchanged.
                    if (string.IsNullOrEmpty(results.AnnotationString))
                    {
                        break;
                    }
                    byte[] base64Bytes = new byte[0];
                    string ResAnnotationString = results.AnnotationString;
                    // One pair of surrounding double quotes is removed before the Base64 test:
                    // "\"SGVsbG8=\"" becomes SGVsbG8=.
                    if (ResAnnotationString[0] == '"' && ResAnnotationString[ResAnnotationString.Length - 1] == '"')
                    {
                        string ResSnTest = ResAnnotationString.Substring(1, ResAnnotationString.Length - 2);
                        results.AnnotationString = ResSnTest;
                    }
                    // Base64 encoded text is decoded, anything else is used as is.
                    bool IsDecoded = results.AnnotationString.IsBase64(out base64Bytes);
                    // Decoded text goes to ImprintedText; the stored AnnotationString keeps the
                    // form after quote stripping.
                    if (IsDecoded)
                    {
                        results.ImprintedText = System.Text.Encoding.UTF8.GetString(base64Bytes);
                    }
                    else
                    {
                        // Text that is not Base64, such as Hello World with its space, is used as
                        // it stands.
                        results.ImprintedText = results.AnnotationString;
                    }
                    break;
                case "AnnotationPageIndexStartValue":
                    results.AnnotationPageIndexStartValue = xmlReader.ReadElementContentAsInt();
                    break;
                case "SidesMerged":
                    results.SidesMerged = xmlReader.ReadElementContentAsInt();
                    break;
                case "errinfo>errno":
                    break;
                case "NoVRSProcessing":
                    results.NoVRSProcessing = xmlReader.ReadElementContentAsInt();
                    break;
                case "IsScannerEBCPermitted":
                    results.IsScannerEBCPermitted = xmlReader.ReadElementContentAsInt();
                    break;
                default:
                    // An unknown element name stops the whole parse.
                    throw new ToolkitException(this, Resources.UnexpectedResultNameFromVrsServerException, name);
            }
        }
        /// <summary>
        /// Reads the barcode results from the XML data.
        /// </summary>
        /// <param name="xmlReader"></param>
        /// <param name="results"></param>
        private static void ReadBarcodeResults(XmlReader xmlReader, VrsResults results)
        {
            // Reads the index attribute to pick the entry in BarcodesDetected, which must already
            // have an entry at that position.
            xmlReader.MoveToAttribute("index");
            xmlReader.ReadAttributeValue();
            int index = Int32.Parse(xmlReader.Value);
            xmlReader.MoveToElement();
            // After these two reads, the reader's Value is taken as the barcode text.
            xmlReader.Read();
            xmlReader.Read();
            string sTXTvalInSx = xmlReader.Value;
            try
            {
                byte[] base64Bytes = new byte[0];
                // Text that decodes as Base64 to valid UTF-8 is stored decoded. Otherwise, or if
                // decoding throws, the raw text is stored.
                bool IsDecoded = sTXTvalInSx.IsBase64(out base64Bytes);
                if (IsDecoded)
                {
                    results.BarcodesDetected[index].Value = System.Text.Encoding.UTF8.GetString(base64Bytes);
                }
                else
                {
                    results.BarcodesDetected[index].Value = sTXTvalInSx;
                }
            }
            catch { results.BarcodesDetected[index].Value = sTXTvalInSx; }

            // Each search loop reads forward until a node with the given name, then one more Read
            // lands on its text. The fields are found in a fixed order: type, xpos, ypos,
            // direction.
            bool found = false;
            while (!found)
            {
                xmlReader.Read();
                if (xmlReader.Name.Equals("type"))
                {
                    found = true;
                }
            }
            xmlReader.Read();
            results.BarcodesDetected[index].BarcodeType = (BarcodeTypeFlags)Int32.Parse(xmlReader.Value);

            found = false;
            while (!found)
            {
                xmlReader.Read();
                if (xmlReader.Name.Equals("xpos"))
                {
                    found = true;
                }
            }
            xmlReader.Read();
            results.BarcodesDetected[index].X = Int32.Parse(xmlReader.Value);

            found = false;
            while (!found)
            {
                xmlReader.Read();
                if (xmlReader.Name.Equals("ypos"))
                {
                    found = true;
                }
            }
            xmlReader.Read();
            results.BarcodesDetected[index].Y = Int32.Parse(xmlReader.Value);

            found = false;
            while (!found)
            {
                xmlReader.Read();
                if (xmlReader.Name.Equals("direction"))
                {
                    found = true;
                }
            }
            xmlReader.Read();
            results.BarcodesDetected[index].Direction = (Orientation)Int32.Parse(xmlReader.Value);

            // BarCoordinatesFound is taken from results as they stand, so the corner coordinates
            // are only read if that element came earlier in the page than this barcode.
            if (results.BarCoordinatesFound > 0)
            {
                found = false;
                while (!found)
                {
                    xmlReader.Read();
                    if (xmlReader.Name.Equals("BarXTopMost"))
                    {
                        found = true;
                    }
                }
                xmlReader.Read();
                // The eight corner coordinates are read in a fixed order: X then Y for top, left,
                // bottom and right.
                results.BarcodesDetected[index].XTopMost = Int32.Parse(xmlReader.Value);

                found = false;
                while (!found)
                {
                    xmlReader.Read();
                    if (xmlReader.Name.Equals("BarYTopMost"))
                    {
                        found = true;
                    }
                }
                xmlReader.Read();
                results.BarcodesDetected[index].YTopMost = Int32.Parse(xmlReader.Value);

                found = false;
                while (!found)
                {
                    xmlReader.Read();
                    if (xmlReader.Name.Equals("BarXLeftMost"))
                    {
                        found = true;
                    }
                }
                xmlReader.Read();
                results.BarcodesDetected[index].XLeftMost = Int32.Parse(xmlReader.Value);

                found = false;
                while (!found)
                {
                    xmlReader.Read();
                    if (xmlReader.Name.Equals("BarYLeftMost"))
                    {
                        found = true;
                    }
                }
                xmlReader.Read();
                results.BarcodesDetected[index].YLeftMost = Int32.Parse(xmlReader.Value);

                found = false;
                while (!found)
                {
                    xmlReader.Read();
                    if (xmlReader.Name.Equals("BarXBottomMost"))
                    {
                        found = true;
                    }
                }
                xmlReader.Read();
                results.BarcodesDetected[index].XBottomMost = Int32.Parse(xmlReader.Value);

                found = false;
                while (!found)
                {
                    xmlReader.Read();
                    if (xmlReader.Name.Equals("BarYBottomMost"))
                    {
                        found = true;
                    }
                }
                xmlReader.Read();
                results.BarcodesDetected[index].YBottomMost = Int32.Parse(xmlReader.Value);

                found = false;
                while (!found)
                {
                    xmlReader.Read();
                    if (xmlReader.Name.Equals("BarXRightMost"))
                    {
                        found = true;
                    }
                }
                xmlReader.Read();
                results.BarcodesDetected[index].XRightMost = Int32.Parse(xmlReader.Value);

                found = false;
                while (!found)
                {
                    xmlReader.Read();
                    if (xmlReader.Name.Equals("BarYRightMost"))
                    {
                        found = true;
                    }
                }
                xmlReader.Read();
                results.BarcodesDetected[index].YRightMost = Int32.Parse(xmlReader.Value);

                // Set the bounding rectangle of the barcode
                results.BarcodesDetected[index].X = results.BarcodesDetected[index].XLeftMost;
                results.BarcodesDetected[index].Y = results.BarcodesDetected[index].YTopMost;
                results.BarcodesDetected[index].Width =
                    results.BarcodesDetected[index].XRightMost -
                    results.BarcodesDetected[index].XLeftMost;
                results.BarcodesDetected[index].Height =
                    results.BarcodesDetected[index].YBottomMost -
                    results.BarcodesDetected[index].YTopMost;
            }
            // Leaves the reader on the next start element, so the caller's IsStartElement loop
            // continues from there.
            while (!xmlReader.IsStartElement())
            {
                xmlReader.Read();
            }
        }

        public string Profile
        {
            get { return m_profile; }
            set { m_profile = value; }
        }

        public static int DefaultVrsProcessorCount
        {
            // Logical processor count; StartServers caps the pool at twice this value.
            get { return Environment.ProcessorCount; }
        }
        #endregion
        #region Singleton Interface

        /// <summary>
        /// Provides a singleton constructor and destructor.
        /// </summary>
        public static VRS Instance
        {
            // Taking the lock means concurrent first callers construct only one instance. If the
            // constructor throws, m_Instance stays null and the next access runs construction
            // again.
            get
            {
                // Serialize class instance creation.
                lock (sm_oLock)
                {
                    if (m_Instance == null)
                        m_Instance = new VRS();
                    return m_Instance;
                }
            }
        }

        #endregion
    }

    // Helper class containing a function to test a string to see if it is Base64 encoded.
    public static class StringExtension
    {
        /// <summary>
        /// Returns true only if the text passes the format checks, decodes as Base64 and is valid
        /// UTF-8. The out bytes can be set even when it returns false, so callers use them only
        /// when it returns true.
        /// </summary>
        public static bool IsBase64(this string strTestForBase64, out byte[] bytes)
        {
            bytes = null;
            if (string.IsNullOrEmpty(strTestForBase64))
            {
                return false;
            }
            // Base64 text here must have a length that is a multiple of 4 and contain no spaces,
            // tabs or line breaks. For example, "abc" is rejected before any regex runs.
            if (strTestForBase64.Length % 4 != 0 || strTestForBase64.Contains(" ") || strTestForBase64.Contains("\t") || strTestForBase64.Contains("\r") || strTestForBase64.Contains("\n"))
                return false;
            try
            {
                // Strings made only of digits are not treated as Base64.
                var _checkislesser = Regex.IsMatch(strTestForBase64, @"^[0-9]*$", RegexOptions.None);
                // "1234" passes the length rule but is treated as plain text.
                if (_checkislesser)
                {
                    return false;
                }
                // Padding may only appear at the end: letters, digits, '+' and '/' come first.
                if (strTestForBase64.Length % 4 == 0 && Regex.IsMatch(strTestForBase64, @"^[a-zA-Z0-9\+/]*[={0,3}]*$", RegexOptions.None))
                {
                    bytes = Convert.FromBase64String(strTestForBase64);
                    // The callers read the decoded bytes as UTF-8 text: plain text such as "TEST" or
                    // "ABCD" decodes to no UTF-8 at all (which throws here), and is used as is.
                    new System.Text.UTF8Encoding(false, true).GetString(bytes);
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch
            {
                // Any exception from decoding or from the strict UTF-8 check means the text is not
                // Base64.
                return false;
            }
        }
    }
}
