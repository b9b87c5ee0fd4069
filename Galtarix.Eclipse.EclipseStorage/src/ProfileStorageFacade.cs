/*
 * Routes scan-profile and scanner-capabilities calls either to a local ProfileStorage or, in
 * Client mode, to a ProfileStorageProxy that talks to the server. Init must run first: it always
 * creates the local store, but creates the remote proxy only in Client mode. In Client mode,
 * existence checks OR both sides together, reads prefer the local copy and fall back to the
 * server, and last-write times decide which copy is newer. Saving and publishing stamp the local
 * file with a server-side time so later time comparisons see the two copies as in step. Local file
 * paths come from the static Storage.StorageInfo, so Storage.Init must have run before any save or
 * publish.
 */
using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;

using Galtarix.Eclipse.EclipseStorage.Local;
using Galtarix.Eclipse.EclipseStorage.Remote;
using Galtarix.Eclipse.EclipseStorage.Shared;
using Galtarix.Eclipse.EclipseStorage.Metadata;


namespace Galtarix.Eclipse.EclipseStorage
{
    /// <summary>
    /// Client mode keeps one local and one remote store side by side and picks between them per
    /// call, mostly by comparing last-write times.
    /// </summary>
    public class ProfileStorageFacade : IProfileStorage
    {
        /// <summary>
        /// ProfileStorageFacade is a facade for ProfileStorage (client side) and ProfileStorageProxy (server side)
        /// Call IsScanProfileExisted before getting/saving profile to check the availability of profiles in both sides
        /// If a profile exists only in server side, data from server side will be used to work with
        /// </summary>

        // local ProfileStorage
        ProfileStorage _localProfileStorage;

        // remote ProfileStorageProxy
        ProfileStorageProxy _remoteProfileStorage;

        /// <summary>
        /// Init
        /// </summary>
        /// <param name="appMode"></param>
        /// <param name="storageInfo"></param>
        /// <param name="connection"></param>
        public void Init(AppMode appMode, StorageInfo storageInfo, Connection connection)
        {
            // The local store exists in every mode; the proxy is built only for Client, so in
            // other modes _remoteProfileStorage stays null.
            _localProfileStorage = new ProfileStorage(storageInfo) { AppMode = appMode };
            if (appMode == AppMode.Client)
            {
                _remoteProfileStorage = new ProfileStorageProxy(connection) { AppMode = appMode };
            }

            // Both inner stores get the same mode, and every Client branch below reads this
            // property, not the stores' own copies.
            AppMode = appMode;
        }

        public AppMode AppMode
        {
            get; set;
        }

        public void SaveScanProfile(Stream scanSettings, string strScannerName, string strScanProfileName, bool useCurrentServerTime)
        {
            if (AppMode == AppMode.Client)
            {
                //just in case
                var beforeSaveTime = useCurrentServerTime ? _remoteProfileStorage.GetCurrentServerTime() : _remoteProfileStorage.GetScanProfileLastWriteTime(strScannerName, strScanProfileName);
                // The time is read from the server before the local write; when
                // useCurrentServerTime is false it is the server copy's own last-write time, so a
                // copy written at 10:05 and stamped 10:00 compares equal to a server copy from
                // 10:00 and is seen as neither newer nor older.
                _localProfileStorage.SaveScanProfile(scanSettings, strScannerName, strScanProfileName);

                // Rewriting the timestamp after the save replaces the local clock time that the
                // write would leave, so that GetScanProfile and IsScanProfileUpdated compare
                // server time against server time.
                string fullFileName = Paths.GetScanProfileFullFileName(strScanProfileName, strScannerName, Storage.StorageInfo.ProfilesPath);
                //set back date next line
                File.SetLastWriteTime(fullFileName, beforeSaveTime);
                return;
            }

            _localProfileStorage.SaveScanProfile(scanSettings, strScannerName, strScanProfileName);
        }


        public void SaveScanProfile(Stream scanSettings, string strScannerName, string strScanProfileName)
        {
            // The short overload always stamps the file with the server's current time.
            SaveScanProfile(scanSettings, strScannerName, strScanProfileName, true);
        }

        public void ValidateScanProfile(string strScannerName, string strScanProfileName)
        {
            // Exactly one side validates: the local copy if it exists, otherwise the server copy.
            if (AppMode == AppMode.Client)
            {
                //check in local side first
                if (_localProfileStorage.IsScanProfileExisted(strScannerName, strScanProfileName))
                {
                    _localProfileStorage.ValidateScanProfile(strScannerName, strScanProfileName);
                    return;
                }

                _remoteProfileStorage.ValidateScanProfile(strScannerName, strScanProfileName);
                return;
            }
            _localProfileStorage.ValidateScanProfile(strScannerName, strScanProfileName);
        }

        public bool IsScanProfileExisted(string strScannerName, string strScanProfileName)
        {
            if (AppMode == AppMode.Client)
            {
                // The profile counts as present if either side has it; the local check runs first
                // and the server is asked only when the local check is false.
                return _localProfileStorage.IsScanProfileExisted(strScannerName, strScanProfileName) ||
                    _remoteProfileStorage.IsScanProfileExisted(strScannerName, strScanProfileName);
            }

            return _localProfileStorage.IsScanProfileExisted(strScannerName, strScanProfileName);
        }

        public void CheckScanProfile(string strScannerName, string strScanProfileName, bool isCreateNew)
        {
            if (AppMode == AppMode.Client)
            {
                // Any exception from the local check is caught and the same check is retried on
                // the server; an exception from the server check propagates to the caller.
                try
                {
                    _localProfileStorage.CheckScanProfile(strScannerName, strScanProfileName, isCreateNew);
                }
                catch (System.Exception)
                {
                    _remoteProfileStorage.CheckScanProfile(strScannerName, strScanProfileName, isCreateNew);
                }
                return;
            }

            _localProfileStorage.CheckScanProfile(strScannerName, strScanProfileName, isCreateNew);
        }

        public void CreateScannerCapabilities(Stream scannerCapabilities, string strScannerName)
        {
            if (AppMode == AppMode.Client)
            {
                // In Client mode the capabilities stream is written to the server, not to the
                // local store.
                _remoteProfileStorage.CreateScannerCapabilities(scannerCapabilities, strScannerName);
                string localScannerCapabilitiesFileName = _localProfileStorage.GetScannerCapabilitiesFullFileName(strScannerName);
                _remoteProfileStorage.GetScannerCapabilities(strScannerName);
                return;
            }
            _localProfileStorage.CreateScannerCapabilities(scannerCapabilities, strScannerName);
        }

        public Stream GetScannerCapabilities(string strScannerName)
        {
            if (AppMode == AppMode.Client)
            {
                // Client reads use the local capabilities file when present and ask the server
                // only when it is missing.
                if (!_localProfileStorage.IsScannerCapabilitiesExisted(strScannerName))
                {
                    return _remoteProfileStorage.GetScannerCapabilities(strScannerName);
                }
                return _localProfileStorage.GetScannerCapabilities(strScannerName);
            }

            return _localProfileStorage.GetScannerCapabilities(strScannerName);
        }

        public bool IsScannerCapabilitiesExisted(string strScannerName)
        {
            if (AppMode == AppMode.Client)
            {
                return _localProfileStorage.IsScannerCapabilitiesExisted(strScannerName) ||
                    _remoteProfileStorage.IsScannerCapabilitiesExisted(strScannerName);
            }

            return _localProfileStorage.IsScannerCapabilitiesExisted(strScannerName);
        }

        public bool IsScannerCapabilitiesExistedInLocal(string strScannerName)
        {
            // Looks only at the local store, whatever the mode.
            return _localProfileStorage.IsScannerCapabilitiesExisted(strScannerName);
        }

        public string GetScannerCapabilitiesFullFileName(string strScannerName)
        {
            if (AppMode == AppMode.Client)
            {
                // Uses the same local-first rule as GetScannerCapabilities, so the returned name
                // matches the copy that read would use.
                if (!_localProfileStorage.IsScannerCapabilitiesExisted(strScannerName))
                {
                    return _remoteProfileStorage.GetScannerCapabilitiesFullFileName(strScannerName);
                }
                return _localProfileStorage.GetScannerCapabilitiesFullFileName(strScannerName);
            }

            return _localProfileStorage.GetScannerCapabilitiesFullFileName(strScannerName);
        }

        public void DeleteScanProfile(string strScannerName, string strScanProfileName)
        {
            // Removes only the local copy, in every mode.
            _localProfileStorage.DeleteScanProfile(strScannerName, strScanProfileName);
        }

        public void DeleteSharedScanProfile(string strScannerName, string strScanProfileName)
        {
            // Removes the local copy and then the server copy, in that order.
            _localProfileStorage.DeleteScanProfile(strScannerName, strScanProfileName);
            _remoteProfileStorage.DeleteScanProfile(strScannerName, strScanProfileName);
        }

        public SortedList<string, List<ProfileInfo>> GetScanProfileNames()
        {
            if (AppMode == AppMode.Client)
            {
                // Merges both sides per scanner name. Example: local {A:[p1,p2]}, server
                // {A:[p2,p3], B:[q]} yields A:[p1, p2 or a shared p2, p3] and B:[q], with each
                // list then sorted by profile name.
                SortedList<string, List<ProfileInfo>> localProfiles = _localProfileStorage.GetScanProfileNames();
                SortedList<string, List<ProfileInfo>> remoteProfiles = _remoteProfileStorage.GetScanProfileNames();

                SortedList<string, List<ProfileInfo>> result = new SortedList<string, List<ProfileInfo>>();

                foreach (KeyValuePair<string, List<ProfileInfo>> profile in localProfiles)
                {
                    // Scanners with profiles on both sides get a fresh list; a scanner that only
                    // the local side has keeps the local list object itself.
                    if (remoteProfiles.ContainsKey(profile.Key))
                    {
                        result.Add(profile.Key, new List<ProfileInfo>());
                        foreach (ProfileInfo profileInfo in profile.Value)
                        {
                            // A name found on both sides needs a time comparison to decide which
                            // entry is listed.
                            if (remoteProfiles[profile.Key].Count(m => m.ProfileName == profileInfo.ProfileName) > 0)
                            {
                                DateTime localfileWriteTime = _localProfileStorage.GetScanProfileLastWriteTime(profile.Key, profileInfo.ProfileName);
                                DateTime remoteFileWriteTime = _remoteProfileStorage.GetScanProfileLastWriteTime(profile.Key, profileInfo.ProfileName);
                                // The local entry is kept only if the server copy is strictly
                                // older; on a tie or a newer server copy, a new entry carrying
                                // just the name and IsSharedProfile = true is listed instead.
                                result[profile.Key].Add(remoteFileWriteTime.CompareTo(localfileWriteTime) < 0 ? profileInfo : new ProfileInfo { IsSharedProfile = true, ProfileName = profileInfo.ProfileName });
                            }
                            else
                            {
                                result[profile.Key].Add(profileInfo);
                            }
                        }
                    }
                    else
                    {
                        result.Add(profile.Key, profile.Value);
                    }
                }

                foreach (KeyValuePair<string, List<ProfileInfo>> serverProfile in remoteProfiles)
                {
                    if (localProfiles.ContainsKey(serverProfile.Key))
                    {
                        // The first loop has already added every local scanner key to result, so
                        // indexing result here cannot miss; only server profiles whose names are
                        // absent locally are appended.
                        foreach (ProfileInfo profileInfo in serverProfile.Value.Where(profile => localProfiles[serverProfile.Key].Count(item => item.ProfileName == profile.ProfileName) == 0))
                        {
                            result[serverProfile.Key].Add(profileInfo);
                        }
                    }
                    else
                    {
                        // Scanners that only the server has are added with the server's list
                        // object.
                        result.Add(serverProfile.Key, serverProfile.Value);
                    }
                }

                foreach (KeyValuePair<string, List<ProfileInfo>> key in result)
                {
                    // The sort runs in place, so list objects taken straight from either store at
                    // 238 or 253 are reordered too.
                    key.Value.Sort(((p1, p2) => p1.ProfileName.CompareTo(p2.ProfileName)));
                }

                return result;
            }
            return _localProfileStorage.GetScanProfileNames();
        }

        public Stream GetScanProfile(string strScannerName, string strScanProfileName)
        {
            if (AppMode == AppMode.Client)
            {
                // The remote copy is returned only if it exists and its last-write time is
                // strictly later than the local one; in every other case the local store serves
                // the request.
                if (_remoteProfileStorage.IsScanProfileExisted(strScannerName, strScanProfileName))
                {
                    //server profile available
                    DateTime localfileWriteTime = _localProfileStorage.GetScanProfileLastWriteTime(strScannerName, strScanProfileName);
                    DateTime remoteFileWriteTime = _remoteProfileStorage.GetScanProfileLastWriteTime(strScannerName, strScanProfileName);

                    //server profile is newer
                    if (localfileWriteTime.CompareTo(remoteFileWriteTime) < 0)
                        return _remoteProfileStorage.GetScanProfile(strScannerName, strScanProfileName);

                }

                return _localProfileStorage.GetScanProfile(strScannerName, strScanProfileName);
            }

            return _localProfileStorage.GetScanProfile(strScannerName, strScanProfileName);
        }

        public string GetScanProfilePath()
        {
            if (AppMode == AppMode.Client)
            {
                // In Client mode the path reported is the server's, not the local one.
                return _remoteProfileStorage.GetScanProfilePath();
            }
            else
            {
                return _localProfileStorage.GetScanProfilePath();
            }
        }

        public System.DateTime GetScanProfileLastWriteTime(string strScannerName, string strScanProfileName)
        {
            if (AppMode == AppMode.Client)
            {
                // In Client mode only the server's time is returned, even if a newer local copy
                // exists.
                return _remoteProfileStorage.GetScanProfileLastWriteTime(strScannerName, strScanProfileName);
            }

            return _localProfileStorage.GetScanProfileLastWriteTime(strScannerName, strScanProfileName);
        }

        public void RenameScanProfile(string strScannerName, string strSourceProfileName, string strDestinationProfileName)
        {
            // Renames only the local copy, in every mode.
            _localProfileStorage.RenameScanProfile(strScannerName, strSourceProfileName, strDestinationProfileName);
        }

        /// <summary>
        /// Returns the list of scanner names
        /// </summary>
        /// <returns></returns>
        public List<string> GetScannerNames()
        {
            if (AppMode == AppMode.Client)
            {
                // Server names missing from the local list are appended to the end of the local
                // store's own list, which is then returned; the local names keep their order.
                List<string> localScanners = _localProfileStorage.GetScannerNames();
                List<string> serverScanners = _remoteProfileStorage.GetScannerNames();

                foreach (string scanner in serverScanners.Where(scanner => !localScanners.Contains(scanner)))
                {
                    localScanners.Add(scanner);
                }

                return localScanners;
            }

            return _localProfileStorage.GetScannerNames();
        }

        /// <summary>
        /// Checks whether the local scan profile is updated or not.
        /// </summary>
        /// <param name="strScannerName">Scanner name</param>
        /// <param name="strScanProfileName">Local scan profile name</param>
        /// <returns>true, if server has the updated version; otherwise false.</returns>
        public bool IsScanProfileUpdated(string strScannerName, string strScanProfileName)
        {
            // True only in Client mode when the server has the profile and its last-write time is
            // strictly later than the local one; equal times give false.
            if (AppMode == AppMode.Client && _remoteProfileStorage.IsScanProfileExisted(strScannerName, strScanProfileName))
            {
                {
                    DateTime localfileWriteTime = _localProfileStorage.GetScanProfileLastWriteTime(strScannerName, strScanProfileName);
                    DateTime remoteFileWriteTime = _remoteProfileStorage.GetScanProfileLastWriteTime(strScannerName, strScanProfileName);

                    return remoteFileWriteTime.CompareTo(localfileWriteTime) > 0;
                }
            }
            return false;
        }

        public void PublishScanProfile(string strScannerName, string strScanProfileName)
        {
            if (AppMode == AppMode.Client)
            {
                {
                    // The facade's own GetScanProfile is used, so the server copy is re-uploaded
                    // if it is the newer one; a null stream means nothing is published.
                    Stream stream = GetScanProfile(strScannerName, strScanProfileName);
                    if (stream != null)
                    {
                        // The stream is disposed as soon as the upload finishes and before the
                        // timestamp is read back.
                        using (stream)
                        {
                            _remoteProfileStorage.SaveScanProfile(stream, strScannerName, strScanProfileName);
                        }
                        // Stamping the local file with the server copy's new write time makes the
                        // two times equal, so IsScanProfileUpdated returns false right after
                        // publishing.
                        DateTime remoteFileWriteTime = _remoteProfileStorage.GetScanProfileLastWriteTime(strScannerName, strScanProfileName);

                        string fullFileName = Paths.GetScanProfileFullFileName(strScanProfileName, strScannerName, Storage.StorageInfo.ProfilesPath);
                        File.SetLastWriteTime(fullFileName, remoteFileWriteTime);
                    }
                }
            }
        }

        /// <summary>
        /// Restore the predefined profiles from the profile folder on server
        /// </summary>
        public void RestorePredefineProfiles()
        {
            if (AppMode == AppMode.Client)
            {
                // Outside Client mode this does nothing.
                _remoteProfileStorage.RestorePredefineProfiles();
            }
        }
    }
}
