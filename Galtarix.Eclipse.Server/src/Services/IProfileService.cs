/*
 * Declares a WCF service contract, so each operation marked with OperationContract can be called
 * by remote clients. All operations except GetCurrentServerTime and the four that take a request
 * message take a connection ID string first; profile calls then add a scanner name and, where
 * needed, a profile name. Uploads travel inside request message types, the two downloads come back
 * as RemoteStream, and the other calls exchange strings, booleans, DateTime values and string
 * collections.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using Galtarix.Eclipse.Server.Services.Message;

namespace Galtarix.Eclipse.Server.Services
{
    [ServiceContract]
    public interface IProfileService
    {
        [OperationContract]
        void RestorePredefineProfiles(String connectionID);

        [OperationContract]
        void SaveScanProfile(ScanProfileMetadataUploadRequest request);

        [OperationContract]
        void ValidateScanProfile(String connectionID, String strScannerName, String strScanProfileName);

        [OperationContract]
        bool IsScanProfileExisted(String connectionID, String strScannerName, String strScanProfileName);

        [OperationContract]
        void CheckScanProfile(String connectionID, String strScannerName, String strScanProfileName, bool isCreateNew);

        [OperationContract]
        void CreateScannerCapabilities(ScannerCapsMetadataUploadRequest request);

        [OperationContract]
        RemoteStream GetScannerCapabilities(ScannerCapsMetadataDownloadRequest request);

        [OperationContract]
        bool IsScannerCapabilitiesExisted(String connectionID, String strScannerName);

        [OperationContract]
        String GetScannerCapabilitiesFullFileName(String connectionID, String strScannerName);

        [OperationContract]
        void DeleteScanProfile(String connectionID, String strScannerName, String strScanProfileName);

        /// <summary>
        /// SortedList keeps its string keys in sorted order, so the client receives them already
        /// ordered, each paired with its own list of strings.
        /// </summary>
        [OperationContract]
        SortedList<String, List<String>> GetScanProfileNames(String connectionID);

        [OperationContract]
        RemoteStream GetScanProfile(ScanProfileMetaDataDownloadRequest request);

        [OperationContract]
        String GetScanProfilePath(String connectionID);

        [OperationContract]
        DateTime GetScanProfileLastWriteTime(String connectionID, String strScannerName, String strScanProfileName);

        [OperationContract]
        DateTime GetCurrentServerTime();

        /// <summary>
        /// Only one scanner name is passed, so source and destination profile names both refer to
        /// that same scanner.
        /// </summary>
        [OperationContract]
        void RenameScanProfile(String connectionID, String strScannerName, String strSourceProfileName, String strDestinationProfileName);
        
        [OperationContract]
        List<String> GetScannerNames(String connectionID);
    }
}
