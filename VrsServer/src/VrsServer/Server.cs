/*
 * Serves image-processing requests from a remote queue on a worker thread. Initialize registers an
 * IPC channel, creates a proxy for the queue at the given URL, opens the processing command
 * object, keeps its global settings bag and creates the worker thread. Run starts that thread.
 * ProcessRequests loops: it receives a request, writes license and skew settings into the bag,
 * processes the sheet, and sends back a timed response, retrying remote calls a limited number of
 * times. Stop raises m_bCancellationRequested, waits for the worker to set m_bWorkerExited, and
 * then unregisters the channel, ends processing and closes the log. The intended order is
 * Initialize, Run, Stop.
 */
using System;
using System.Windows.Forms;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using System.Threading;
using System.Diagnostics;
using System.Text;
using System.Runtime.InteropServices;
using Galtarix.Eclipse.Toolkit;
using Galtarix.Eclipse.Toolkit.Pages;
using Galtarix.Eclipse.Toolkit.Workflows;
using System.IO;

namespace VrsServer
{
	internal class Server
	{
        [DllImport("KSecMgr.dll", CallingConvention = CallingConvention.StdCall)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.AssemblyDirectory)]
        static extern private Int32 SecurityManager_GetCurrentStateEx(Int32 eFeature, ref Int32 bImportPermitted, ref Int32 dwState, ref Int32 dwImportLicenseFound, ref Int32 dwLicenseRequired, ref IntPtr hGlobalBag, StringBuilder szScannerMake, StringBuilder szScannerModel);
				
		private IpcChannel m_ipcChannel;
		/// <summary>
		/// Created only when the constructor is given showMainForm = true; otherwise it stays null.
		/// </summary>
		public MainForm m_MainForm;
		private IVrsQueueRemote m_vrsQueueRemote;
		private VrsCmd m_vrsCmd;
        private StreamWriter m_log = null;

		/// <summary>
		/// Upper bound on attempts for each ReceiveRequest or SendResponse before the worker gives
		/// up and exits.
		/// </summary>
		private const int remoteCallRetryLimit = 10;

		private delegate void RequestHandler(VrsRequest request);
		private delegate void ResponseHandler(VrsResponse response);

		private Thread m_oThreadWorker;
		/// <summary>
		/// Set by the worker as its last step; Stop spins until it is true.
		/// </summary>
		private volatile bool m_bWorkerExited;
		/// <summary>
		/// Raised by Stop and read by the worker between remote calls; volatile because two threads
		/// share it.
		/// </summary>
		private volatile bool m_bCancellationRequested;
		private bool m_bInitSucceed;

		private bool m_bShowMainForm;
		private string m_strVrsQueueURL;

		public bool InitSucceed
		{
			get { return m_bInitSucceed; }
		}

		/// <summary>
		/// Settings bag handle taken from VrsCmd in Initialize and written to for each request by
		/// SetLicense.
		/// </summary>
		private IntPtr m_hGlobalBag = IntPtr.Zero;


		#region public methods

		public Server(string vrsQueueURL, bool showMainForm, StreamWriter log)
		{
			m_log = log;
			m_strVrsQueueURL = vrsQueueURL;
			m_bShowMainForm = showMainForm;
        }

		/// <summary>
		/// Returns true only when the channel, the proxy and VrsCmd are all set up and the worker
		/// thread is created but not yet started. Any exception is logged and gives false.
		/// </summary>
		public bool Initialize()
		{
			// Main form
			if (m_bShowMainForm)
			{
				m_MainForm = new MainForm(this);
			}

			try
			{
				// Create and register a channel
				m_ipcChannel = new IpcChannel();
				// The false argument registers the channel without security.
				ChannelServices.RegisterChannel(m_ipcChannel, false);
				this.LogMsg("Successfully registered the channel service.");

				// Create a proxy for the remote VrsQueue
				m_vrsQueueRemote = (IVrsQueueRemote)Activator.GetObject(typeof(IVrsQueueRemote), m_strVrsQueueURL);
				this.LogMsg("Successfully created the IVrsQueueRemote proxy object.");

				if (m_vrsQueueRemote != null)
				{
					// Initialize VrsCmd
					m_vrsCmd = new VrsCmd();
					string sVersion = @"Express";
					m_vrsCmd.Init(sVersion, "VRS_LICENSE_KEY_PLACEHOLDER");
					m_vrsCmd.OpenVrs();

					// Get Global Bag
					m_hGlobalBag = m_vrsCmd.GetGlobalBag();
					LogMsg(string.Format("m_hGlobalBag: {0}", m_hGlobalBag.ToInt32()));

					m_oThreadWorker = new Thread(new ParameterizedThreadStart(ProcessRequests));

					//set the UI culture so that any mssages thrown out by VRS can be localized properly.
					m_oThreadWorker.CurrentUICulture = Thread.CurrentThread.CurrentUICulture;

					// The worker thread exists only on this path, so Run does nothing after a
					// failed Initialize.
					return true;
				}
			}
			catch (System.Exception exc)
			{
				this.LogMsg("An error has occurred: " + exc.Message);
				this.LogMsg(exc.StackTrace);
			}

			return false;
		}

		public void Run()
		{
			if (m_oThreadWorker != null)
			{
				m_oThreadWorker.Start(m_bCancellationRequested);
				LogMsg("Started the worker thread.");
			}
		}

		/// <summary>
		/// Must only follow a Run that started the worker, since the wait below ends only when the
		/// worker sets m_bWorkerExited. The worker checks the flag only at the top of its loop or
		/// after a failed remote call, so the request in progress finishes first.
		/// </summary>
		public void Stop()
		{
			if (!m_bCancellationRequested)
			{
				m_bCancellationRequested = true;
				LogMsg("Signaled stop request.");
			}

			while (!m_bWorkerExited)
			{
				Thread.Sleep(100);

				Application.DoEvents();
			}

			LogMsg("Worker thread stopped.");

			Thread.Sleep(500);
			
			if (m_ipcChannel != null)
			{
				try
				{
					// Errors while unregistering are ignored so that TerminateServer still runs.
					ChannelServices.UnregisterChannel(m_ipcChannel);
				}
				catch (Exception)
				{
					// Ignore any errors here
				}
			}

			this.TerminateServer();
		}

		#endregion


		#region private methods

		/// <summary>
		/// Worker-thread body. Image storage is initialized here before the loop and terminated
		/// after it, and m_bWorkerExited is set only after that, so Stop returns only once storage
		/// is cleaned up.
		/// </summary>
		public void ProcessRequests(object param)
		{
			bool bCancellationRequested = (bool)param;

			Galtarix.Eclipse.Toolkit.Workflows.Timer timer = new Galtarix.Eclipse.Toolkit.Workflows.Timer();
			int nProcessId = Process.GetCurrentProcess().Id;

			// Initialize the image storage.
			Galtarix.Eclipse.Toolkit.Storage.ImageStorage.Initialize();
			this.LogMsg("Initialized image storage.");

			while (!m_bCancellationRequested)
			{
				// Get the next request from the queue
				VrsRequest request = null;
				int nRetryFailedCallCount = 0;

				bool exitNow;

				// Retry loop
				do
				{
					// Each failed receive logs, then either stops on cancellation, sleeps 100 ms
					// and tries again, or gives up on the tenth attempt (count 10 is not below the
					// limit of 10). The last two cases leave exitNow true, which also ends the
					// outer loop.
					++nRetryFailedCallCount;
					exitNow = false;

					try
					{
						request = m_vrsQueueRemote.ReceiveRequest(nProcessId);
					}
					catch (Exception exc)
					{
						exitNow = true;

						LogMsg(String.Format("{0} failed to ReceiveRequest, pid={1}, exception message={2}", 
							"Server.ProcessRequests", nProcessId, exc.Message));

						bCancellationRequested = m_bCancellationRequested;
						if (bCancellationRequested)
						{
							break;
						}
						else if (nRetryFailedCallCount < remoteCallRetryLimit)
						{
							Thread.Sleep(100);
						}
						else
						{
							LogMsg(String.Format("{0} failed to ReceiveRequest {1} times, server pid {2} exiting.", 
											"Server.ProcessRequests", nRetryFailedCallCount, nProcessId));

							break;
						}
					}
				} while (exitNow);

				if (exitNow)
					break;

				timer.Start();

			    // Settings are written into the global bag before each sheet, so they match this
			    // request's images and command string.
			    this.SetLicense(request);

				// Process the request.
				VrsResponse response = null;
				// Only Child and Parent profile states are processed. Any other state is logged
				// and gets no response, and the loop moves on to the next request.
				if (((request.FrontInfo.AutoProfileState) == (Page.AutoProfileState) Page.enumAutoState.AutoProfileState_Child) ||
					((request.FrontInfo.AutoProfileState) == (Page.AutoProfileState) Page.enumAutoState.AutoProfileState_Parent))
				{


					// Perform the processing.
					string strFeedback = "";
					int nErrorCode = 0;
					try
					{
						m_vrsCmd.ProcessSheet(request.VrsCmdString, request.ProfilePath, request.FrontInfo.InputImageFilename, request.BackInfo.InputImageFilename,
							request.FrontInfo.OutputImageFilename, request.BackInfo.OutputImageFilename, request.FrontInfo.HVRSScanResult, request.BackInfo.HVRSScanResult,
							out strFeedback, out nErrorCode);
					}
					catch (Exception ex)
					{
						this.LogMsg(string.Format("ProcessSheet(1): {0}\r\n{1}", ex.Message, ex.StackTrace));
						// An exception from processing is reported to the caller as a Fail status
						// with empty feedback.
						nErrorCode = (int)VrsCmd.Status.Fail;
					}

					// A second pass runs only when both sides have input images, the command asks
					// for merged sides, and the front input is recognised as a master image, which
					// also yields strMaterIn.
					if (
							(string.IsNullOrEmpty(request.FrontInfo.InputImageFilename) == false) && 
							(string.IsNullOrEmpty(request.BackInfo.InputImageFilename) == false) &&
							(request.VrsCmdString.Contains("MergeSides=1") == true)
						)
					{
						string strMaterIn = string.Empty;

						if (Galtarix.Eclipse.Toolkit.Utils.IsMasterImage(request.FrontInfo.InputImageFilename, out strMaterIn) == true)
						{
							string strMasterOutFeedback = "";
							int nMasterOutErrorCode = 0;
							// Turns colour modes 3 and 2 into 1 for this pass. Only a ColorMode
							// entry with a comma on both sides matches, e.g. ",ColorMode=3,"
							// becomes ",ColorMode=1,".
							string strMasterOutVrsCmdString = request.VrsCmdString.Replace(",ColorMode=3,", ",ColorMode=1,").Replace(",ColorMode=2,", ",ColorMode=1,");
							try
							{
								// The front output goes to the master path, and this pass's
								// feedback and error code are not put into the response.
								m_vrsCmd.ProcessSheet(strMasterOutVrsCmdString, request.ProfilePath, request.FrontInfo.InputImageFilename, request.BackInfo.InputImageFilename,
									strMaterIn, request.BackInfo.OutputImageFilename, request.FrontInfo.HVRSScanResult, request.BackInfo.HVRSScanResult,
									out strMasterOutFeedback, out nMasterOutErrorCode);
							}
							catch (Exception ex)
							{
								this.LogMsg(string.Format("ProcessSheet(2): {0}\r\n{1}", ex.Message, ex.StackTrace));
							}
						}
					}

					response = new VrsResponse(strFeedback, nErrorCode);
				}
				else
				{
					this.LogMsg(string.Format("Resources.UnrecognizedAutoProfileStateException: {0}", request.FrontInfo.AutoProfileState.ToString()));

					response = null;
				}

				// Send the response.
				timer.Stop();

				if (response != null)
				{
					// The response carries the timing of receive-to-process work and the request's
					// sheet serial number, so the caller can match it.
					response.CPUTime = timer.TotalCPUTime;
					response.ElapsedTime = timer.ElapsedTime;
					response.SheetSerialNumber = request.SheetSerialNumber;

					timer.Reset();
					timer.Start();

					nRetryFailedCallCount = 0;

					// Retry loop
					do
					{
						++nRetryFailedCallCount;
						exitNow = false;

						try
						{
							// A RemotingException is retried up to the limit, one second apart,
							// and giving up or cancellation ends the worker. Any other exception
							// ends the attempt without a retry, and the worker moves on to the
							// next request unless cancellation was requested.
							m_vrsQueueRemote.SendResponse(response, nProcessId);
						}
						catch (RemotingException exc)
						{
							exitNow = true;

							this.LogMsg(String.Format("{0} failed to SendResponse, pid={1}, exception message={2}", 
								"Server.ProcessRequests", nProcessId, exc.Message));

							bCancellationRequested = m_bCancellationRequested;
							if (bCancellationRequested)
								break;
							else if (nRetryFailedCallCount < remoteCallRetryLimit)
								Thread.Sleep(1000);
							else
							{
								LogMsg(String.Format("{0} failed to SendResponse {1} times, server pid {2} exiting.", 
									"Server.ProcessRequests", nRetryFailedCallCount,  nProcessId));

								break;
							}
						}
						catch
						{
							bCancellationRequested = m_bCancellationRequested;
							if (bCancellationRequested)
								break;
						}
					} while (exitNow);

					timer.Stop();

					if (exitNow || bCancellationRequested)
						break;
				}
			}

			// Clean up the image storage.
			Galtarix.Eclipse.Toolkit.Storage.ImageStorage.Terminate();
			this.LogMsg("Terminated image storage.");

			m_bWorkerExited = true;
		}

        /// <summary>
        /// Writes the license level, the DSO flag and, for folder scans, the skew settings into the
        /// global bag. A failed license write is logged and stops the rest.
        /// </summary>
        private void SetLicense(VrsRequest request)
        {
            string InputImageFilename = string.Empty;
            string BackImageFilename = string.Empty;

            bool fileExists1 = false;
            bool fileExists2 = false;

            if (request.FrontInfo != null) InputImageFilename = request.FrontInfo.InputImageFilename;
            if (string.IsNullOrEmpty(InputImageFilename) == false) fileExists1 = File.Exists(InputImageFilename);

            if (request.BackInfo != null) BackImageFilename = request.BackInfo.InputImageFilename;
            if (string.IsNullOrEmpty(BackImageFilename) == false) fileExists2 = File.Exists(BackImageFilename);


            // Fallback when GetLicenseLevel throws, for example on a null page, which
            // ValidateImageLicense does not check.
            EclipseLicenseLevel licenseLevel = (EclipseLicenseLevel) 0x00; // err_068 File not found.. Defalut Basic

            try
            {
                licenseLevel = GetLicenseLevel(request);
            }
            catch (Exception ex)
            {
                this.LogMsg(string.Format("INFO: Server.SetLicense: Failed to GetLicenseLevel for specified request: Exception message={0}\r\n{1}", ex.Message, ex.StackTrace));
                this.LogMsg(string.Format("INFO: Server.SetLicense: Front: {0};[{1}], Back: {2};[{3}]", InputImageFilename, fileExists1, BackImageFilename, fileExists2));
            }

            // Collapses the level to two values: anything above 0x40 becomes Desktop, while 0x40
            // or the fallback 0 become Basic.
            licenseLevel = ((int)licenseLevel > 0x40) ? EclipseLicenseLevel.Desktop : EclipseLicenseLevel.Basic; // 0x40 : Basic, 0x80 : Bank


            int nReturn = Galtarix.Eclipse.Toolkit.KPM.KAS_SetSettingDword(m_hGlobalBag, "VRS.Master.Image.L.Level", "Attribute.Value", (int)licenseLevel);
            if (nReturn != 0)
            {
                this.LogMsg(string.Format(Resources.LicenseLevelWriteFailedException, nReturn));
                return;
            }

            nReturn = Galtarix.Eclipse.Toolkit.KPM.KAS_SetSettingDword(m_hGlobalBag, "The.DSO.Flag", "Attribute.Value", (int)request._DSO);

            // Requests without FolderScan leave the skew and fast-rotation settings unchanged.
            if (request.VrsCmdString.Contains("FolderScan") == true)
            {
                Galtarix.Eclipse.Toolkit.KPM.KAS_SetSettingDword(m_hGlobalBag, "CSkewDetect.max_median_diff", "Attribute.Value", 18);
                
                if (request.VrsCmdString.Contains("BarEnable=1") == true)
                {
                    // Fast rotation is switched off only when barcodes are enabled together with
                    // colour detection or ColorMode=1; every other folder scan switches it on.
                    if (request.VrsCmdString.Contains("ColorDetect=1") || request.VrsCmdString.Contains("ColorMode=1"))
                    {
                        Galtarix.Eclipse.Toolkit.KPM.KAS_SetSettingDword(m_hGlobalBag, "CSkwCor.Do_Fast_Rotation.Bool", "Attribute.Value", 0);
                        return;
                    }
                }

                Galtarix.Eclipse.Toolkit.KPM.KAS_SetSettingDword(m_hGlobalBag, "CSkwCor.Do_Fast_Rotation.Bool", "Attribute.Value", 1);
            }
        }

        /// <summary>
        /// Either page failing validation gives Basic. Otherwise the numerically lower of the two
        /// page levels wins.
        /// </summary>
        private static EclipseLicenseLevel GetLicenseLevel(VrsRequest request)
		{
			if ((!ValidateImageLicense(request.FrontInfo)) || (!ValidateImageLicense(request.BackInfo)))
			{
				return EclipseLicenseLevel.Basic;
			}

			return (EclipseLicenseLevel) Math.Min((int) (LevelOf(request.FrontInfo)), (int) (LevelOf(request.BackInfo)));
		}

		private static bool ValidateImageLicense(VrsRequest.PageInfo info)
		{
			// A page without an input image passes. Otherwise the stored validator must equal the
			// one computed from the image and the level the page claims.
			return info.InputImageFilename == null || info.EclipseLicenseValidator == LicenseValidation.GetImageValidator(new ImageInfo(info.InputImageFilename), info.EclipseLicenseLevel);
		}

		private static EclipseLicenseLevel LevelOf(VrsRequest.PageInfo info)
		{
			// A page without an input image counts as BlankPage in the comparison.
			return info.InputImageFilename == null ? EclipseLicenseLevel.BlankPage : info.EclipseLicenseLevel;
		}


		/// <summary>
		/// Ends VrsCmd and closes the writer passed to the constructor. Errors are swallowed, and
		/// later LogMsg calls then write nothing.
		/// </summary>
		private void TerminateServer()
		{
			try
			{
				if (m_vrsCmd != null)
				{
					m_vrsCmd.Term();
				}

				if (m_log != null)
				{
					m_log.Flush();
					m_log.Close();
					m_log = null;
				}
			}
			catch
			{
				// Ignore any errors here
			}
		}
	
		/// <summary>
		/// Each line is stamped with the current culture's general date and time and flushed at
		/// once.
		/// </summary>
		private void LogMsg(string strMsg)
		{
			if (m_log != null)
			{
				m_log.WriteLine(string.Format("{0} {1}", DateTime.Now.ToString("G"), strMsg));
				m_log.Flush();
			}
		}

		#endregion
	}
}
