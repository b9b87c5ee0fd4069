namespace Galtarix.Eclipse.EclipseStorage.ProfileSvc {
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="ScanProfileMetadataUploadRequest", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class ScanProfileMetadataUploadRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://tempuri.org/")]
        public string ConnectionID;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://tempuri.org/")]
        public long Length;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://tempuri.org/")]
        public string ScanProfileName;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://tempuri.org/")]
        public string ScanProfilePath;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://tempuri.org/")]
        public string ScannerName;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public System.IO.Stream DataStream;
        
        public ScanProfileMetadataUploadRequest() {
        }
        
        public ScanProfileMetadataUploadRequest(string ConnectionID, long Length, string ScanProfileName, string ScanProfilePath, string ScannerName, System.IO.Stream DataStream) {
            this.ConnectionID = ConnectionID;
            this.Length = Length;
            this.ScanProfileName = ScanProfileName;
            this.ScanProfilePath = ScanProfilePath;
            this.ScannerName = ScannerName;
            this.DataStream = DataStream;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="ScannerCapsMetadataDownloadRequest", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class ScannerCapsMetadataDownloadRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://tempuri.org/")]
        public string ConnectionID;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://tempuri.org/")]
        public string ScanProfilePath;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://tempuri.org/")]
        public string ScannerName;
        
        public ScannerCapsMetadataDownloadRequest() {
        }
        
        public ScannerCapsMetadataDownloadRequest(string ConnectionID, string ScanProfilePath, string ScannerName) {
            this.ConnectionID = ConnectionID;
            this.ScanProfilePath = ScanProfilePath;
            this.ScannerName = ScannerName;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="ScanProfileMetaDataDownloadRequest", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class ScanProfileMetaDataDownloadRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://tempuri.org/")]
        public string ScanProfileName;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://tempuri.org/")]
        public string ScannerName;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public string ConnectionID;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public string ScanProfilePath;
        
        public ScanProfileMetaDataDownloadRequest() {
        }
        
        public ScanProfileMetaDataDownloadRequest(string ScanProfileName, string ScannerName, string ConnectionID, string ScanProfilePath) {
            this.ScanProfileName = ScanProfileName;
            this.ScannerName = ScannerName;
            this.ConnectionID = ConnectionID;
            this.ScanProfilePath = ScanProfilePath;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class ProfileServiceClient : System.ServiceModel.ClientBase<IProfileService>, IProfileService {
        
        public ProfileServiceClient() {
        }
        
        public ProfileServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public ProfileServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public ProfileServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public ProfileServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public void RestorePredefineProfiles(string connectionID) {
            base.Channel.RestorePredefineProfiles(connectionID);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        SaveScanProfileResponse IProfileService.SaveScanProfile(ScanProfileMetadataUploadRequest request) {
            return base.Channel.SaveScanProfile(request);
        }
        
        public void SaveScanProfile(string ConnectionID, long Length, string ScanProfileName, string ScanProfilePath, string ScannerName, System.IO.Stream DataStream) {
            ScanProfileMetadataUploadRequest inValue = new ScanProfileMetadataUploadRequest();
            inValue.ConnectionID = ConnectionID;
            inValue.Length = Length;
            inValue.ScanProfileName = ScanProfileName;
            inValue.ScanProfilePath = ScanProfilePath;
            inValue.ScannerName = ScannerName;
            inValue.DataStream = DataStream;
            SaveScanProfileResponse retVal = ((IProfileService)(this)).SaveScanProfile(inValue);
        }
        
        public void ValidateScanProfile(string connectionID, string strScannerName, string strScanProfileName) {
            base.Channel.ValidateScanProfile(connectionID, strScannerName, strScanProfileName);
        }
        
        public bool IsScanProfileExisted(string connectionID, string strScannerName, string strScanProfileName) {
            return base.Channel.IsScanProfileExisted(connectionID, strScannerName, strScanProfileName);
        }
        
        public void CheckScanProfile(string connectionID, string strScannerName, string strScanProfileName, bool isCreateNew) {
            base.Channel.CheckScanProfile(connectionID, strScannerName, strScanProfileName, isCreateNew);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        CreateScannerCapabilitiesResponse IProfileService.CreateScannerCapabilities(ScannerCapsMetadataUploadRequest request) {
            return base.Channel.CreateScannerCapabilities(request);
        }
        
        public void CreateScannerCapabilities(string ConnectionID, long Length, string ScanProfilePath, string ScannerName, System.IO.Stream DataStream) {
            ScannerCapsMetadataUploadRequest inValue = new ScannerCapsMetadataUploadRequest();
            inValue.ConnectionID = ConnectionID;
            inValue.Length = Length;
            inValue.ScanProfilePath = ScanProfilePath;
            inValue.ScannerName = ScannerName;
            inValue.DataStream = DataStream;
            CreateScannerCapabilitiesResponse retVal = ((IProfileService)(this)).CreateScannerCapabilities(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        RemoteStream IProfileService.GetScannerCapabilities(ScannerCapsMetadataDownloadRequest request) {
            return base.Channel.GetScannerCapabilities(request);
        }
        
        public long GetScannerCapabilities(string ConnectionID, string ScanProfilePath, string ScannerName, out System.IO.Stream DataStream) {
            ScannerCapsMetadataDownloadRequest inValue = new ScannerCapsMetadataDownloadRequest();
            inValue.ConnectionID = ConnectionID;
            inValue.ScanProfilePath = ScanProfilePath;
            inValue.ScannerName = ScannerName;
            RemoteStream retVal = ((IProfileService)(this)).GetScannerCapabilities(inValue);
            DataStream = retVal.DataStream;
            return retVal.Length;
        }
        
        public bool IsScannerCapabilitiesExisted(string connectionID, string strScannerName) {
            return base.Channel.IsScannerCapabilitiesExisted(connectionID, strScannerName);
        }
        
        public string GetScannerCapabilitiesFullFileName(string connectionID, string strScannerName) {
            return base.Channel.GetScannerCapabilitiesFullFileName(connectionID, strScannerName);
        }
        
        public void DeleteScanProfile(string connectionID, string strScannerName, string strScanProfileName) {
            base.Channel.DeleteScanProfile(connectionID, strScannerName, strScanProfileName);
        }
        
        public System.Collections.Generic.Dictionary<string, string[]> GetScanProfileNames(string connectionID) {
            return base.Channel.GetScanProfileNames(connectionID);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        RemoteStream IProfileService.GetScanProfile(ScanProfileMetaDataDownloadRequest request) {
            return base.Channel.GetScanProfile(request);
        }
        
        public long GetScanProfile(string ScanProfileName, string ScannerName, string ConnectionID, string ScanProfilePath, out System.IO.Stream DataStream) {
            ScanProfileMetaDataDownloadRequest inValue = new ScanProfileMetaDataDownloadRequest();
            inValue.ScanProfileName = ScanProfileName;
            inValue.ScannerName = ScannerName;
            inValue.ConnectionID = ConnectionID;
            inValue.ScanProfilePath = ScanProfilePath;
            RemoteStream retVal = ((IProfileService)(this)).GetScanProfile(inValue);
            DataStream = retVal.DataStream;
            return retVal.Length;
        }
        
        public string GetScanProfilePath(string connectionID) {
            return base.Channel.GetScanProfilePath(connectionID);
        }
        
        public System.DateTime GetScanProfileLastWriteTime(string connectionID, string strScannerName, string strScanProfileName) {
            return base.Channel.GetScanProfileLastWriteTime(connectionID, strScannerName, strScanProfileName);
        }
        
        public System.DateTime GetCurrentServerTime() {
            return base.Channel.GetCurrentServerTime();
        }
        
        public void RenameScanProfile(string connectionID, string strScannerName, string strSourceProfileName, string strDestinationProfileName) {
            base.Channel.RenameScanProfile(connectionID, strScannerName, strSourceProfileName, strDestinationProfileName);
        }
        
        public string[] GetScannerNames(string connectionID) {
            return base.Channel.GetScannerNames(connectionID);
        }
    }
}
