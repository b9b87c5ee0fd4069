/*
 * Declares the batch operations clients call over WCF, and BatchService implements every one of
 * them. Most operations take a connection ID string followed by a job name and a batch path or
 * name. Metadata download and upload use request message types and RemoteStream instead of plain
 * parameters.
 */
using Galtarix.Eclipse.DataContract;
using Galtarix.Eclipse.EclipseStorage;
using Galtarix.Eclipse.Server.Services.Message;
using RemoteStream = Galtarix.Eclipse.Server.Services.Message.RemoteStream;
using System;
using System.Collections.Generic;
using System.ServiceModel;

namespace Galtarix.Eclipse.Server.Services
{
    /// <summary>
    /// Any signature change here must be mirrored in BatchService. The two metadata operations take
    /// request objects that carry the connection ID, job name, batch path and metadata type, and
    /// the upload request also carries the stream and transaction information.
    /// </summary>
    [ServiceContract]
    public interface IBatchService
    {
        //Get batches headers
        [OperationContract]
        List<BatchHeader> GetBatchHeaders(String connectionID, String jobName);

        //Check if batch exists
        [OperationContract]
        Boolean BatchExists(String connectionID, String jobName, String batchesPath, String batchName);

        //Rename a batch
        [OperationContract]
        String Rename(String connectionID, String jobName, String batchName, String batchPath, String newBatchesPath, String newName);

        //Delete batch
        [OperationContract]
        void Delete(String connectionID, String jobName, String batchPath);

        //Get meta data stream of a batch.
        [OperationContract]
        RemoteStream GetBatchMetaData(BatchMetaDataDownloadRequest request);

        //Save batch data
        [OperationContract]
        void SaveBatchMetaData(BatchMetadataUploadRequest request);

        //For new
        [OperationContract]
        BatchHeader New(String connectionID, String jobName, String batchesPath, String batchName);

        //For Open
        [OperationContract]
        BatchHeader Open(String connectionID, String jobName, String batchPath);

        //For close
        [OperationContract]
        BatchHeader Close(String connectionID, String jobName, String batchPath, Boolean bKeepLocked);

        //For restore
        [OperationContract]
        void Restore(String connectionID, String jobName, String batchPath);

        //To validate the path of a batch in particular batches folder. 
        //Points of validation: 
        //Check for the reserved names (CON, PRN, AUX, CLOCKS$, NUL, COM0-9, LPT0-9)
        //Check for the after trimming the name becomes empty or not
        [OperationContract]
        void ValidateBatchesPath(String connectionID, String jobName, String batchesPath, String batchName);

        //To validate the name of a new or renaming batch. (Even job name can use the above function.)
        //Points of validation:
        //+ length
        //+ invalid chars
        //+ last char
        //+ reserved names ( CON,PRN,AUX,CLOCK$,NUL,COM0-9,LPT0-9 )
        //+ trim() to-blank
        [OperationContract]
        void ValidateBatchName(String connectionID, String jobName, String batchesPath, String batchName);

        //For clean up
        [OperationContract]
        void Cleanup(String connectionID, String jobName, String batchPath, Boolean checkRawImages);

    }
}
