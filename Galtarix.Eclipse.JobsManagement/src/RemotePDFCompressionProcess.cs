namespace Galtarix.Eclipse.JobsManagement
{
    using System.Diagnostics;
    using System.IO;
    using System.Reflection;
    using System.Runtime.Remoting;
    using System.Runtime.Remoting.Channels;
    using EvvoNor.IPDFCompressionRemoteObject;

    /// <summary>
    /// Wraps one helper compression process and the IPC URL used to reach its remote object.
    /// </summary>
    public class RemotePDFCompressionProcess
    {
        // PDF Compression process executable name
        private const string m_strPDFCompressionProcessExc = @"Compression\EvvoNor.PDFCompressionProcess.exe";
        private Process m_oProcess = null;
        public string m_strServerSideChannelPortName = string.Empty;
        private string m_strObjectURI = string.Empty;
        private string m_strRemoteObjectURL = string.Empty;

        #region Public Methods

        /// <summary>
        /// Starts PDF compression process.
        /// </summary>
        public void Start()
        {
            // Build PDF Compression process file path
            string strExecutingAssemblyFilePath = Assembly.GetExecutingAssembly().Location;
            // The helper executable is looked up in a Compression subfolder next to this assembly,
            // not the working directory.
            string strCompressionFilePath = Path.Combine(Path.GetDirectoryName(strExecutingAssemblyFilePath), m_strPDFCompressionProcessExc);

            // Ensure the PDF Compression process file exists 
            if (!File.Exists(strCompressionFilePath))
            {
                throw new FileNotFoundException(string.Format( Galtarix.Eclipse.JobsManagement.Properties.Resources.Error_PDFCompression_ProcessNotFound, 
                    strCompressionFilePath));
            }

            // Set object URI
            m_strObjectURI = Utilities.EvvoNorIPDFCompressionRemoteObjectGuid;

            // Set server side channel port name
            m_strServerSideChannelPortName = Utilities.EvvoNorPDFCompressionProcessGuid;

            // Set remote object URL
            m_strRemoteObjectURL = "ipc://" + m_strServerSideChannelPortName + "/" + m_strObjectURI;

            string strParentProcessID = "0";
            // Arguments in order: port name, object URI, this process id, and a parent id that is
            // always "0". A name containing a space would split into extra arguments.
            string processParams = m_strServerSideChannelPortName + " "
                                 + m_strObjectURI + " "
                                 + Process.GetCurrentProcess().Id.ToString() + " "
                                 + strParentProcessID;

            // Start the PDF Compression process
            m_oProcess = Process.Start(strCompressionFilePath, processParams);
        }

        /// <summary>
        /// Stops PDF compression process.
        /// </summary>
        public void Stop()
        {
            try
            {
                // The remote object has no call that ends the process, so it is killed; any
                // failure, such as a process that has exited already, is ignored.
                if (m_oProcess != null)
                {
                    // Get reference to IPDFRemoteObject object.
                    IPDFRemoteObject oRemObject = GetPDFRemoteObject();
                    m_oProcess.Kill();
                }
            }
            catch (System.Exception)
            {
            }
        }


        /// <summary>
        /// Determines whether this process has exited.
        /// </summary>
        /// <returns><b>true</b> if process has exited, <b>false</b> otherwise.</returns>
        public bool IsProcessExited()
        {
            // Throws NullReferenceException if Start has not been called or threw before the
            // process started.
            return m_oProcess.HasExited;
        }

        #endregion Public Methods

        /// <summary>
        /// Any exception in the checks, such as null settings, bad XML or a malformed GUID, falls
        /// through to true.
        /// </summary>
        public static bool IsPDF_Or_PDFAImageTypeSelected(bool isReleaseScriptKCEC, DiskJob job)
        {
            try
            {
                if (isReleaseScriptKCEC)
                {
                    // Search right property value in Job Profile
                    if ((job.Profile.PDFOptions != Galtarix.Eclipse.EclipseStorage.Metadata.PDFOptionsType.PDF) &&
                    (job.Profile.PDFOptions != Galtarix.Eclipse.EclipseStorage.Metadata.PDFOptionsType.PDFA))
                    {
                        return false;
                    }
                }
                else
                {
                    using (System.IO.MemoryStream releaseSettingsXmlStream = new System.IO.MemoryStream(System.Text.Encoding.UTF8.GetBytes(job.CurrentReleaseScriptData.Settings)))
                    {
                        System.Xml.XmlDocument xmlReleaseScriptSettings = new System.Xml.XmlDocument();
                        // A null resolver means external DTDs and entities in the settings XML are
                        // not fetched.
                        xmlReleaseScriptSettings.XmlResolver = null;
                        xmlReleaseScriptSettings.Load(releaseSettingsXmlStream);

                        System.Xml.XmlNode xmlReleaseScriptDocumentElement = xmlReleaseScriptSettings.DocumentElement;
                        if (xmlReleaseScriptDocumentElement != null)
                        {
                            // Get the Image File GUID of release script
                            System.Xml.XmlNode xmlReleaseScriptPDFFormatNode = xmlReleaseScriptDocumentElement.SelectSingleNode("Images_FileTypeId");
                            if (xmlReleaseScriptPDFFormatNode != null)
                            {
                                string strImageFileTypeGuid = xmlReleaseScriptPDFFormatNode.InnerText;
                                System.Guid oImageFileTypeGuid = new System.Guid(strImageFileTypeGuid);
                                System.Guid oPDFCompressionWithPDFFileFormatSignatureGuid = new System.Guid("{2B1F36CB-D295-45c4-85CB-11D743DFDBE4}");                        // (PDF)
                                System.Guid oPDFCompressionWithPDFAFileFormatSignatureGuid = new System.Guid("{B8ED3080-72C5-4f2b-976D-3629DD70CD48}");  // (PDF/A)

                                // If Image File GUID is neither PDF nor PDF/A set the false value for PDF Compression function
                                if ((!oImageFileTypeGuid.Equals(oPDFCompressionWithPDFAFileFormatSignatureGuid)) &&
                                    (!oImageFileTypeGuid.Equals(oPDFCompressionWithPDFFileFormatSignatureGuid)))
                                {
                                    return false;
                                }
                            }
                            else
                            {
                                return false;
                            }
                        }
                        else
                        {
                            return false;
                        }
                    }
                }

            }
            catch (System.Exception)
            {
            }

            return true;
        }

        /// <summary>
        /// Kills PDF compression processes that use more memory than the given limit
        /// and makes sure that a PDF compression process answers again.
        /// </summary>
        /// <param name="megabytes">The memory limit in megabytes.</param>
        public static void HandleProcessMemoryExeeding(int megabytes)
        {
            int exceptionCount = 0;
            try
            {
                // if memory of process with name EvvoNor.PDFCompressionProcess  exceeding the megabytes limit
                // -> kill this process
                System.Diagnostics.Process[] oCounterProcesses = System.Diagnostics.Process.GetProcessesByName("EvvoNor.PDFCompressionProcess");
                if (oCounterProcesses.Length != 0)
                {
                    foreach (System.Diagnostics.Process oProc in oCounterProcesses)
                    {
                        // The limit is cast to long before multiplying: 4096 MB becomes
                        // 4096*1024*1024 = 4294967296 bytes, which would overflow int.
                        if (oProc.WorkingSet64 > ((long)megabytes * 1024 * 1024) && !oProc.HasExited)
                        {
                            oProc.Kill();
                            oProc.WaitForExit();
                        }
                    }
                }

                // Up to eight tries; on the fourth (exceptionCount 3) a new helper process is
                // started first.
                while (exceptionCount < 8)
                {
                    try
                    {
                        if (exceptionCount == 3) 
                        {
                            // after three failed attempts create and start a new process (EvvoNor.PDFCompressionProcess.exe )
                            RemotePDFCompressionProcess oRemotePDFCompressionProcess = new RemotePDFCompressionProcess();
                            oRemotePDFCompressionProcess.Start();
                            // Gives the new process time to open its IPC channel before the proxy
                            // is requested.
                            System.Threading.Thread.Sleep(500);
                        }

                        // Get a reference to the IPDFRemoteObject remote object...
                        EvvoNor.IPDFCompressionRemoteObject.IPDFRemoteObject oRemObject = Utilities.GetPDFRemoteObject();

                        // create default option 
                        oRemObject.CreatePDFCompressionDefaultSettings();
                        break;
                    }
                    catch (System.Exception)
                    {
                        // Define how many times to attempt getting the remote object
                        // for PDF Compression before sending a failure notice
                        if (exceptionCount == 7)
                        {
                            // An exception on the eighth try is rethrown after the seven earlier
                            // failures.
                            throw;
                        }                        

                        System.Threading.Thread.Sleep(500);
                    }

                    exceptionCount = exceptionCount + 1;
                }
            }
            catch (System.Exception)
            {
                
                // exceptionCount is still 7 when the inner rethrow reaches here; failures in the
                // kill phase, with the count at 0, are swallowed.
                if (exceptionCount == 7)
                {
                    throw;
                }
                //should not throw error : if Express compress enabled but Release Compress disabled
            }
        }

        #region Remote PDF Compression Methods

        /// <summary>
        /// Get reference to IPDFRemoteObject object.
        /// </summary>
        public EvvoNor.IPDFCompressionRemoteObject.IPDFRemoteObject GetPDFRemoteObject()
        {
            EvvoNor.IPDFCompressionRemoteObject.IPDFRemoteObject oRemObject = null;
            // Loops without a limit until GetObject returns; it only creates a proxy, so a dead
            // server is usually found only on the first remote call.
            while (true)
            {
                try
                {
                    if (string.IsNullOrEmpty(m_strRemoteObjectURL))
                    {
                        // Fills the URL when Start was not called on this instance.
                        m_strRemoteObjectURL = Utilities.GetIPCPDFCompressionRemoteObjectURL();
                    }
                    // Connect to the server.
                    oRemObject = (EvvoNor.IPDFCompressionRemoteObject.IPDFRemoteObject)System.Activator.GetObject(typeof (EvvoNor.IPDFCompressionRemoteObject.IPDFRemoteObject), m_strRemoteObjectURL);
                }
                catch (System.Exception)
                {
                    // Failed to connect: wait a little and try again                   
                    System.Threading.Thread.Sleep(500);

                    continue;
                }

                break;
            }

            return oRemObject;
        }
        #endregion
    }

}
