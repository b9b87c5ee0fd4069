namespace Galtarix.Eclipse.EclipseStorage.ProfileSvc
{
    using System;
    using System.CodeDom.Compiler;
    using System.Collections.Generic;
    using System.ServiceModel;


    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [ServiceContractAttribute(ConfigurationName="ProfileSvc.IProfileService")]
    public interface IProfileService
    {
        
        [OperationContractAttribute(Action="http://tempuri.org/IProfileService/RestorePredefineProfiles", ReplyAction="http://tempuri.org/IProfileService/RestorePredefineProfilesResponse")]
        void RestorePredefineProfiles(string connectionID);
        
        [OperationContractAttribute(Action="http://tempuri.org/IProfileService/SaveScanProfile", ReplyAction="http://tempuri.org/IProfileService/SaveScanProfileResponse")]
        SaveScanProfileResponse SaveScanProfile(ScanProfileMetadataUploadRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IProfileService/ValidateScanProfile", ReplyAction="http://tempuri.org/IProfileService/ValidateScanProfileResponse")]
        void ValidateScanProfile(string connectionID, string strScannerName, string strScanProfileName);
        
        [OperationContractAttribute(Action="http://tempuri.org/IProfileService/IsScanProfileExisted", ReplyAction="http://tempuri.org/IProfileService/IsScanProfileExistedResponse")]
        bool IsScanProfileExisted(string connectionID, string strScannerName, string strScanProfileName);

        [OperationContractAttribute(Action = "http://tempuri.org/IProfileService/CheckScanProfile", ReplyAction = "http://tempuri.org/IProfileService/CheckScanProfileResponse")]
        void CheckScanProfile(string connectionID, string strScannerName, string strScanProfileName, bool isCreateNew);

        [OperationContractAttribute(Action="http://tempuri.org/IProfileService/CreateScannerCapabilities", ReplyAction="http://tempuri.org/IProfileService/CreateScannerCapabilitiesResponse")]
        CreateScannerCapabilitiesResponse CreateScannerCapabilities(ScannerCapsMetadataUploadRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IProfileService/GetScannerCapabilities", ReplyAction="http://tempuri.org/IProfileService/GetScannerCapabilitiesResponse")]
        RemoteStream GetScannerCapabilities(ScannerCapsMetadataDownloadRequest request);

        [OperationContractAttribute(Action="http://tempuri.org/IProfileService/IsScannerCapabilitiesExisted", ReplyAction="http://tempuri.org/IProfileService/IsScannerCapabilitiesExistedResponse")]
        bool IsScannerCapabilitiesExisted(string connectionID, string strScannerName);
        
        [OperationContractAttribute(Action="http://tempuri.org/IProfileService/GetScannerCapabilitiesFullFileName", ReplyAction="http://tempuri.org/IProfileService/GetScannerCapabilitiesFullFileNameResponse")]
        string GetScannerCapabilitiesFullFileName(string connectionID, string strScannerName);
        
        [OperationContractAttribute(Action="http://tempuri.org/IProfileService/DeleteScanProfile", ReplyAction="http://tempuri.org/IProfileService/DeleteScanProfileResponse")]
        void DeleteScanProfile(string connectionID, string strScannerName, string strScanProfileName);

        [OperationContractAttribute(Action = "http://tempuri.org/IProfileService/GetScanProfileNames", ReplyAction = "http://tempuri.org/IProfileService/GetScanProfileNamesResponse")]
        Dictionary<string, string[]> GetScanProfileNames(string connectionID);
        
        [OperationContractAttribute(Action="http://tempuri.org/IProfileService/GetScanProfile", ReplyAction="http://tempuri.org/IProfileService/GetScanProfileResponse")]
        RemoteStream GetScanProfile(ScanProfileMetaDataDownloadRequest request);

        [OperationContractAttribute(Action = "http://tempuri.org/IProfileService/GetScanProfilePath",
        ReplyAction = "http://tempuri.org/IProfileService/GetScanProfilePathResponse")]
        string GetScanProfilePath(string connectionID);

        [OperationContractAttribute(Action="http://tempuri.org/IProfileService/GetScanProfileLastWriteTime", ReplyAction="http://tempuri.org/IProfileService/GetScanProfileLastWriteTimeResponse")]
        DateTime GetScanProfileLastWriteTime(string connectionID, string strScannerName, string strScanProfileName);

        [OperationContractAttribute(Action="http://tempuri.org/IProfileService/GetCurrentServerTime", ReplyAction="http://tempuri.org/IProfileService/GetCurrentServerTimeResponse")]
        DateTime GetCurrentServerTime();
        
        [OperationContractAttribute(Action="http://tempuri.org/IProfileService/RenameScanProfile", ReplyAction="http://tempuri.org/IProfileService/RenameScanProfileResponse")]
        void RenameScanProfile(string connectionID, string strScannerName, string strSourceProfileName, string strDestinationProfileName);
        
        [OperationContractAttribute(Action="http://tempuri.org/IProfileService/GetScannerNames", ReplyAction="http://tempuri.org/IProfileService/GetScannerNamesResponse")]
        string[] GetScannerNames(string connectionID);
    }
}
