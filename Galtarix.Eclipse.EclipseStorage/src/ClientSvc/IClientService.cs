namespace Galtarix.Eclipse.EclipseStorage.ClientSvc
{
    using System.Runtime.Serialization;
    using System.ServiceModel;
    using System;
    using Galtarix.Eclipse.DataContract;
    using System.Collections.Generic;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="ClientSvc.IClientService", CallbackContract=typeof(IClientServiceCallback), SessionMode=System.ServiceModel.SessionMode.Required)]
    public interface IClientService
    {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IClientService/Connect", ReplyAction="http://tempuri.org/IClientService/ConnectResponse")]
        string Connect(Galtarix.Eclipse.DataContract.Client client);
        
        [System.ServiceModel.OperationContractAttribute(IsInitiating=false, Action="http://tempuri.org/IClientService/Ping", ReplyAction="http://tempuri.org/IClientService/PingResponse")]
        void Ping();
        
        [System.ServiceModel.OperationContractAttribute(IsInitiating=false, Action="http://tempuri.org/IClientService/RegisterCallbacks", ReplyAction="http://tempuri.org/IClientService/RegisterCallbacksResponse")]
        void RegisterCallbacks();
        
        [System.ServiceModel.OperationContractAttribute(IsInitiating=false, Action="http://tempuri.org/IClientService/UnregisterCallbacks", ReplyAction="http://tempuri.org/IClientService/UnregisterCallbacksResponse")]
        void UnregisterCallbacks();
        
        [System.ServiceModel.OperationContractAttribute(IsInitiating=false, IsTerminating=true, Action="http://tempuri.org/IClientService/Disconnect", ReplyAction="http://tempuri.org/IClientService/DisconnectResponse")]
        void Disconnect();
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public interface IClientServiceCallback
    {
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/IClientService/OnBatchCreated")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Galtarix.Eclipse.DataContract.Client))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Galtarix.Eclipse.DataContract.BatchCallBackArgs))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Galtarix.Eclipse.DataContract.BatchHeader))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Galtarix.Eclipse.DataContract.BatchExportState))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Galtarix.Eclipse.DataContract.BatchHeaderState))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Galtarix.Eclipse.DataContract.BatchStatus))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Galtarix.Eclipse.DataContract.FaultData))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Galtarix.Eclipse.DataContract.BatchStatusType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Galtarix.Eclipse.DataContract.BatchRenamedCallBackArgs))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.EventArgs))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.Dictionary<string, string>))]
        void OnBatchCreated(object sender, Galtarix.Eclipse.DataContract.BatchCallBackArgs e);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/IClientService/OnBatchUpdated")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Galtarix.Eclipse.DataContract.Client))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Galtarix.Eclipse.DataContract.BatchCallBackArgs))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Galtarix.Eclipse.DataContract.BatchHeader))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Galtarix.Eclipse.DataContract.BatchExportState))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Galtarix.Eclipse.DataContract.BatchHeaderState))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Galtarix.Eclipse.DataContract.BatchStatus))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Galtarix.Eclipse.DataContract.FaultData))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Galtarix.Eclipse.DataContract.BatchStatusType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Galtarix.Eclipse.DataContract.BatchRenamedCallBackArgs))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.EventArgs))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.Dictionary<string, string>))]
        void OnBatchUpdated(object sender, Galtarix.Eclipse.DataContract.BatchCallBackArgs e);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/IClientService/OnBatchDeleted")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Galtarix.Eclipse.DataContract.Client))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Galtarix.Eclipse.DataContract.BatchCallBackArgs))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Galtarix.Eclipse.DataContract.BatchHeader))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Galtarix.Eclipse.DataContract.BatchExportState))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Galtarix.Eclipse.DataContract.BatchHeaderState))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Galtarix.Eclipse.DataContract.BatchStatus))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Galtarix.Eclipse.DataContract.FaultData))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Galtarix.Eclipse.DataContract.BatchStatusType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Galtarix.Eclipse.DataContract.BatchRenamedCallBackArgs))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.EventArgs))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.Dictionary<string, string>))]
        void OnBatchDeleted(object sender, Galtarix.Eclipse.DataContract.BatchCallBackArgs e);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/IClientService/OnBatchRenamed")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Galtarix.Eclipse.DataContract.Client))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Galtarix.Eclipse.DataContract.BatchCallBackArgs))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Galtarix.Eclipse.DataContract.BatchHeader))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Galtarix.Eclipse.DataContract.BatchExportState))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Galtarix.Eclipse.DataContract.BatchHeaderState))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Galtarix.Eclipse.DataContract.BatchStatus))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Galtarix.Eclipse.DataContract.FaultData))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Galtarix.Eclipse.DataContract.BatchStatusType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Galtarix.Eclipse.DataContract.BatchRenamedCallBackArgs))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.EventArgs))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.Dictionary<string, string>))]
        void OnBatchRenamed(object sender, Galtarix.Eclipse.DataContract.BatchRenamedCallBackArgs e);
    }
}
