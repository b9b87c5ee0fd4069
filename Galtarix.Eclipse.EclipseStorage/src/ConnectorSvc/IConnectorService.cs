namespace Galtarix.Eclipse.EclipseStorage.ConnectorSvc
{
    using System;
    using System.ServiceModel;
    using Galtarix.Eclipse.DataContract;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="ConnectorSvc.IConnectorService")]
    public interface IConnectorService
    {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IConnectorService/GetConnectors", ReplyAction="http://tempuri.org/IConnectorService/GetConnectorsResponse")]
        RemoteStream GetConnectors(ConnectorsDownloadRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IConnectorService/Register", ReplyAction="http://tempuri.org/IConnectorService/RegisterResponse")]
        RegisterResponse Register(ConnectorUploadRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IConnectorService/UnRegister", ReplyAction="http://tempuri.org/IConnectorService/UnRegisterResponse")]
        void UnRegister(string connectionID, System.Guid scriptId, string Name);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IConnectorService/GetLastWriteDateTime", ReplyAction="http://tempuri.org/IConnectorService/GetLastWriteDateTimeResponse")]
        System.DateTime GetLastWriteDateTime(string connectionID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IConnectorService/IsConnectorInUse", ReplyAction="http://tempuri.org/IConnectorService/IsConnectorInUseResponse")]
        string IsConnectorInUse(System.Guid scriptID);
    }
}
