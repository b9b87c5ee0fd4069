/*
 * Implements profile storage against a remote connection's profile service by wrapping each
 * service call in an ActionContext and running it through ActionExecutor, which repeats the call
 * after reconnects. Results are therefore captured by the lambdas into locals and read only after
 * Execute returns. Upload methods rewind their input stream before each retry. Download methods
 * save the returned stream under the local profiles path and hand back an in-memory copy of that
 * file. Most calls send the connection's ID, read fresh on every attempt.
 */
using Galtarix.Eclipse.EclipseStorage.Metadata;
using Galtarix.Eclipse.EclipseStorage.Remote.Action;
using Galtarix.Eclipse.EclipseStorage.Shared;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Galtarix.Eclipse.EclipseStorage.Remote
{
  internal class ProfileStorageProxy : IProfileStorage
  {
    /// <summary>
    /// Supplies both the ProfileService and the ID; every service call dereferences it, so it must
    /// not be null.
    /// </summary>
    private Connection _conn=null;

    public ProfileStorageProxy(Connection conn)
    {
      this._conn = conn;
    }

    /// <summary>
    /// Evaluated inside each lambda run rather than cached, so a retried call sends whatever ID the
    /// connection holds after a reconnect.
    /// </summary>
    private string ConnectionID
    {
      get { return this._conn.ID; }
    }

    #region IProfileStorage Members

    public AppMode AppMode {get;set;}

    public void SaveScanProfile(Stream scanSettings, string strScannerName, string strScanProfileName)
    {
      ActionContext action = new ActionContext(() =>
      {
        // Length and GetScanProfilePath() are evaluated again on every attempt; GetScanProfilePath
        // runs its own ActionExecutor loop nested inside this one.
        this._conn.ProfileService.SaveScanProfile(this.ConnectionID, scanSettings.Length, strScanProfileName, this.GetScanProfilePath(),
          strScannerName, scanSettings);
      });
      // A failed attempt may have consumed part of the stream, so it is rewound to the start;
      // ActionExecutor runs this only before retries, not before the first attempt. Seek errors,
      // such as on a non-seekable stream, are swallowed and the stream is left where it is.
      action.PreRetryAction = () =>
      {
        try
        {
          if (scanSettings != null)
          {
            scanSettings.Seek(0, SeekOrigin.Begin);
          }
        }
        catch { }
      };

      ActionExecutor.Execute(action);
    }

    public void ValidateScanProfile(string strScannerName, string strScanProfileName)
    {
      ActionContext action = new ActionContext(() =>
      {
        this._conn.ProfileService.ValidateScanProfile(this.ConnectionID, strScannerName, strScanProfileName);
      });

      ActionExecutor.Execute(action);
    }

    public bool IsScanProfileExisted(string strScannerName, string strScanProfileName)
    {
      bool ret=false;
      // Execute either returns after a successful call or throws, so when ret is read it holds the
      // service's answer.
      ActionContext action = new ActionContext(() =>
      {
        ret = this._conn.ProfileService.IsScanProfileExisted(this.ConnectionID, strScannerName, strScanProfileName);
      });

      ActionExecutor.Execute(action);

      return ret;
    }

    public void CheckScanProfile(string strScannerName, string strScanProfileName, bool isCreateNew)
    {
      ActionContext action = new ActionContext(() =>
      {
        this._conn.ProfileService.CheckScanProfile(this.ConnectionID, strScannerName, strScanProfileName, isCreateNew);
      });

      ActionExecutor.Execute(action);
    }

    public void CreateScannerCapabilities(Stream scannerCapabilities, string strScannerName)
    {
      ActionContext action = new ActionContext(() =>
      {
        this._conn.ProfileService.CreateScannerCapabilities(this.ConnectionID, scannerCapabilities.Length, this.GetScanProfilePath(),
          strScannerName, scannerCapabilities);
      });

      // Same rewind as for scan profile uploads, so a retry resends the capabilities from the
      // beginning.
      action.PreRetryAction = () =>
      {
        try
        {
          if (scannerCapabilities != null)
          {
            scannerCapabilities.Seek(0, SeekOrigin.Begin);
          }
        }
        catch { }
      };

      ActionExecutor.Execute(action);
    }

    public Stream GetScannerCapabilities(string strScannerName)
    {
      // Declared outside the try so the finally block can close the service stream on success and
      // on failure.
      Stream scriptFileStream = null;

      try
      {
        ActionContext action = new ActionContext(() =>
        {
          this._conn.ProfileService.GetScannerCapabilities(this.ConnectionID, GetScanProfilePath(), strScannerName, out scriptFileStream);
        });

        ActionExecutor.Execute(action);

        if (scriptFileStream != null)
        {
          // The server copy is written to the local profiles folder, creating its directory first.
          string strFullFileName = Paths.GetScannerCapabilitiesFullFileName(strScannerName, Storage.StorageInfo.ProfilesPath);
          Directory.CreateDirectory(Path.GetDirectoryName(strFullFileName));
          scriptFileStream.SaveStreamToFile(strFullFileName, true);
          // The caller gets a MemoryStream independent of the file handle, closed by the using
          // block, and of the service stream, closed in finally; it is positioned at 0.
          MemoryStream ms = null;
          using (FileStream fs = new FileStream(strFullFileName, FileMode.Open, FileAccess.Read))
          {
            ms = new MemoryStream();
            fs.CopyTo(ms);
            ms.Seek(0, SeekOrigin.Begin);
          }

          return ms;
        }
      }
      finally
      {
        if (scriptFileStream != null)
        {
          scriptFileStream.Close();
        }
      }

      // Reached only when the service returned no stream.
      return null;
    }

    public bool IsScannerCapabilitiesExisted(string strScannerName)
    {
      bool ret=false;
      ActionContext action = new ActionContext(() =>
      {
        ret = this._conn.ProfileService.IsScannerCapabilitiesExisted(this.ConnectionID, strScannerName);
      });

      ActionExecutor.Execute(action);

      return ret;
    }

    public string GetScannerCapabilitiesFullFileName(string strScannerName)
    {
      string ret=string.Empty;
      ActionContext action = new ActionContext(() =>
      {
        ret = this._conn.ProfileService.GetScannerCapabilitiesFullFileName(this.ConnectionID, strScannerName);
      });

      ActionExecutor.Execute(action);

      return ret;
    }

    public void DeleteScanProfile(string strScannerName, string strScanProfileName)
    {
      ActionContext action = new ActionContext(() =>
      {
        this._conn.ProfileService.DeleteScanProfile(this.ConnectionID, strScannerName, strScanProfileName);
      });

      ActionExecutor.Execute(action);
    }

    public SortedList<string, List<ProfileInfo>> GetScanProfileNames()
    {
      SortedList<string, List<ProfileInfo>> profileInfos = new SortedList<string, List<ProfileInfo>>();
      // If the service returns null or an empty dictionary, the empty SortedList is returned.
      Dictionary<string, string[]> temp=null;

      ActionContext action = new ActionContext(() =>
      {
        temp = this._conn.ProfileService.GetScanProfileNames(this.ConnectionID);
      });

      ActionExecutor.Execute(action);

      if (temp != null && temp.Count > 0)
      {
        // Keys already in the list are skipped; the SortedList orders scanners by key, and each
        // name becomes a ProfileInfo flagged as shared.
        foreach (var kvPair in temp.Where(item => !profileInfos.ContainsKey(item.Key)))
        {
          profileInfos.Add(kvPair.Key, new List<ProfileInfo>());
          foreach (var name in kvPair.Value)
          {
            profileInfos[kvPair.Key].Add(new ProfileInfo { IsSharedProfile = true, ProfileName = name });
          }
        }
      }

      return profileInfos;
    }

    public Stream GetScanProfile(string strScannerName, string strScanProfileName)
    {
      Stream scriptFileStream = null;

      try
      {
        ActionContext action = new ActionContext(() =>
        {
          this._conn.ProfileService.GetScanProfile(strScanProfileName, strScannerName, this.ConnectionID, this.GetScanProfilePath(), out scriptFileStream);
        });

        ActionExecutor.Execute(action);

        if (scriptFileStream != null)
        {
          string strFullFileName = Paths.GetScanProfileFullFileName(strScanProfileName, strScannerName, Storage.StorageInfo.ProfilesPath);
          Directory.CreateDirectory(Path.GetDirectoryName(strFullFileName));
          // Saving comes before the timestamp and the read-back below, which both need the file on
          // disk.
          scriptFileStream.SaveStreamToFile(strFullFileName, true);

          // It should use the LastWriteTime from the server
          DateTime lastWriteTime = GetScanProfileLastWriteTime(strScannerName, strScanProfileName);
          // A second remote call fetches the server's last write time so the local file carries
          // the server timestamp instead of the download time.
          File.SetLastWriteTime(strFullFileName, lastWriteTime);

          MemoryStream ms = null;
          using (FileStream fs = new FileStream(strFullFileName, FileMode.Open, FileAccess.Read))
          {
            ms = new MemoryStream();
            fs.CopyTo(ms);
            ms.Seek(0, SeekOrigin.Begin);
          }

          return ms;
        }
      }
      finally
      {
        if (scriptFileStream != null)
        {
          scriptFileStream.Close();
        }
      }

      return null;
    }

    public DateTime GetScanProfileLastWriteTime(string strScannerName, string strScanProfileName)
    {
      DateTime ret = DateTime.MinValue;
      ActionContext action = new ActionContext(() =>
      {
        ret = this._conn.ProfileService.GetScanProfileLastWriteTime(this.ConnectionID, strScannerName, strScanProfileName);
      });

      ActionExecutor.Execute(action);

      return ret;
    }

    public void RenameScanProfile(string strScannerName, string strSourceProfileName, string strDestinationProfileName)
    {
      ActionContext action = new ActionContext(() =>
      {
        this._conn.ProfileService.RenameScanProfile(this.ConnectionID, strScannerName, strSourceProfileName, strDestinationProfileName);
      });

      ActionExecutor.Execute(action);
    }

    /// <summary>
    /// Get all subdirectories (scanner names) under Profiles folder
    /// </summary>
    /// <returns>List of subdirectory names</returns>
    public List<string> GetScannerNames()
    {
      string[] temp = null;
      ActionContext action = new ActionContext(() =>
      {
        temp = this._conn.ProfileService.GetScannerNames(this.ConnectionID);
      });

      ActionExecutor.Execute(action);

      // A null array from the service yields an empty list, so callers never get null.
      if (temp != null)
      {
        return temp.ToList();
      }

      return new List<string>();
    }

    public string GetScanProfilePath()
    {
      string path = string.Empty;
      ActionContext action = new ActionContext(() =>
      {
        path = this._conn.ProfileService.GetScanProfilePath(this.ConnectionID);
      });

      ActionExecutor.Execute(action);

      return path;
    }

    public void RestorePredefineProfiles()
    {
      ActionContext action = new ActionContext(() =>
      {
        this._conn.ProfileService.RestorePredefineProfiles(this.ConnectionID);
      });

      ActionExecutor.Execute(action);
    }

    public DateTime GetCurrentServerTime()
    {
      // Overwritten by the service value once Execute returns; unlike the other calls, this one
      // sends no connection ID.
      DateTime currentTime = DateTime.Now;
      ActionContext action = new ActionContext(() =>
      {
        currentTime = this._conn.ProfileService.GetCurrentServerTime();
      });

      ActionExecutor.Execute(action);

      return currentTime;
    }
    #endregion
  }
}
