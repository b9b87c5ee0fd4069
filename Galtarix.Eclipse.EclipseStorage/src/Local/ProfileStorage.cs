/*
 * Keeps scanner profiles and scanner capability files under the profiles root from StorageInfo,
 * one subdirectory per scanner, with every path built by Paths from the scanner name, the profile
 * name and that root. ValidateScanProfile guards saving, deleting, reading and renaming by
 * rejecting null, empty, badly formed or over-long names before any file is touched, while
 * CheckScanProfile applies the existence rules for creating and editing. Reads copy whole files
 * into rewound MemoryStreams, so no file handle outlives the call. The listing methods create the
 * root if needed and map each subdirectory back to a scanner name.
 */
using Galtarix.Eclipse.CommonException;
using Galtarix.Eclipse.EclipseStorage.Metadata;
using Galtarix.Eclipse.EclipseStorage.Shared;
using Galtarix.Eclipse.Tools;
using Galtarix.VRS.UI.Common.Tools;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Utilities = Galtarix.VRS.UI.Common.Tools.Utilities;

namespace Galtarix.Eclipse.EclipseStorage.Local
{
  internal class ProfileStorage : IProfileStorage
  {
    #region Members

    public ProfileStorage(Shared.StorageInfo inf)
    {
      _info = inf;
    }

    #endregion Members

    #region Properties

    public AppMode AppMode { get; set; }

    #endregion Properties

    #region Methods

    public void SaveScanProfile(Stream scanSettings, string strScannerName, string strScanProfileName)
    {
      // Validation runs first, so a rejected name creates no scanner directory.
      ValidateScanProfile(strScannerName, strScanProfileName);

      if (!Directory.Exists(Paths.GetScanProfilePath(strScannerName, _info.ProfilesPath)))
      {
        System.IO.Directory.CreateDirectory(Paths.GetScanProfilePath(strScannerName, _info.ProfilesPath));
      }

      string strScanProfileFullFilename = Paths.GetScanProfileFullFileName(strScanProfileName, strScannerName, _info.ProfilesPath);
      scanSettings.SaveStreamToFile(strScanProfileFullFilename, true);
      Utilities.UpdateSecurityFile(strScanProfileFullFilename);
    }

    public void CheckScanProfile(string strScannerName, string strScanProfileName, bool isCreateNew)
    {
      // With isCreateNew the scanner directory is created before the duplicate test, so it exists
      // even when the call then throws CREATEPROFILE_SCAN_PROFILE_ALREADY_PRESENT; without it the
      // only check is that the profile file is present.
      if (isCreateNew)
      {
        if (!Directory.Exists(Paths.GetScanProfilePath(strScannerName, _info.ProfilesPath)))
        {
          System.IO.Directory.CreateDirectory(Paths.GetScanProfilePath(strScannerName, _info.ProfilesPath));
        }

        if (this.IsScanProfileExisted(strScannerName, strScanProfileName))
        {
          throw ExceptionFactory.CreateException(ScanProfileExceptionEnum.CREATEPROFILE_SCAN_PROFILE_ALREADY_PRESENT,
            new Dictionary<ScanProfileExceptionParamEnum, object>() { { ScanProfileExceptionParamEnum.PROFILE_NAME, strScanProfileName } });
        }
      }
      else
      {
        if (!this.IsScanProfileExisted(strScannerName, strScanProfileName))
        {
          throw ExceptionFactory.CreateException(ScanProfileExceptionEnum.EDITPROFILE_SCAN_PROFILE_NOT_PRESENT,
            new Dictionary<ScanProfileExceptionParamEnum, object>() { { ScanProfileExceptionParamEnum.PROFILE_NAME, strScanProfileName } });
        }
      }
    }

    public bool IsScanProfileExisted(string strScannerName, string strScanProfileName)
    {
      // No name validation is done here, unlike the callers that run ValidateScanProfile first.
      return File.Exists(Paths.GetScanProfileFullFileName(strScanProfileName, strScannerName, _info.ProfilesPath));
    }

    /// <summary>
    /// The checks run in a fixed order and the first failure wins: null, then empty, then
    /// characters from Path.GetInvalidFileNameChars, then EclipseUtilities.ValidateFileName, then
    /// total path length. For example, "A/B" fails the character test at index 1, and the exception
    /// carries both the name and '/'.
    /// </summary>
    public void ValidateScanProfile(string strScannerName, string strScanProfileName)
    {
      if (null == strScanProfileName)
      {
        throw ExceptionFactory.CreateException(ScanProfileExceptionEnum.PROFILES_SHOULDNT_BE_NULL_OR_EMPTY);
      }

      if (string.Empty == strScanProfileName)
      {
        throw ExceptionFactory.CreateException(ScanProfileExceptionEnum.EMPTY_PROFILE_NAME);
      }

      // validating the file name characters
      int nIndex = strScanProfileName.IndexOfAny(System.IO.Path.GetInvalidFileNameChars());
      if (-1 != nIndex)
      {
        throw ExceptionFactory.CreateException(ScanProfileExceptionEnum.INVALID_CHAR_PROFILE_NAME,
         new Dictionary<ScanProfileExceptionParamEnum, object>() { { ScanProfileExceptionParamEnum.PROFILE_NAME, strScanProfileName }, { ScanProfileExceptionParamEnum.CHAR, strScanProfileName[nIndex] } });
      }

      EclipseUtilities.ValidateFileName(strScanProfileName);

      // validating the profile name number of chars
      if (Utilities.MaxPath <= Paths.GetScanProfileFullFileName(strScanProfileName, strScannerName, _info.ProfilesPath).Length)
      {
        throw ExceptionFactory.CreateException(ScanProfileExceptionEnum.PROFILE_NAME_TOO_LONG);
      }
    }

    public void RestorePredefineProfiles()
    {
    }

    public void CreateScannerCapabilities(Stream scannerCapabilities, string strScannerName)
    {
      // The COMMON_APPDATA special folder is created if absent and passed with ProfilesPath to
      // Utilities.CopyDirectory before the scanner directory and the capabilities file are
      // written.
      string specialFolder = Utilities.GetSpecialFolderPath(Utilities.SpecialFolder.COMMON_APPDATA);
      string strSCProfilesPath = Paths.GetScanProfilePath(strScannerName, _info.ProfilesPath);
      try
      {
        System.IO.Directory.CreateDirectory(specialFolder);
        Utilities.CopyDirectory(specialFolder, _info.ProfilesPath);

        if (!System.IO.Directory.Exists(strSCProfilesPath))
        {
          System.IO.Directory.CreateDirectory(strSCProfilesPath);
        }

        string strSCFilename = Paths.GetScannerCapabilitiesFullFileName(strScannerName, _info.ProfilesPath);
        scannerCapabilities.SaveStreamToFile(strSCFilename, true);
        Utilities.UpdateSecurityFile(strSCFilename);
      }
      catch (Exception ex)
      {
        // Any exception from the steps above is logged at ERROR and swallowed, so the caller gets
        // no sign that the capabilities file was not written.
        LogManager.GetInstance().Log(null, ex.ToString(), LogLevel2.ERROR);
      }
    }

    public Stream GetScannerCapabilities(string strScannerName)
    {
      // A missing capabilities file yields null rather than an exception, unlike GetScanProfile.
      if (!IsScannerCapabilitiesExisted(strScannerName))
      {
        return null;
      }

      MemoryStream stream = null;
      using (FileStream fs = new
       FileStream(Paths.GetScannerCapabilitiesFullFileName(strScannerName, _info.ProfilesPath), FileMode.Open, FileAccess.Read))
      {
        // The whole file is copied into memory and rewound to position 0, so the returned stream
        // does not depend on the file handle that the using block closes.
        stream = new MemoryStream();
        fs.CopyTo(stream);
        stream.Seek(0, SeekOrigin.Begin);
      }
      return stream;
    }

    public bool IsScannerCapabilitiesExisted(string strScannerName)
    {
      // strSCFilename will be always with name Capabilities.xml so ValidateFileName() is not checked
      return File.Exists(Paths.GetScannerCapabilitiesFullFileName(strScannerName, _info.ProfilesPath));
    }

    public string GetScannerCapabilitiesFullFileName(string strScannerName)
    {
      return Paths.GetScannerCapabilitiesFullFileName(strScannerName, _info.ProfilesPath);
    }

    public void DeleteScanProfile(string strScannerName, string strScanProfileName)
    {
      ValidateScanProfile(strScannerName, strScanProfileName);

      string strScanProfileFullFilename = Paths.GetScanProfileFullFileName(strScanProfileName, strScannerName, _info.ProfilesPath);
      // Validation runs before deletion; a file that does not exist is left to
      // Utilities.DeleteFile to handle.
      Utilities.DeleteFile(strScanProfileFullFilename);
    }

    public SortedList<string, List<ProfileInfo>> GetScanProfileNames()
    {
      SortedList<string, List<ProfileInfo>> scannerNameAndProfiles = new SortedList<string, List<ProfileInfo>>();
      // The root is created when missing, so an empty root gives an empty SortedList instead of an
      // exception.
      if (!Directory.Exists(_info.ProfilesPath))
      {
        Directory.CreateDirectory(_info.ProfilesPath);
      }
      if (Directory.Exists(_info.ProfilesPath))
      {
        string[] directories = Directory.GetDirectories(_info.ProfilesPath);
        foreach (var directory in directories)
        {
          // Besides matching the search pattern, each file's extension must equal
          // ".ScannerProfile" ignoring case; every profile found here is marked as not shared and
          // named by its file name without extension.
          var profileInfos = Directory.GetFiles(directory, "*.ScannerProfile")
            .Where(strScanProfileFullFilename => string.Compare(".ScannerProfile", Path.GetExtension(strScanProfileFullFilename), true) == 0)
              .Select(strScanProfileFullFilename => new ProfileInfo() { IsSharedProfile = false, ProfileName = Path.GetFileNameWithoutExtension(strScanProfileFullFilename) }).ToList();

          string scannerName = Paths.ConvertDirectoryNameToScannerName(Path.GetFileName(directory));
          // SortedList orders the result by scanner name, and Add throws if two directories
          // convert to the same scanner name; a directory with no profiles still gets an empty
          // list.
          scannerNameAndProfiles.Add(scannerName, profileInfos);
        }
      }
      return scannerNameAndProfiles;
    }

    public Stream GetScanProfile(string strScannerName, string strScanProfileName)
    {
      // The name is validated before the existence check, so a malformed name reports the
      // validation error rather than EDITPROFILE_SCAN_PROFILE_NOT_PRESENT.
      ValidateScanProfile(strScannerName, strScanProfileName);

      string strScanProfileFullFilename = Paths.GetScanProfileFullFileName(strScanProfileName, strScannerName, _info.ProfilesPath);
      if (!IsScanProfileExisted(strScannerName, strScanProfileName))
      {
        throw ExceptionFactory.CreateException(ScanProfileExceptionEnum.EDITPROFILE_SCAN_PROFILE_NOT_PRESENT,
          new Dictionary<ScanProfileExceptionParamEnum, object>() { { ScanProfileExceptionParamEnum.PROFILE_NAME, strScanProfileName } });
      }

      MemoryStream stream = null;
      using (FileStream fs = new
       FileStream(strScanProfileFullFilename, FileMode.Open, FileAccess.Read))
      {
        stream = new MemoryStream();
        fs.CopyTo(stream);
        stream.Seek(0, SeekOrigin.Begin);
      }
      return stream;
    }

    public string GetScanProfilePath()
    {
      return _info.ProfilesPath;
    }

    public DateTime GetScanProfileLastWriteTime(string strScannerName, string strScanProfileName)
    {
      // No validation or existence check is made here; File.GetLastWriteTime does not throw for a
      // missing file but returns a fixed placeholder time.
      string strScanProfileFullFilename = Paths.GetScanProfileFullFileName(strScanProfileName, strScannerName, _info.ProfilesPath);
      return File.GetLastWriteTime(strScanProfileFullFilename);
    }

    public void RenameScanProfile(string strScannerName, string sourceProfileName, string destinationProfileName)
    {
      // Both names are validated, so a badly formed or too long destination is rejected before any
      // file changes.
      ValidateScanProfile(strScannerName, sourceProfileName);
      ValidateScanProfile(strScannerName, destinationProfileName);

      string sourceProfilePath = Paths.GetScanProfileFullFileName(sourceProfileName, strScannerName, _info.ProfilesPath);
      string destinationProfilePath = Paths.GetScanProfileFullFileName(destinationProfileName, strScannerName, _info.ProfilesPath);
      // remove destination file
      if (File.Exists(sourceProfilePath) && string.Compare(sourceProfilePath, destinationProfilePath, true) != 0)
      {
        Utilities.DeleteFile(destinationProfilePath);
      }
      // move rename
      File.Move(sourceProfilePath, destinationProfilePath);
    }

    public List<string> GetScannerNames()
    {
      List<string> scannerNames = new List<string>();
      // As in GetScanProfileNames, the root is created if missing and one name is listed per
      // subdirectory, whether or not it holds any profiles.
      if (!Directory.Exists(_info.ProfilesPath))
      {
        Directory.CreateDirectory(_info.ProfilesPath);
      }

      if (Directory.Exists(_info.ProfilesPath))
      {
        string[] directories = Directory.GetDirectories(_info.ProfilesPath);
        foreach (var directory in directories)
        {
          string scannerName = Paths.ConvertDirectoryNameToScannerName(Path.GetFileName(directory));
          scannerNames.Add(scannerName);
        }
      }
      return scannerNames;
    }

    #endregion Methods

    #region Private Members

    private Shared.StorageInfo _info = null;

    #endregion Private Members
  }
}
