/*
 * Declares a second WCF service contract whose four operations each take a connection ID first;
 * two return a BatchHeader data contract and two return an int.
 */
using System;
using System.ServiceModel;
using Galtarix.Eclipse.DataContract;

namespace Galtarix.Eclipse.Server.Services
{
    [ServiceContract]
    public interface IWorkflowService
    {

        [OperationContract]
        BatchHeader ProcessBatch(String connectionID, String jobName, String batchPath);

        [OperationContract]
        BatchHeader FindNextBatch(String connectionID, FindNextBatchOptions options);

        [OperationContract]
        int AcquireJobID(String connectionID);

        [OperationContract]
        int AcquireDocumentIDs(String connectionID, int docCount);
    }
}
