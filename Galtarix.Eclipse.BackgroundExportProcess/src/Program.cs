namespace Galtarix.Eclipse.BackgroundExportProcess
{
   using System;
   using System.Collections;
   using System.Diagnostics;
   using System.IO;
   using System.Runtime.Remoting;
   using System.Runtime.Remoting.Channels;
   using System.Runtime.Remoting.Channels.Ipc;
   using System.Security.Principal;
   using System.Threading;
   using System.Windows.Forms;
   using Galtarix.Eclipse.EclipseScanManagement;
   using Galtarix.Eclipse.EclipseStorage;
   using Galtarix.Eclipse.EclipseTools;
   using Galtarix.Eclipse.JobsManagement;
   using Galtarix.Eclipse.Toolkit;
   using Galtarix.Eclipse.Toolkit.Storage;
   using Galtarix.VRS.UI.Common.Tools;
   using Tools;

   /// <summary>
   /// Provides the entry point for the application
   /// </summary>
   static class Program
   {
#pragma warning disable 169, 414
      private static ManualResetEvent sm_oMre = new ManualResetEvent(false);
#pragma warning restore 169, 414
      private static object sm_oLock = new object();
      private static volatile bool sm_bParentExited = false;
      private static int sm_nParentProcessID = 0;
      private static RemoteExportTask m_RemoteExportTask;

      /// <summary>
      /// The main entry point for the application.
      /// </summary>
      [STAThread]
      static int Main(string[] args)
      {
         AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(UnhandledExceptionHandler);
         Application.ThreadException += new ThreadExceptionEventHandler(ThreadExceptionHandler);

         AppSettingsManager appSettings = InitAppSettingsManager();
         bool bEventValid = false;
         Thread monitorThread = null;
         IpcChannel channel = null;

         try
         {
            Utilities.SetVrsLanguage(Utilities.GetVRSLanguage(appSettings.SelectedUILanguage));

            Application.SetCompatibleTextRenderingDefault(false);

            // We expect 2 or 3 or 4 command line arguments.
            // arg[0] portname	-	 creates the ipc channel with this name so that the main KE process can connect to it.
            // arg[1] object URI - Creates a Distribured Object with this name. It is passed on to the main KE process so that it can 
            //							   communicate with this process.		
            // arg[2] (optional argument) - This is used to pass the Process ID of the main KE process.
            // This information is usefull if the main KE process dies unexpectedly. This process does not work quitely in the background.
            // It should always be running as long as there is a batch open in the main KE process. In that case, this process can monitor the life
            // of the main KE process and unless it is signaled to shut down, it can keep exporting the batches added to the QueuedBatches list.
            // If the main KE process dies, then this process can handle the shutdown work.
            // arg[3] - main form handle (obsolete since 3.3 due to WPF mails view, but still sent as 0)
            if (args.Length < 2)
            {
               MessageBox.Show(Resources.InvalidArgumentsException, Resources.ExportProcessErrorCaption);
               return 1;
            }

            string portname = args[0];
            if (string.IsNullOrEmpty(portname))
            {
               MessageBox.Show(Resources.MissingPortNameArgException, Resources.ExportProcessErrorCaption);
               return 1;
            }

            string objectURI = args[1];
            if (string.IsNullOrEmpty(objectURI))
            {
               MessageBox.Show(Resources.MissingObjectURIArgException, Resources.ExportProcessErrorCaption);
               return 1;
            }

            if (args.Length >= 3)
            {
               string arg2 = args[2];
               if (!string.IsNullOrEmpty(arg2))
               {
                  lock (sm_oLock)
                  {
                     if (Int32.TryParse(arg2, out sm_nParentProcessID))
                     {
                        monitorThread = new Thread(MonitorCallerProcess);
                        monitorThread.Name = "Monitor Thread";
                        monitorThread.Priority = ThreadPriority.BelowNormal;
                        monitorThread.Start();
                     }
                     else
                     {
                        return 1;
                     }
                  }
               }
            }

            int mainFormHandle = 0;
            if (args.Length >= 4)
            {
               string arg3 = args[3];
               if (!string.IsNullOrEmpty(arg3))
               {
                  mainFormHandle = Int32.Parse(arg3);
               }
            }

            // Set this process to have a priority above normal, since it is doing a batch
            // process and we want it to go faster.  It probably also makes sense for the
            // main window be be lower than normal since the main window isn't doing any much
            // processing in this case.
            try
            {
               System.Diagnostics.Process.GetCurrentProcess().PriorityClass = ProcessPriorityClass.AboveNormal;
            }
            catch (System.ComponentModel.Win32Exception)
            {
               // Linux: raising the priority needs root; without it the export runs at normal priority.
            }

            // Determine the Galtarix Express application data folder.
            // NOTE: This an hard-wired assumption. Use of registry or other mechanism needs to be explored 
            // in the future.
            string strProgramData = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData);
            string strKEAppData = Path.Combine(strProgramData, @"Galtarix\Galtarix Express 3.3");
            if (!Directory.Exists(strKEAppData))
            {
               Directory.CreateDirectory(strKEAppData);
            }

            LogManager logManager = LogManager.GetInstance();

            const string fileName = "logBgrExport.txt";
            const string prevFileName = "logBgrExportPrev.txt";
            logManager.Initialize(fileName, prevFileName, 
               @"Galtarix\Galtarix Express", strKEAppData, LogLevel2.Normal);

            Hashtable channelProperties = new Hashtable();
            channelProperties["portName"] = portname;
            using (WindowsIdentity currentIdentity = WindowsIdentity.GetCurrent())
            {
               channelProperties["authorizedGroup"] = currentIdentity.Name;
            }
            channelProperties["exclusiveAddressUse"] = true;

            BinaryServerFormatterSinkProvider binaryServerFormatterSinkProvider = new BinaryServerFormatterSinkProvider();
            binaryServerFormatterSinkProvider.TypeFilterLevel = System.Runtime.Serialization.Formatters.TypeFilterLevel.Full;

            BinaryClientFormatterSinkProvider binaryClientFormatterSinkProvider = new BinaryClientFormatterSinkProvider();
            channel = new IpcChannel(channelProperties, binaryClientFormatterSinkProvider, binaryServerFormatterSinkProvider);
            ChannelServices.RegisterChannel(channel, false);

            string objectUri = "ipc://" + portname + "/" + objectURI;

            // now retrieve the object u.r.i to get  reference to the RemoteExportTask(accessible only through this process) in the same thread
            m_RemoteExportTask = (RemoteExportTask)Activator.GetObject(typeof(RemoteExportTask), objectUri);

            // Call RegisterWellKnownServiceType to register the RemoteExportTask interface(WellKnown Service Type) on the server so that
            // remote client can call them using the registered url in the same thread
            RemotingConfiguration.RegisterWellKnownServiceType(typeof(RemoteExportTask), objectURI, WellKnownObjectMode.Singleton);

            m_RemoteExportTask.ExportAsyncCompleted += new System.EventHandler<ExportAsyncCompletedEventArgs>(RemoteExportTask_ExportAsyncCompleted);
            m_RemoteExportTask.PercentageProcessed += new System.EventHandler<PercentageProcessedEventArgs>(RemoteExportTask_PercentageProcessed);
            m_RemoteExportTask.ExportAsyncQueued += new System.EventHandler<ExportAsyncCompletedEventArgs>(RemoteExportTask_ExportAsyncQueued);
            m_RemoteExportTask.ResetMainFormHandle(mainFormHandle);
            m_RemoteExportTask.InitializeLogManager("Galtarix Express", AppSettingsManager.DatabaseVersion, LogLevel2.Normal);

            // Set the Application Version.
            appSettings.ProductVersion = System.Windows.Forms.Application.ProductVersion;

            InitStorage(appSettings);

            EclipseScanManager eclipseScanManager = null;
            bool done = false;

            try
            {
               eclipseScanManager = EclipseScanManager.GetInstance();
               // The scan manager is initialized without the UndoRedoManager of the main process,
               // since it cannot be shared with this process. Undo/redo (or scanning) isn't accessible
               // while export is running.
               eclipseScanManager.Initialize(logManager, null, appSettings, null);

               // Initialize the image and Ocr services.
               ImageStorage.Initialize();
               EclipseUtilities.InitializeOCR();

               // Signal that we a running and that main KE process can start exporting.
               bEventValid = sm_oMre.Set();

               while (!done)
               {
                  lock (sm_oLock)
                  {
                     done = sm_bParentExited;
                  }

                  if (!done)
                  {
                     // Note that this code is always going to run no matter what When the batch is open in the main KE process,
                     // the m_RemoteExportTask will be non-null since in OpenBatch method, we call DomainManager::InitializeExportProcess, 
                     // that opens up the remote objectUri and get a the m_RemoteExportTask. If a batch is not open, it means in this process m_RemoteExportTask will be null.
                     // Any failure to communicate with remote object would get swallowed up and display should not show up.
                     // If any thing goes wrong with the ipc channel in this process, exception  will be thrown, and we eat those.

                     try
                     {
                        if (m_RemoteExportTask != null)
                        {
                           Console.WriteLine(string.Concat("Queued batches ", m_RemoteExportTask.QueuedBatches.Count));
                           if (m_RemoteExportTask.QueuedBatches.Count > 0)
                           {
                              if (!m_RemoteExportTask.IsExporting)
                              {
                                 m_RemoteExportTask.ExportAsync();
                              }

                              Console.WriteLine(string.Concat("Wait for complete... Export Status ", m_RemoteExportTask.Status.ExportResult));
                              while (m_RemoteExportTask.Status.ExportResult == ExportResult.InProgress)
                              {
                                 Thread.Sleep(1000);
                                 Console.WriteLine(string.Concat("Wait for complete... Export Status ", m_RemoteExportTask.Status.ExportResult));
                                 Application.DoEvents();
                              }
                           }
                        }
                     }
                     catch
                     {
                     } // Eat the exception.
                  }

                  Application.DoEvents();
                  // Don't want this thread to max the cpu.
                  Thread.Sleep(100);
               }
            }
            catch
            {
            } // Eat the exception.
            finally
            {
               try
               {
                  EclipseUtilities.DisposeOCR();
               }
               catch
               {
               }

               try
               {
                  if (eclipseScanManager != null)
                  {
                     eclipseScanManager.Exit();
                     eclipseScanManager = null;
                  }
               }
               catch
               {
               }

               try
               {
                  ImageStorage.Terminate();
               }
               catch
               {
               }
            }
            return 0;
         }
         catch (System.Runtime.Remoting.RemotingException re)
         {
            LogManager logManager = LogManager.GetInstance();
            logManager.Log(null, re, LogLevel2.Normal);
            return 1;
         }
         catch (Exception exc)
         {
            HandleException(exc);
            return 1;
         }
         finally
         {
            Storage.Terminate();

            if (monitorThread != null && monitorThread.IsAlive)
            {
               try
               {
                  monitorThread.Abort();
               }
               catch
               {
               }
            }

            if (m_RemoteExportTask != null)
            {
               m_RemoteExportTask.ExportAsyncCompleted -= new System.EventHandler<ExportAsyncCompletedEventArgs>(RemoteExportTask_ExportAsyncCompleted);               
               m_RemoteExportTask.PercentageProcessed -= new System.EventHandler<PercentageProcessedEventArgs>(RemoteExportTask_PercentageProcessed);
               m_RemoteExportTask.ExportAsyncQueued -= new System.EventHandler<ExportAsyncCompletedEventArgs>(RemoteExportTask_ExportAsyncQueued);
            } 
 
            if (channel != null)
            {
               try
               {
                  ChannelServices.UnregisterChannel(channel);
               }
               catch
               {
               }
            }

            if (sm_oMre != null)
            {
               sm_oMre.Dispose();
            }
         }
      }

      private static void RemoteExportTask_ExportAsyncQueued(object sender, ExportAsyncCompletedEventArgs e)
      {
      }

      private static void RemoteExportTask_PercentageProcessed(object sender, PercentageProcessedEventArgs e)
      {
      }

      private static void RemoteExportTask_ExportAsyncCompleted(object sender, ExportAsyncCompletedEventArgs e)
      {
      }

      private static AppSettingsManager InitAppSettingsManager()
      {
         string programDataFolderPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
         string appDataFolderPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
         string appDataPath = Path.Combine(programDataFolderPath, @"Galtarix\Galtarix Express 3.3");
         string rolesPath = Path.Combine(appDataFolderPath, @"Galtarix Express");

         string strInstall = Toolkit.Utils.GetInstallationType();
         string dbClientJobPath = Toolkit.Utils.GetDatabasePath();
         string jobsPath = string.Empty;
         string batchesPath = string.Empty;
         string jobTemplatesPath = string.Empty;
         string scannersPath = string.Empty;
         string roleTemplatesPath = string.Empty;
         string profileTemplatesPath = string.Empty;
         string scriptsPath = string.Empty;
         if (string.Compare("CLIENTSERVER", strInstall, StringComparison.OrdinalIgnoreCase) == 0)
         {
            jobsPath = Path.Combine(dbClientJobPath, "Jobs");
            batchesPath = Path.Combine(dbClientJobPath, "Batches");
            jobTemplatesPath = Path.Combine(dbClientJobPath, @"Templates\Jobs");

            scannersPath = Path.Combine(appDataPath, @"Scanners\Profiles");
            roleTemplatesPath = Path.Combine(appDataPath, "Roles");
            profileTemplatesPath = appDataPath; // Not used.
            scriptsPath = Path.Combine(appDataPath, "Scripts");
         }
         else
         {
            jobsPath = Path.Combine(appDataPath, "Jobs");
            batchesPath = Path.Combine(appDataPath, "Batches");
            jobTemplatesPath = Path.Combine(appDataPath, @"Templates\Jobs");

            scannersPath = Path.Combine(appDataPath, @"Scanners\Profiles");
            roleTemplatesPath = Path.Combine(appDataPath, "Roles");
            profileTemplatesPath = appDataPath; // Not used.
            scriptsPath = Path.Combine(appDataPath, "Scripts");
         }

         return AppSettingsManager.CreateInstance(
            string.Empty,
            jobsPath,
            batchesPath,
            jobTemplatesPath,
            scannersPath,
            appDataPath,
            roleTemplatesPath,
            profileTemplatesPath,
            rolesPath,
            RoleType.Galtarix,
            string.Empty,
            scriptsPath);
      }

      private static void InitStorage(AppSettingsManager appSettings)
      {
         AppMode appMode = AppMode.ClientServer;

         if (Toolkit.Utils.GetInstallationType() == "STANDALONE")
         {
            appMode = AppMode.Standalone;
         }

         Storage.Init(appMode, appSettings);
      }

      /// <summary>
      /// Get the parent process and watches it in a separate thread.
      /// </summary>
      [STAThread]
      private static void MonitorCallerProcess()
      {
         try
         {
            sm_oMre.WaitOne();

            using (Process parentProcess = Process.GetProcessById(sm_nParentProcessID))
            {
               // Polled: under Mono, WaitForExit returns at once for a process that this one did not start.
               while (!parentProcess.HasExited)
               {
                  Thread.Sleep(500);
               }

               lock (sm_oLock)
               {
                  sm_bParentExited = true;
               }
            }
         }
         catch
         {
            lock (sm_oLock)
            {
               sm_bParentExited = true;
            }
         }
      }

      private static void UnhandledExceptionHandler(object sender, UnhandledExceptionEventArgs e)
      {
         HandleException((Exception)e.ExceptionObject);
      }

      private static void ThreadExceptionHandler(object sender, ThreadExceptionEventArgs e)
      {
         HandleException(e.Exception);
      }

      private static void HandleException(Exception exc)
      {
         string message = string.Format(Resources.ExportProcessUnhandledException, exc.GetType().Name, exc.Message);
         message += "\n\n"; //$NON-NLS-1$
         message += exc.StackTrace;
         MessageBox.Show(message, Resources.ExportProcessErrorCaption);
         Storage.Terminate();
      }
   }
}
