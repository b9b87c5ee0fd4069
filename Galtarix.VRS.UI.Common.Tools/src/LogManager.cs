using System;
using System.IO;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using System.Threading;
using Galtarix.VRS.UI.Common.Tools.Properties;

namespace Galtarix.VRS.UI.Common.Tools
{
  /// <summary>
  /// Writes to a log file with rotation. When the file grows past m_cnLogFileLen it becomes the
  /// previous log, and only one previous file is kept.
  /// </summary>
  public class LogManager
  {
    private const string cm_strLogFileName = "log.txt";
    private const string cm_strPrevLogFileName = "logPrev.txt";

    /// <summary> singleton class </summary>
    /// <returns>instance of LogManager</returns>
    [Obsolete("CreateInstance() method is obsoleted.")]
    public static LogManager CreateInstance()
    {
      // No lock is taken, unlike GetInstance, so concurrent first calls can create separate
      // instances.
      if (m_logManager == null)
        m_logManager = new LogManager();

      return m_logManager;
    }

    #region Members

    private static object sm_oLock = new object();


    private static LogManager m_logManager = null;

    /// <summary>
    /// The size limit is 1 MiB (1024 × 1024 bytes). It is checked before each write, so the file
    /// can grow past the limit by one entry.
    /// </summary>
    private int m_cnLogFileLen = 1048576;
    
    private string m_strPrevLogFileName = string.Empty;

    private string m_strLogFilePath = null;

    private string m_strLogFullFileName = null;

    private LogLevel2 m_eLogLevel = LogLevel2.Application;

    private ReaderWriterLock m_oReaderWriterLock = new ReaderWriterLock();

    private string m_strAppName = string.Empty;

    /// <summary>
    /// The name each level is written under; LogLevel2 gives most levels several names.
    /// </summary>
    private static readonly string[] sm_LevelNames = { "Debug", "Warning", "Error", "Application", "Fatal", "LogNone" };

    #endregion

    #region Accessibility

    public static LogManager GetInstance()
    {
      lock (sm_oLock)
      {
        if (m_logManager == null)
          m_logManager = new LogManager();

        return m_logManager;
      }
    }

    public static bool Initialized
    {
      get { return m_logManager != null; }
    }

    public string LogFilePath
    {
      get { return m_strLogFilePath; }
      set { m_strLogFilePath = value; }
    }

    public string LogFullFileName
    {
      get { return m_strLogFullFileName; }
      set { m_strLogFullFileName = value; }
    }

    public LogLevel2 LogLevel
    {
      get { return m_eLogLevel; }
      set { m_eLogLevel = value; }
    }

    #endregion

    #region Implementation

    #region Public

    /// <summary>Initializes log file path and name based upon the input parameters.</summary>
    /// <param name="strAppName">the name of the application</param>
    /// <param name="strLogFilePath">the path to the directory where log file is to be
    /// kept</param>
    /// <param name="oLogLevel">level to determine what type of log messages need to be logged 
    /// to the file.</param>
    public void Initialize(string strAppName, string strLogFilePath, LogLevel2 oLogLevel)
    {
      // Uses the default names log.txt and logPrev.txt.
      Initialize(cm_strLogFileName, cm_strPrevLogFileName, strAppName, strLogFilePath, oLogLevel);
    }

    /// <summary>Initializes log file path and name based upon the input parameters.</summary>
    /// <param name="strLogFileName">log file name</param>
    /// <param name="strPrevLogFileName">previous log file name</param>
    /// <param name="strAppName">the name of the application</param>
    /// <param name="strLogFilePath">the path to the directory where log file is to be</param>
    /// <param name="oLogLevel">level to determine what type of log messages need to be logged</param>
    public void Initialize(string strLogFileName, string strPrevLogFileName, string strAppName, 
      string strLogFilePath, LogLevel2 oLogLevel)
    {
      try
      {
        m_strPrevLogFileName = strPrevLogFileName;
        m_strAppName = strAppName;
        string strLogFullFileName = Path.Combine(strLogFilePath, strLogFileName);

        LogFilePath = strLogFilePath;
        LogLevel = oLogLevel;

        // The file name is only swapped under the writer lock, so a Log call in progress finishes
        // on the old file.
        if (strLogFullFileName != LogFullFileName)
        {
          try
          {
            // If the lock cannot be taken within 60 s, an exception is thrown and the failure is
            // reported to the event log, not the log file.
            m_oReaderWriterLock.AcquireWriterLock(60000);
            try
            {
              LogFullFileName = strLogFullFileName;
            }
            finally
            {
              m_oReaderWriterLock.ReleaseWriterLock();
            }
          }
          catch (Exception exp)
          {
            EventLog oEventLog = new EventLog();
            // The source name contains the exception message. Writing an entry may itself throw,
            // and that is caught by the outer handler, which shows a message box.
            oEventLog.Source = m_strAppName + ": " + exp.Message;
            switch (oLogLevel)
            {
              case LogLevel2.Debug:
              case LogLevel2.Error:
              case LogLevel2.Fatal:
                oEventLog.WriteEntry("Writing to event log.", EventLogEntryType.Error);
                break;
              case LogLevel2.Warning:
                oEventLog.WriteEntry("Writing to event log.", EventLogEntryType.Warning);
                break;
              default:
                oEventLog.WriteEntry("Writing to event log.", EventLogEntryType.Information);
                break;
            }
          }
        }
      }
      catch (Exception ex)
      {
        EclipseMessageBox.ShowMessage(string.Format(Galtarix.VRS.UI.Common.Tools.Properties.Resources.LogManager_InitializationException, ex.Message), MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
      }
    }

    public void Exit()
    {
      // This only resets the level; the file settings remain.
      LogLevel = LogLevel2.Application;
    }
    
    /// <summary>A more general purpose log method used to log the exception object
    /// only if the log level passed is higher than or equal to
    /// what is set in the log manager of the application</summary>
    /// <param name="oSource">object that originated the call</param>
    /// <param name="exception">exception object that need to be logged</param>
    /// <param name="eLogLevel">more details</param>
    public void Log(object oSource, Exception exception, LogLevel2 eLogLevel)
    {
      if (exception == null)
        return;

      string strLogMessage = string.Empty;
      switch (eLogLevel)
      {
        case Tools.LogLevel2.Application:
        case Tools.LogLevel2.Debug:
        case Tools.LogLevel2.Warning:
        case Tools.LogLevel2.Error:
          // When the message already begins with a newline, no extra newline is inserted before
          // the stack trace.
          if (string.IsNullOrEmpty(exception.StackTrace))
            strLogMessage = exception.Message;
          else if (exception.Message.StartsWith(Environment.NewLine))
            strLogMessage = exception.Message + exception.StackTrace;
          else
            strLogMessage = exception.Message + Environment.NewLine + exception.StackTrace;
          break;
        // Fatal records the whole inner-exception chain, with the innermost exception first.
        case Tools.LogLevel2.Fatal:
          strLogMessage = GetExceptionMessageChain(exception);
          break;
      }

      Log(oSource, strLogMessage, eLogLevel);
    }

    /// <summary>A more general purpose log method used to log the exception object
    /// only if the log level passed is higher than or equal to
    /// what is set in the log manager of the application</summary>
    /// <param name="oSource">the object that written the log message</param>
    /// <param name="strLogMessage">string that need to be written to the log file</param>
    /// <param name="eLogLevel">the level of the log message</param>
    public void Log(object oSource, string strLogMessage, LogLevel2 eLogLevel)
    {
      bool bWithThreadInfo = false;
      // when log level is Application, thread info will be added
      switch (eLogLevel)
      {
        case LogLevel2.Application:
          bWithThreadInfo = true;
          break;
        case LogLevel2.Debug:
        case LogLevel2.Error:
        case LogLevel2.Fatal:
        case LogLevel2.Warning:
          bWithThreadInfo = false;
          break;
      }
      Log(oSource, strLogMessage, eLogLevel, bWithThreadInfo);
    }

    private void Log(object oSource, string strLogMessage, LogLevel2 eLogLevel, bool bWithThreadInfo)
    {
      // Messages below the current level are dropped. This relies on the numeric order of
      // LogLevel2 values.
      if (eLogLevel < LogLevel)
        return;
      try
      {
        // The writer lock is used because rotation moves the file. If the lock times out, the
        // exception is handled below and the finally block releases only a lock that is actually
        // held.
        m_oReaderWriterLock.AcquireWriterLock(30000);

        string strPrevLogFullPath = Path.Combine(LogFilePath, m_strPrevLogFileName);
        if (File.Exists(LogFullFileName))
        {
          FileInfo oFileInfo = new FileInfo(LogFullFileName);
          if (oFileInfo.Length > m_cnLogFileLen)
          {
            // The old previous log is deleted first, because MoveTo fails when the target exists.
            if (File.Exists(strPrevLogFullPath))
              File.Delete(strPrevLogFullPath);

            oFileInfo.MoveTo(strPrevLogFullPath);
          }
        }
        else
        {
          // An empty file is created first, presumably so UpdateSecurityFile and AppendText act on
          // an existing path.
          using (FileStream oFileStream = File.Create(LogFullFileName))
            oFileStream.Close();
        }

        StreamWriter oStreamWriter = File.AppendText(LogFullFileName);
        string strThreadInfo = bWithThreadInfo ? 
          string.Format("[Source: {0}, ThreadID: {1}] ", (oSource != null ? oSource.GetType().ToString() : string.Empty), Thread.CurrentThread.ManagedThreadId)
          : string.Empty;
        // Example line: "01-02-2024 13:05:07.123 Application: [Source: X, ThreadID: 5] text".
        string strLogMessageEx = string.Format("{0} {1}: {2}{3}",
          DateTime.Now.ToString("MM-dd-yyyy HH:mm:ss.fff"),
          sm_LevelNames[(int)eLogLevel],
          strThreadInfo,
          strLogMessage);
        oStreamWriter.WriteLine(strLogMessageEx);
        // If WriteLine throws, the writer is not closed here, so the file handle stays open until
        // finalisation.
        oStreamWriter.Close();

        Galtarix.VRS.UI.Common.Tools.Utilities.UpdateSecurityFile(LogFullFileName);
      }
      catch (Exception exp)
      {
        try
        {
          EventLog oEventLog = new EventLog();
          oEventLog.Source = m_strAppName + ": " + exp.Message;
          switch (eLogLevel)
          {
            case LogLevel2.Error:
            case LogLevel2.Fatal:
              oEventLog.WriteEntry(Galtarix.VRS.UI.Common.Tools.Properties.Resources.LogInfo_WritingToEventLog, EventLogEntryType.Error);
              break;
            case LogLevel2.Warning:
              oEventLog.WriteEntry(Galtarix.VRS.UI.Common.Tools.Properties.Resources.LogInfo_WritingToEventLog, EventLogEntryType.Warning);
              break;
            default:
              oEventLog.WriteEntry(Galtarix.VRS.UI.Common.Tools.Properties.Resources.LogInfo_WritingToEventLog, EventLogEntryType.Information);
              break;
          }
        }
        catch (Exception)
        {
          // Logging must not throw to callers; the event log entry is skipped.
        }
      }
      finally
      {
        if (m_oReaderWriterLock.IsWriterLockHeld)
          m_oReaderWriterLock.ReleaseWriterLock();
      }
    }

    /// <summary> Trace entry point; nothing is written</summary>
    /// <param name="oSource">The object that trace</param>
    /// <param name="strTraceMessage">Trace Message string</param>
    /// <param name="bTraceCallStack"> TraceCallstack</param>
    public void Trace(object oSource, string strTraceMessage, bool bTraceCallStack)
    {
      // The computed values are never written anywhere, so this method has no output.
      string strSourceType = oSource != null ? oSource.GetType().ToString() : string.Empty;
      if (bTraceCallStack)
      {
        StackTrace st = new StackTrace(1);
      }
    }

    /// <summary>
    /// Get exception message chain
    /// </summary>
    /// <returns>String contains all the exception messages</returns>
    public string GetExceptionMessageChain(Exception exp)
    {
      List<string> listMessages = new List<string>();
      while (exp != null)
      {
        // Each exception is inserted at the front, so the innermost cause appears first and the
        // outer exception last.
        listMessages.Insert(0, string.Format("Source: {0}\r\nMessage: {1}\r\nStack: {2}", exp.Source, exp.Message, exp.StackTrace));
        exp = exp.InnerException;
      }
      return string.Join("\r\n===============\r\n", listMessages.ToArray());
    }

    #endregion
    
    #endregion
  }

}
