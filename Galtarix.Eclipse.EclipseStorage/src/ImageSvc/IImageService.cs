namespace Galtarix.Eclipse.EclipseStorage.ImageSvc
{
    using System.ServiceModel;
    using System;
    using Galtarix.Eclipse.DataContract;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="ImageSvc.IImageService")]
    public interface IImageService
    {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IImageService/SavePageImage", ReplyAction="http://tempuri.org/IImageService/SavePageImageResponse")]
        Galtarix.Eclipse.EclipseStorage.ImageSvc.SavePageImageResponse SavePageImage(Galtarix.Eclipse.EclipseStorage.ImageSvc.ImageUploadRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IImageService/GetPageImage", ReplyAction="http://tempuri.org/IImageService/GetPageImageResponse")]
        RemoteStream GetPageImage(ImageDownloadRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IImageService/DeletePageImage", ReplyAction="http://tempuri.org/IImageService/DeletePageImageResponse")]
        void DeletePageImage(string connectionID, string JobName, string batchPath, string ImgName, int type);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IImageService/CreateOutputFromMaster", ReplyAction="http://tempuri.org/IImageService/CreateOutputFromMasterResponse")]
        void CreateOutputFromMaster(string connectionID, string JobName, string batchPath, string ImgName);
    }
}
