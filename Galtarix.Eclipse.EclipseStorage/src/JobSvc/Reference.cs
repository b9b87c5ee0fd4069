namespace Galtarix.Eclipse.EclipseStorage.JobSvc {
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="JobMetaDataDownloadRequest", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class JobMetaDataDownloadRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public string ConnectionID;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public bool IsTemplate;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=2)]
        public string JobName;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=3)]
        public int MetaDataType;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=4)]
        public string ScriptID;
        
        public JobMetaDataDownloadRequest() {
        }
        
        public JobMetaDataDownloadRequest(string ConnectionID, bool IsTemplate, string JobName, int MetaDataType, string ScriptID) {
            this.ConnectionID = ConnectionID;
            this.IsTemplate = IsTemplate;
            this.JobName = JobName;
            this.MetaDataType = MetaDataType;
            this.ScriptID = ScriptID;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="JobMetadataUploadRequest", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class JobMetadataUploadRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://tempuri.org/")]
        public string ConnectionID;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://tempuri.org/")]
        public bool IsTemplate;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://tempuri.org/")]
        public string JobName;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://tempuri.org/")]
        public long Length;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://tempuri.org/")]
        public int MetaDataFlags;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://tempuri.org/")]
        public string ScriptID;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public System.IO.Stream DataStream;
        
        public JobMetadataUploadRequest() {
        }
        
        public JobMetadataUploadRequest(string ConnectionID, bool IsTemplate, string JobName, long Length, int MetaDataFlags, string ScriptID, System.IO.Stream DataStream) {
            this.ConnectionID = ConnectionID;
            this.IsTemplate = IsTemplate;
            this.JobName = JobName;
            this.Length = Length;
            this.MetaDataFlags = MetaDataFlags;
            this.ScriptID = ScriptID;
            this.DataStream = DataStream;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="ValidationScriptMetaDataDownloadRequest", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class ValidationScriptMetaDataDownloadRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public string ConnectionID;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public bool IsTemplate;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=2)]
        public string JobName;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=3)]
        public int MetaDataType;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=4)]
        public string ScriptID;
        
        public ValidationScriptMetaDataDownloadRequest() {
        }
        
        public ValidationScriptMetaDataDownloadRequest(string ConnectionID, bool IsTemplate, string JobName, int MetaDataType, string ScriptID) {
            this.ConnectionID = ConnectionID;
            this.IsTemplate = IsTemplate;
            this.JobName = JobName;
            this.MetaDataType = MetaDataType;
            this.ScriptID = ScriptID;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="ValidationScriptMetadataUploadRequest", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class ValidationScriptMetadataUploadRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://tempuri.org/")]
        public string ConnectionID;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://tempuri.org/")]
        public bool IsTemplate;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://tempuri.org/")]
        public string JobName;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://tempuri.org/")]
        public long Length;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://tempuri.org/")]
        public int MetaDataFlags;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://tempuri.org/")]
        public string ScriptID;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public System.IO.Stream DataStream;
        
        public ValidationScriptMetadataUploadRequest() {
        }
        
        public ValidationScriptMetadataUploadRequest(string ConnectionID, bool IsTemplate, string JobName, long Length, int MetaDataFlags, string ScriptID, System.IO.Stream DataStream) {
            this.ConnectionID = ConnectionID;
            this.IsTemplate = IsTemplate;
            this.JobName = JobName;
            this.Length = Length;
            this.MetaDataFlags = MetaDataFlags;
            this.ScriptID = ScriptID;
            this.DataStream = DataStream;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="ZonalSampleMetadataDownloadRequest", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class ZonalSampleMetadataDownloadRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public string ConnectionID;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public bool IsTemplate;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=2)]
        public string JobName;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=3)]
        public string ZonalSampleName;
        
        public ZonalSampleMetadataDownloadRequest() {
        }
        
        public ZonalSampleMetadataDownloadRequest(string ConnectionID, bool IsTemplate, string JobName, string ZonalSampleName) {
            this.ConnectionID = ConnectionID;
            this.IsTemplate = IsTemplate;
            this.JobName = JobName;
            this.ZonalSampleName = ZonalSampleName;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="ZonalSampleMetadataUploadRequest", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class ZonalSampleMetadataUploadRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://tempuri.org/")]
        public string ConnectionID;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://tempuri.org/")]
        public bool IsTemplate;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://tempuri.org/")]
        public string JobName;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://tempuri.org/")]
        public long Length;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://tempuri.org/")]
        public string ZonalSampleName;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public System.IO.Stream DataStream;
        
        public ZonalSampleMetadataUploadRequest() {
        }
        
        public ZonalSampleMetadataUploadRequest(string ConnectionID, bool IsTemplate, string JobName, long Length, string ZonalSampleName, System.IO.Stream DataStream) {
            this.ConnectionID = ConnectionID;
            this.IsTemplate = IsTemplate;
            this.JobName = JobName;
            this.Length = Length;
            this.ZonalSampleName = ZonalSampleName;
            this.DataStream = DataStream;
        }
    }
}
