/*
 * Declares the one-way notifications the server pushes to clients when batches are created,
 * updated, deleted or renamed.
 */
using Galtarix.Eclipse.DataContract;
using Galtarix.Eclipse.Server.Instance;
using System;
using System.ServiceModel;

namespace Galtarix.Eclipse.Server.Services
{
    public interface ICallBack
    {
        //For a created batch.
        [OperationContract(IsOneWay = true)]
        void OnBatchCreated(Object sender, BatchCallBackArgs e);

        [OperationContract(IsOneWay = true)]
        void OnBatchUpdated(Object sender, BatchCallBackArgs e);

        [OperationContract(IsOneWay = true)]
        void OnBatchDeleted(Object sender, BatchCallBackArgs e);

        /// <summary>
        /// Rename carries both the old and the new header.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void OnBatchRenamed(Object sender, BatchRenamedCallBackArgs e);
    }
}
