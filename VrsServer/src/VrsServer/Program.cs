/*
 * Starts a server for the parent process whose ID is args[0], runs it until that parent exits, and
 * returns 0, or 1 on bad arguments or an exception. Main parses the options, opens a per-process
 * log file and builds a Server that connects to the queue URL. A monitor thread polls the parent
 * and sets a flag under sm_oLock. The main thread checks that flag every 100 ms, pumping window
 * messages meanwhile, and calls Server.Stop once the flag is set. The same log writer is handed to
 * Server and closed again in Main's finally block.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using System.Diagnostics;
using System.IO;
using System.Globalization;
using System.Security.Permissions;

namespace VrsServer
{
	internal static class Program
	{
		static private object sm_oLock = new Object();
		/// <summary>
		/// Written by the monitor thread and read by Main's wait loop, both under sm_oLock.
		/// </summary>
		static volatile private bool sm_bParentExited = false;

		/// <summary>
		/// Parent process ID parsed from args[0]; stays 0 when no arguments are given.
		/// </summary>
		static int sm_nParentProcessID = 0;


		// Error log file
		static StreamWriter m_errorLogStream = null;


		[STAThread]
		static int Main(string[] args)
		{
			// For Arabic cultures the number format's native digits are replaced with the
			// invariant culture's. The UI culture is then made the same, and Server later copies
			// it onto its worker thread.
			if (Thread.CurrentThread.CurrentCulture.TwoLetterISOLanguageName.Equals("ar"))
			{
				CultureInfo ciCustom = new CultureInfo(Thread.CurrentThread.CurrentCulture.Name);
				ciCustom.NumberFormat.NativeDigits = CultureInfo.InvariantCulture.NumberFormat.NativeDigits;
				Thread.CurrentThread.CurrentCulture = ciCustom;
			}

			Thread.CurrentThread.CurrentUICulture = Thread.CurrentThread.CurrentCulture;
			AppDomain.CurrentDomain.UnhandledException += UnhandledExceptionHandler;
			Application.ThreadException += ThreadExceptionHandler;

			int returnValue = 0;
			Server server = null;

			try
			{
				Application.SetCompatibleTextRenderingDefault(false);

				// method vars
				bool show = false;

				string requestKey = string.Empty;
				int nIndex = 0;
				string sLogRoot = string.Empty;
				string sLogFile = string.Empty;
				// A non-numeric first argument returns 1 before any log file exists.
				if (!(args.Length == 0) && !int.TryParse(args[0], out sm_nParentProcessID))
					return 1;

				//args
				nIndex = 1;
				// Options start at index 1, and parsing stops at the first argument without a
				// leading slash, which is taken as the queue URL. Example: "1234 /show /logD:\Logs
				// URL" gives show = true, log root D:\Logs, log file D:\Logs\VrsServer<pid>.log,
				// and nIndex pointing at URL.
				while (nIndex < args.Length)
				{
					string arg = args[nIndex];

					if (!arg.StartsWith("/"))
						break;

					if (arg.Equals("/show", StringComparison.OrdinalIgnoreCase))
						show = true;

					else if (arg.StartsWith("/id", StringComparison.OrdinalIgnoreCase))
						requestKey = arg.Substring(3);

					else if (arg.StartsWith("/log", StringComparison.OrdinalIgnoreCase))
					{
						// The folder follows the option name directly, with no separator.
						sLogRoot = arg.Substring(4);
						sLogFile = sLogRoot + "\\VrsServer" + Process.GetCurrentProcess().Id.ToString() + ".log";
					}
					else
					{
						MessageBox.Show(String.Format(Resources.UnknownOptionError, arg), Resources.VrsServerErrorCaption);
						return 1;
					}

					nIndex++;
				}

				if (string.IsNullOrEmpty(sLogRoot) == true)
				{
					// Without /log, the file goes under the common application data folder, still
					// named after this process's ID.
					sLogRoot = Application.CommonAppDataPath + "\\VrsServer";
					sLogFile = sLogRoot + "\\VrsServer" + Process.GetCurrentProcess().Id.ToString() + ".log";
				}

				if (Directory.Exists(sLogRoot) == false)
					Directory.CreateDirectory(sLogRoot);

				// An existing file with this name is appended to rather than overwritten.
				m_errorLogStream = (File.Exists(sLogFile) == true) ? File.AppendText(sLogFile) : File.CreateText(sLogFile);


				// We require the VrsQueue remoting URL
				if (nIndex >= args.Length)
				{
					// Reached when every argument was an option or there were none. The log is
					// already open here, and finally closes it.
					MessageBox.Show(Resources.MissingVrsQueueRemoteException, Resources.VrsServerErrorCaption);
					return 1;
				}
				string vrsQueueURL = args[nIndex++];

				// Create the monitor thread
				Thread threadMonitorCallerProcess = new Thread(new ThreadStart(MonitorCallerProcess));
				threadMonitorCallerProcess.Name = "Monitor Thread";
				// The monitor is started before the server is set up, so a parent that exits
				// during setup still sets the flag.
				threadMonitorCallerProcess.Start();

				// Create and initialize Server
				server = new Server(vrsQueueURL, show, m_errorLogStream);

				// When Initialize fails, only a message is shown, and returnValue stays 0.
				if (server.Initialize())
				{
					// Start
					server.Run();

					// Monitor Galtarix.IPEngine.exe process end
					bool bExited = false;

					while (!bExited)
					{
						lock (sm_oLock)
						{
							// The loop runs until the flag is seen. After Stop returns, bExited is
							// true, so the loop ends.
							bExited = sm_bParentExited;
						}

						if (bExited)
						{
							// IP Engine Termination
							server.Stop();
						}
						else
						{
							Thread.Sleep(100);

							// Pumps window messages so the optional main form keeps responding
							// while this thread waits.
							Application.DoEvents();
						}
					}
				}
				else
				{
					MessageBox.Show(Resources.FailedToConnectWithClientException, Resources.VrsServerErrorCaption);
				}
			}
			catch (Exception ex)
			{
				HandleException(ex);
				returnValue = 1;
			}
			finally
			{
				// Close the log file
				CloseLog();
			}

			return returnValue;
		}	// Main()

		/// <summary>
		/// Setting the field to null makes later calls, and the null check in HandleException, skip
		/// the writer.
		/// </summary>
		private static void CloseLog()
		{
			if (m_errorLogStream != null)
			{
				m_errorLogStream.Close();

				m_errorLogStream = null;
			}
		}

		private static void UnhandledExceptionHandler(object sender, UnhandledExceptionEventArgs e)
		{
			HandleException((Exception)e.ExceptionObject);
		}

		private static void ThreadExceptionHandler(object sender, System.Threading.ThreadExceptionEventArgs e)
		{
			HandleException(e.Exception);
		}

		/// <summary>
		/// Shared by Main's catch and both global exception handlers. It shows the type, message
		/// and stack trace, writes them to the log if it is open, and then closes the log.
		/// </summary>
		private static void HandleException(Exception exc)
		{
			string msg = String.Format(Resources.VrsServerUnhandledException, exc.GetType().Name, exc.Message) + "\n\n" + exc.StackTrace;

			MessageBox.Show(msg, Resources.VrsServerErrorCaption);

			// Write the error message to the log file too.
			if (m_errorLogStream != null)
			{
				m_errorLogStream.Write(msg);
			}

			CloseLog();
		}

		[STAThread]
		static private void MonitorCallerProcess()
		{
			try
			{
				// GetProcessById throws when no process has this ID; the catch below then treats
				// the parent as already gone.
				using (Process p = Process.GetProcessById(sm_nParentProcessID))
				{
					// Polled: under Mono, WaitForExit returns at once for a process that this one did not start.
					while (!p.HasExited)
						Thread.Sleep(500);
					lock (sm_oLock)
					{
						sm_bParentExited = true;
					}
				}
			}
			catch
			{
				// Galtarix.IPEngine.exe might terminate with this way
				lock (sm_oLock)
				{
					sm_bParentExited = true;
				}
			}
		}
	}
}
