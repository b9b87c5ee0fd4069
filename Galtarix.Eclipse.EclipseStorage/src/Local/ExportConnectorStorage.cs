using Galtarix.Eclipse.CommonException;
using Galtarix.Eclipse.EclipseStorage.Metadata;
using Galtarix.Eclipse.EclipseStorage.Shared;
using Galtarix.VRS.UI.Common.Tools;
using System;
using System.IO;
using System.Threading;

namespace Galtarix.Eclipse.EclipseStorage.Local
{
  /// <summary>
  /// Keeps an in-memory copy of the registered export connectors and reloads it only when the
  /// file's last write time changes; every public read or write holds a named mutex so processes in
  /// the same app mode see one list.
  /// </summary>
  internal class ExportConnectorStorage : IExportConnectorStorage
  {
    #region Members

    private Shared.StorageInfo _info = null;
    private DateTime m_SettingsTimeStamp = DateTime.MinValue;
    private string m_StorageFilePath = null;
    private ExportConnectors m_connectors = null;
    private Mutex m_InterProcLoc = null;
    private const String EXPORT_CONNECTORS_STORAGE_MUTEX = "Export Connectors Storage Mutex {0}";

    #endregion Members

    #region Constructor

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="inf"></param>
    /// <param name="mode"></param>
    public ExportConnectorStorage(Shared.StorageInfo inf, AppMode mode)
    {
      _info = inf;
      m_StorageFilePath = Paths.ExportConnectorsFilePath(inf.JobsBatchesRootPath);

      bool newLock = false;
      // The mutex name carries the app mode, so processes in different modes get separate locks,
      // while processes in the same mode share one.
      String exportStorageMutextName = String.Format(ExportConnectorStorage.EXPORT_CONNECTORS_STORAGE_MUTEX, mode.ToString());
      // Created unowned; newLock is not used, so the first caller and later callers go through the
      // same WaitOne path.
      m_InterProcLoc = new Mutex(false, exportStorageMutextName, out newLock);
    }

    #endregion Constructor

    /// <summary>
    /// Returns the registered export connectors as a stream
    /// </summary>
    /// <returns></returns>
    public Stream GetConnectors()
    {
      m_InterProcLoc.WaitOne();

      try
      {
        // Sync inside the lock so changes written by another process are picked up before this one
        // reads or edits the list.
        SyncData();

        // Exposes the list as it stands after the sync; the same property is written to disk by
        // Save.
        return m_connectors.Stream;
      }
      finally
      {
        m_InterProcLoc.ReleaseMutex();
      }
    }

    /// <summary>
    /// Accepts an export connector description and stores that info into the export connectors file.
    /// </summary>
    /// <param name="connector"></param>
    public void Register(Stream connector)
    {
      m_InterProcLoc.WaitOne();

      try
      {
        SyncData();

        ExportConnectorInfo connector_Inf = ExportConnectorInfo.Load(connector);
        if (connector_Inf != null)
        {
          // Registering an existing ScriptId replaces its entry rather than adding a second one,
          // so the key stays unique.
          if (m_connectors.Connectors.ContainsKey(connector_Inf.ScriptId))
            m_connectors.Connectors[connector_Inf.ScriptId] = connector_Inf;
          else
            m_connectors.Connectors.Add(connector_Inf.ScriptId, connector_Inf);
          // Nothing is written when the description cannot be loaded.
          Save();
        }
      }
      finally
      {
        m_InterProcLoc.ReleaseMutex();
      }
    }

    /// <summary>
    /// Accepts an exporter script ID and removes that info from the export connectors file.
    /// </summary>
    /// <param name="scriptId"></param>
    public void UnRegister(Guid scriptId, string Name)
    {
      m_InterProcLoc.WaitOne();

      try
      {
        SyncData();

        // Removing an id that is not registered leaves the file untouched.
        if (m_connectors.Connectors.ContainsKey(scriptId))
        {
          m_connectors.Connectors.Remove(scriptId);
          Save();
        }
      }
      finally
      {
        m_InterProcLoc.ReleaseMutex();
      }
    }

    /// <summary>
    /// Returns the Last Write DateTime of the export connectors file
    /// </summary>
    /// <returns></returns>
    public DateTime GetLastWriteDateTime()
    {
      return File.GetLastWriteTime(m_StorageFilePath);
    }

    /// <summary>
    /// Not supported in standalone mode; the in-use check is done in the JobsManagement package.
    /// </summary>
    /// <param name="scriptID">ScriptID of the connector</param>
    /// <returns>Never returns</returns>
    public string IsConnectorInUse(Guid scriptID)
    {
      throw new NotSupportedException("Checking for in-use status of a connector in standalone mode should be done in JobsManagement package.");
    }

    #region Private Methods

    /// <summary>
    /// This method syncs the data from storage to the Exportconnectors object
    /// </summary>
    private void SyncData()
    {
      if (File.Exists(m_StorageFilePath))
      {
        // An unchanged write time means the cached list still matches the file, so the reload is
        // skipped.
        if (m_SettingsTimeStamp.Equals(GetLastWriteDateTime()))
          return;
        Load();
      }
      else
      {
        // A missing file is created empty, so later calls always find a file to compare against.
        m_connectors = new ExportConnectors();
        Save();
      }

      // Recorded after Save as well, so the process that just wrote the file does not reload it
      // next time.
      m_SettingsTimeStamp = GetLastWriteDateTime();
    }

    private void Save()
    {
      using (Stream s = m_connectors.Stream)
      {
        s.SaveStreamToFile(m_StorageFilePath, false);
      }
    }

    // Note: This api should be called from within mutext lock
    private void Load()
    {
      //this method has lock and in between there are modifications, so opening it in read mode will not violate for modifications
      using (Stream s = File.Open(m_StorageFilePath, FileMode.Open, FileAccess.Read, FileShare.Read))
      {
        m_connectors = ExportConnectors.Load(s);
      }
    }

    #endregion Private Methods
  }
}
