/*
 * Declares page image upload, download and deletion, plus creating output from a master image.
 */
using Galtarix.Eclipse.DataContract;
using Galtarix.Eclipse.Server.Instance;
using Galtarix.Eclipse.Server.Services.Message;
using System;
using System.ServiceModel;

namespace Galtarix.Eclipse.Server.Services
{
     /// <summary>
     /// Upload and download go through request messages. Deletion and output creation take the
     /// connection ID, job name, batch path and image name directly, and deletion adds an int type.
     /// </summary>
     [ServiceContractAttribute]
    public interface IImageService
    {
        //SavePageImage
        [OperationContract]
        void SavePageImage(ImageUploadRequest request);

        //GetPageImage
        [OperationContract]
        RemoteStream GetPageImage(ImageDownloadRequest request);

        //DeletePageImage
        [OperationContract]
        void DeletePageImage(String connectionID, String JobName, String batchPath, String ImgName,int type);

        //To Create output extracted data from  Master image
        [OperationContract]
        void CreateOutputFromMaster(String connectionID, String JobName, String batchPath, String ImgName);
    }
}
