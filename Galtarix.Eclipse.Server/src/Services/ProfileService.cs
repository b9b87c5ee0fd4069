/*
 * Exposes scan profile and scanner capability storage to remote clients as a WCF session service.
 * Each operation checks the caller's connection ID against the ConnectionManager taken from the
 * running server, then hands its arguments to the profile store from Storage.GetProfile and
 * returns that result. Downloads are wrapped in a RemoteStream with their length, and profile info
 * is reduced to plain name strings. Failures in either step are logged at error level before being
 * thrown on. The only field is the connection manager reference, so the parallel calls allowed
 * within a session share no mutable state in this class.
 */
using Galtarix.Eclipse.Server.Instance;
using System;
using System.Collections.Generic;
using System.ServiceModel;
using Galtarix.Eclipse.Server.Services.Message;
using RemoteStream = Galtarix.Eclipse.Server.Services.Message.RemoteStream;
using Galtarix.Eclipse.Server.Utilities;
using Galtarix.Eclipse.EclipseStorage;
using Galtarix.VRS.UI.Common.Tools;
using Galtarix.VRS.UI.Common;
using Galtarix.Eclipse.EclipseStorage.Metadata;
using PriteVik;

namespace Galtarix.Eclipse.Server.Services
{
    /// <summary>
    /// One instance per session with Multiple concurrency, so calls in a session may run in
    /// parallel; only restore is serialized.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerSession,
                        IncludeExceptionDetailInFaults = true,
                        ConcurrencyMode = ConcurrencyMode.Multiple,
                        UseSynchronizationContext = false)]
    [ErrorHandlingBehavior]
    public class ProfileService : IProfileService
    {
        /// <summary>
        /// Captured when the session instance is created, so the server must be started before any
        /// session opens.
        /// </summary>
        private ConnectionManager m_oConnMan = Server.Instance.ConnectionManager;

        /// <summary>
        /// Synchronized locks this session's instance only, so restores from separate sessions can
        /// still overlap.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public void RestorePredefineProfiles(string connectionID)
        {
            // Every operation validates the connection first; a failed check is logged and
            // rethrown like any other error.
            try
            {
                // If ValidateConnection throws, RestoreFacade is never called, so an invalid
                // connection cannot start a restore.
                m_oConnMan.ValidateConnection(connectionID);
                // Passing false differs from startup, which passes true.
                RestoreFacade.RestorePredefineProfiles(false);
            }
            catch (Exception ex)
            {
                LogHelper.Logger.Log(this, ex, LogLevel2.error);
                throw ex;
            }
        }

        public void SaveScanProfile(ScanProfileMetadataUploadRequest request)
        {
            try
            {
                m_oConnMan.ValidateConnection(request.ConnectionID);
                // The upload stream is handed to storage without being read here, so it must still
                // be readable when storage consumes it.
                Storage.GetProfile().SaveScanProfile(request.DataStream, request.ScannerName, request.ScanProfileName);
            }
            catch (Exception ex)
            {
                LogHelper.Logger.Log(this, ex, LogLevel2.error);
                throw ex;
            }
        }

        public void ValidateScanProfile(string connectionID, string strScannerName, string strScanProfileName)
        {
            try
            {
                m_oConnMan.ValidateConnection(connectionID);
                // The method returns nothing, so a failed check can only reach the caller as an
                // exception from storage, which the catch logs at error level and rethrows.
                Storage.GetProfile().ValidateScanProfile(strScannerName, strScanProfileName);
            }
            catch (Exception ex)
            {
                LogHelper.Logger.Log(this, ex, LogLevel2.error);
                throw ex;
            }
        }

        public bool IsScanProfileExisted(string connectionID, string strScannerName, string strScanProfileName)
        {
            try
            {
                m_oConnMan.ValidateConnection(connectionID);
                // The bool comes straight from storage; an exception here comes from the
                // connection check or from storage itself.
                return Storage.GetProfile().IsScanProfileExisted(strScannerName, strScanProfileName);
            }
            catch (Exception ex)
            {
                LogHelper.Logger.Log(this, ex, LogLevel2.error);
                throw ex;
            }
        }

        public void CheckScanProfile(string connectionID, string strScannerName, string strScanProfileName, bool isCreateNew)
        {
            try
            {
                m_oConnMan.ValidateConnection(connectionID);
                // isCreateNew is passed through untouched; this method adds nothing beyond the
                // connection check.
                Storage.GetProfile().CheckScanProfile(strScannerName, strScanProfileName, isCreateNew);
            }
            catch (Exception ex)
            {
                LogHelper.Logger.Log(this, ex, LogLevel2.error);
                throw ex;
            }
        }

        public void CreateScannerCapabilities(ScannerCapsMetadataUploadRequest request)
        {
            try
            {
                m_oConnMan.ValidateConnection(request.ConnectionID);
                // Capabilities are keyed by scanner name alone, while scan profiles need both the
                // scanner name and the profile name.
                Storage.GetProfile().CreateScannerCapabilities(request.DataStream, request.ScannerName);
            }
            catch (Exception ex)
            {
                LogHelper.Logger.Log(this, ex, LogLevel2.error);
                throw ex;
            }
        }

        public RemoteStream GetScannerCapabilities(Message.ScannerCapsMetadataDownloadRequest request)
        {
            try
            {
                m_oConnMan.ValidateConnection(request.ConnectionID);
                // Length is taken from the stream, so the stream returned by storage must support
                // Length.
                RemoteStream ret = new RemoteStream();
                ret.DataStream = Storage.GetProfile().GetScannerCapabilities(request.ScannerName);
                // Length is read right after the stream is obtained; a null stream from storage
                // would throw here, and that exception is logged and rethrown like any other.
                ret.Length = ret.DataStream.Length;
                return ret;
            }
            catch (Exception ex)
            {
                LogHelper.Logger.Log(this, ex, LogLevel2.error);
                throw ex;
            }
        }

        public bool IsScannerCapabilitiesExisted(string connectionID, string strScannerName)
        {
            try
            {
                m_oConnMan.ValidateConnection(connectionID);
                return Storage.GetProfile().IsScannerCapabilitiesExisted(strScannerName);
            }
            catch (Exception ex)
            {
                LogHelper.Logger.Log(this, ex, LogLevel2.error);
                throw ex;
            }
        }

        public string GetScannerCapabilitiesFullFileName(string connectionID, string strScannerName)
        {
            try
            {
                m_oConnMan.ValidateConnection(connectionID);
                // Returns whatever name storage reports; nothing here checks that the file exists.
                return Storage.GetProfile().GetScannerCapabilitiesFullFileName(strScannerName);
            }
            catch (Exception ex)
            {
                LogHelper.Logger.Log(this, ex, LogLevel2.error);
                throw ex;
            }
        }

        public void DeleteScanProfile(string connectionID, string strScannerName, string strScanProfileName)
        {
            try
            {
                m_oConnMan.ValidateConnection(connectionID);
                // Both names go straight to storage, and nothing held by this service needs
                // updating afterwards.
                Storage.GetProfile().DeleteScanProfile(strScannerName, strScanProfileName);
            }
            catch (Exception ex)
            {
                LogHelper.Logger.Log(this, ex, LogLevel2.error);
                throw ex;
            }
        }

        /// <summary>
        /// Flattens profile info to names per scanner; keys keep the sorted order of a SortedList.
        /// </summary>
        public SortedList<string, List<string>> GetScanProfileNames(string connectionID)
        {
            try
            {
                m_oConnMan.ValidateConnection(connectionID);

                // Storage returns full ProfileInfo records per scanner; only their names are sent
                // back to the client.
                SortedList<string, List<ProfileInfo>> _profileData = Storage.GetProfile().GetScanProfileNames();
                SortedList<string, List<string>> _result = new SortedList<string, List<string>>();
                var enumer = _profileData.GetEnumerator();
                // _result sorts its keys with the default string comparer, whatever comparer the
                // source list uses.
                while (enumer.MoveNext())
                {
                    // Add throws on a duplicate key, which cannot happen because the source keys
                    // are already unique.
                    _result.Add(enumer.Current.Key, new List<string>());
                    // A scanner with no profiles still gets a key, mapped to an empty list.
                    foreach (var item in enumer.Current.Value)
                    {
                        // Only ProfileName is copied, in the inner list's order; for example, a
                        // source entry S1 with profiles named A and B becomes S1 mapped to the
                        // list A, B.
                        _result[enumer.Current.Key].Add(item.ProfileName);
                    }
                }
                return _result;
            }
            catch (Exception ex)
            {
                LogHelper.Logger.Log(this, ex, LogLevel2.error);
                throw ex;
            }
        }

        public RemoteStream GetScanProfile(ScanProfileMetaDataDownloadRequest request)
        {
            try
            {
                m_oConnMan.ValidateConnection(request.ConnectionID);
                RemoteStream ret = new RemoteStream();
                ret.DataStream = Storage.GetProfile().GetScanProfile(request.ScannerName, request.ScanProfileName);
                // This is the same wrapping as in GetScannerCapabilities: the store's stream is
                // returned together with its Length as the declared size.
                ret.Length = ret.DataStream.Length;
                return ret;
            }
            catch (Exception ex)
            {
                LogHelper.Logger.Log(this, ex, LogLevel2.error);
                throw ex;
            }
        }

        public string GetScanProfilePath(string connectionID)
        {
            try
            {
                m_oConnMan.ValidateConnection(connectionID);
                // The store is asked for one path with no scanner or profile, so the answer cannot
                // vary by scanner.
                return Storage.GetProfile().GetScanProfilePath();
            }
            catch (Exception ex)
            {
                LogHelper.Logger.Log(this, ex, LogLevel2.error);
                throw ex;
            }
        }

        public DateTime GetScanProfileLastWriteTime(string connectionID, string strScannerName, string strScanProfileName)
        {
            try
            {
                m_oConnMan.ValidateConnection(connectionID);
                // The time comes straight from storage, so its DateTime Kind is whatever storage
                // sets and may differ from the local time that GetCurrentServerTime returns.
                return Storage.GetProfile().GetScanProfileLastWriteTime(strScannerName, strScanProfileName);
            }
            catch (Exception ex)
            {
                LogHelper.Logger.Log(this, ex, LogLevel2.error);
                throw ex;
            }
        }

        public void RenameScanProfile(string connectionID, string strScannerName, string strSourceProfileName, string strDestinationProfileName)
        {
            try
            {
                m_oConnMan.ValidateConnection(connectionID);
                // The scanner name is given once, so a rename stays within one scanner; the source
                // and destination differ only by profile name.
                Storage.GetProfile().RenameScanProfile(strScannerName, strSourceProfileName, strDestinationProfileName);
            }
            catch (Exception ex)
            {
                LogHelper.Logger.Log(this, ex, LogLevel2.error);
                throw ex;
            }
        }

        public List<string> GetScannerNames(string connectionID)
        {
            try
            {
                m_oConnMan.ValidateConnection(connectionID);
                // The list from storage is returned as is, with no sorting here, unlike the keys
                // of GetScanProfileNames.
                return Storage.GetProfile().GetScannerNames();
            }
            catch (Exception ex)
            {
                LogHelper.Logger.Log(this, ex, LogLevel2.error);
                throw ex;
            }
        }

        /// <summary>
        /// Needs no connection; returns local server time, not UTC.
        /// </summary>
        public DateTime GetCurrentServerTime()
        {
            return DateTime.Now;
        }
    }
}
