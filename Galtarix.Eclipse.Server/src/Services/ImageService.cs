using System;
using System.IO;
using System.ServiceModel;
using System.Collections.Generic;
using Galtarix.Eclipse.CommonException;
using Galtarix.Eclipse.EclipseStorage;
using Galtarix.Eclipse.Server.Instance;
using Galtarix.Eclipse.Server.Services.Message;
using RemoteStream = Galtarix.Eclipse.Server.Services.Message.RemoteStream;
using Galtarix.Eclipse.Toolkit;
using Galtarix.Eclipse.Server.Utilities;
using Galtarix.VRS.UI.Common.Tools;

namespace Galtarix.Eclipse.Server.Services
{
    [ServiceBehavior(
        InstanceContextMode = InstanceContextMode.PerSession,
        IncludeExceptionDetailInFaults = true,
        ConcurrencyMode = ConcurrencyMode.Multiple,
        UseSynchronizationContext=false 
    )]
    [ErrorHandlingBehavior()]
    public class ImageService : IImageService
    {
        #region Image Management
        private ConnectionManager m_oConnMan = Server.Instance.ConnectionManager;
        private DataManager m_oDataMan = Server.Instance.DataManager;
        private IImageStorage m_oStorage = Storage.GetImage(StorageMode.FileSystem);
        /// <summary>
        /// The free-space check always uses the volume that holds the database path, not the volume
        /// in the request's batch path.
        /// </summary>
        private string m_strServerRootPath = Path.GetPathRoot(Utils.GetDatabasePath());

        /// <summary>
        /// Saves an image to the server.
        /// </summary>
        /// <param name="request">Encapsulation of the image upload request.</param>
        public void SavePageImage(ImageUploadRequest request)
        {
            // The checks run in this order: connection, batch access, image path, then disk space.
            // No bytes are written until all of them pass.
            try
            {
                //Validate the connection
                m_oConnMan.ValidateConnection(request.ConnectionID);

                //Check batch access
                CheckBatchAccess(request.ConnectionID, request.JobName, request.BatchPath);

                //Check that the image stays within the batch directory
                CheckImageName(request.BatchPath, request.ImageName);

                //Check that sufficient disk space is available on the server
                CheckServerDiskSpace();

                //Write the stream to a file
                m_oStorage.SavePageImage(
                    request.DataStream, 
                    request.JobName,
                    request.BatchPath,
                    request.ImageName,
                    request.OverWrite,
                    (PageMetaData) request.MetaDataType);
            }
            catch (Exception e)
            {
                LogHelper.Logger.Log(this, e, LogLevel2.MinorError);
                // throw e resets the stack trace; GetPageImage uses throw and keeps it.
                throw e;
            }
        }
        /// <summary>
        /// Gets a remote stream for an image on the server.
        /// </summary>
        /// <param name="request">Encapsulates the image download request.</param>
        /// <returns>The reference to the remote stream.</returns>
        public RemoteStream GetPageImage(ImageDownloadRequest request)
        {
            try
            {
                //Validate the connection
                m_oConnMan.ValidateConnection(request.ConnectionID);

                //Check batch access
                CheckBatchAccess(request.ConnectionID, request.JobName, request.BatchPath);

                //Check that the image stays within the batch directory
                CheckImageName(request.BatchPath, request.ImageName);

                //Grab the stream    
                RemoteStream result = new RemoteStream();
                result.DataStream = m_oStorage.GetPageImageStream(
                    request.JobName,
                    request.BatchPath,
                    request.ImageName,
                    (PageMetaData)request.MetaDataType);
                // The length is read from the stream returned by storage, so that stream must
                // support Length.
                result.Length = result.DataStream.Length;

                return result;
            }
            catch (Exception e)
            {
                LogHelper.Logger.Log(this, e, LogLevel2.MinorError);
                throw;
            }
        }

        /// <summary>
        /// Deletes a page image from the server
        /// </summary>
        /// <param name="connectionID"></param>
        /// <param name="JobName"></param>
        /// <param name="batchPath"></param>
        /// <param name="ImgName"></param>
        /// <param name="type"></param>
        public void DeletePageImage(string connectionID, string JobName, string batchPath, string ImgName, int type)
        {
            try
            {
                //Validate the connection
                m_oConnMan.ValidateConnection(connectionID);

                //Check batch access
                CheckBatchAccess(connectionID, JobName, batchPath);

                //Check that the image stays within the batch directory
                CheckImageName(batchPath, ImgName);

                //Delete the page image
                m_oStorage.DeletePageImage(JobName, batchPath, ImgName, (PageMetaData)type);
            }
            catch (Exception e)
            {
                LogHelper.Logger.Log(this, e, LogLevel2.MinorError);
                throw e;
            }
        }

        /// <summary>
        /// Creates an output image for the page based on the state of the master and mask, if they exist.
        /// </summary>
        /// <param name="connectionID">Id of the connection in force.</param>
        /// <param name="JobName">Name of the job.</param>
        /// <param name="batchPath">name of the batch directory.</param>
        /// <param name="ImgName">Name of the image file within the batch directory.</param>
        public void CreateOutputFromMaster(string connectionID, string JobName, string batchPath, string ImgName)
        {
            try
            {
                //Validate the connection
                m_oConnMan.ValidateConnection(connectionID);

                //Check batch access
                CheckBatchAccess(connectionID, JobName, batchPath);

                //Check that the image stays within the batch directory
                CheckImageName(batchPath, ImgName);

                //Check that sufficient disk space is available on the server
                CheckServerDiskSpace();

                //Create the output image
                m_oStorage.CreateOutputFromMaster(JobName, batchPath, ImgName);
            }
            catch (Exception e)
            {
                LogHelper.Logger.Log(this, e, LogLevel2.MinorError);
                throw e;
            }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Validates that the batch is accessible in a batch-related request.
        /// </summary>
        /// <param name="connectionID">Identifies the connection.</param>
        /// <param name="JobName">Identifies the job.</param>
        /// <param name="batchPath">The path to the batch.</param>
        private void CheckBatchAccess(string connectionID, string JobName, string batchPath)
        {
            //Validate the job and batch
            var conn = m_oConnMan.GetConnection(connectionID);
            // Only a null job is treated as deleted; a missing batch is reported separately below
            // as DoesNotExist.
            var job = m_oDataMan.GetJobData(JobName, false);
            if (job == null)
            {
                // The job doesn't exist anymore so access is no longer possible.
                throw ExceptionFactory.CreateException(
                    JobExceptionEnum.DoesNotExist, 
                    new Dictionary<JobExceptionParamEnum, object>() {{JobExceptionParamEnum.Name, JobName}});
            }
            if (!job.BatchExists(batchPath))
            {
                // The job exists but the batch no longer exists, deleted by someone else.
                string batchName = Path.GetFileName(batchPath);
                var param = new Dictionary<BatchExceptionParamEnum, object>();
                param.Add(BatchExceptionParamEnum.Name, batchName);
                param.Add(BatchExceptionParamEnum.JobName, JobName);
                throw ExceptionFactory.CreateException(BatchExceptionEnum.DoesNotExist, param);
            }
            //Check access to the batch.  This will throw an exception in case of error.
            job.GetBatch(batchPath).CheckBatchAccess(conn.Client, true);
        }

        /// <summary>
        /// Checks that the image name resolves to a location inside the batch directory.
        /// </summary>
        /// <param name="batchPath">The path to the batch.</param>
        /// <param name="imageName">Name of the image within the batch directory.</param>
        private static void CheckImageName(string batchPath, string imageName)
        {
            if (string.IsNullOrEmpty(imageName) || string.IsNullOrEmpty(batchPath))
            {
                return;
            }
            // The trailing separator is trimmed and then appended once, so the prefix ends in
            // exactly one separator whether or not batchPath already had one.
            string basePath = Path.GetFullPath(batchPath).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar)
                + Path.DirectorySeparatorChar;
            string fullPath = Path.GetFullPath(Path.Combine(batchPath, imageName));
            if (!fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase))
            {
                throw new ArgumentException("The image name must refer to a file within the batch directory.", "imageName");
            }
        }

        /// <summary>
        /// Checks that there is sufficient usable disk space on the server.
        /// </summary>
        private void CheckServerDiskSpace()
        {
            if (!Galtarix.VRS.UI.Common.Tools.Utilities.IsSufficientDiskSpace(m_strServerRootPath))
            {
                throw ExceptionFactory.CreateException(
                    GeneralExceptionEnum.NotEnoughSpaceToPerform,
                    new Dictionary<GeneralExceptionParamEnum, object>()
                    {
                        {GeneralExceptionParamEnum.Drive, m_strServerRootPath.Substring(0, 1)}, 
                        {GeneralExceptionParamEnum.DriveName, m_strServerRootPath.Substring(0, 1)}, 
                    });
            }
        }
        #endregion
    }
}
