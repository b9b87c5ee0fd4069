/*
 * Static registry that builds and hands out the job, batch, image, export-connector and profile
 * stores for the whole process. Init must run before any getter: it builds a StorageInfo from the
 * app settings, creates the local stores in every mode and, in Client mode only, opens a server
 * Connection and wraps it in remote proxies. The getters take a StorageMode: Local and Remote pick
 * a store explicitly, and any other value picks the remote one in Client mode and the local one
 * otherwise. Terminate disconnects and removes the temp folder, and callback registration acts
 * only on a live Client connection.
 */
using System;

using System.IO;

using Galtarix.Eclipse.EclipseTools;
using Galtarix.Eclipse.EclipseStorage.Shared;

using EclipseLocal = Galtarix.Eclipse.EclipseStorage.Local;
using EclipseRemote = Galtarix.Eclipse.EclipseStorage.Remote;

using Galtarix.Eclipse.Toolkit.Pages;

using Galtarix.VRS.UI.Common.Tools;

namespace Galtarix.Eclipse.EclipseStorage
{
    public class Storage
    {
        /// <summary>
        /// All state is static and is replaced as a whole each time Init runs.
        /// </summary>
        static AppMode _mode;
        static StorageInfo _info;

        // Local and Remote Job Storage
        static EclipseLocal.JobStorage _LocalJobStorage;
        /// <summary>
        /// The remote proxy fields stay null unless Init ran in Client mode.
        /// </summary>
        static EclipseRemote.JobStorageProxy _RemoteJobStorage;

        // Local and Remote Batch Storage
        static EclipseLocal.BatchStorage _LocalBatchStorage;
        static EclipseRemote.BatchStorageProxy _RemoteBatchStorage;

        // Local and Remote Image Storage
        static EclipseLocal.ImageStorage _LocalImageStorage;
        static EclipseRemote.ImageStorageProxy _RemoteImageStorage;

        // Profile Storage
        static ProfileStorageFacade _profileStorageFacade;

        // Local and Remote Export Connector Storage
        static EclipseLocal.ExportConnectorStorage _LocalConnectorStorage;
        static EclipseRemote.ExportConnectorStorageProxy _RemoteConnectorStorage;

        static AppSettingsManager _appSettings;

        /// <summary>
        /// Null outside Client mode and after Terminate, which turns RegisterCallBacks and
        /// UnregisterCallBacks into no-ops.
        /// </summary>
        static EclipseRemote.Connection _conn;

        public static String UserName
        {
            get;
            private set;
        }

        public static void Init(AppMode appMode, AppSettingsManager appSettings)
        {
            // The user name defaults to the one returned by Utilities.GetFullUserName.
            Init(appMode, appSettings, Utilities.GetFullUserName());
        }

        public static void Init(AppMode appMode, AppSettingsManager appSettings, String userName)
        {
            // Sets a global flag elsewhere in the code: true only for Standalone mode.
            AdvancedReleaseSettings.IsStandAloneMode = (appMode == AppMode.Standalone);
            UserName = userName;

            _appSettings = appSettings;
            _mode = appMode;

            // The storage root is the parent of the batches folder; for example, a BatchesPath of
            // C:\Data\Batches gives a root of C:\Data.
            String root = new DirectoryInfo(_appSettings.BatchesPath).Parent.FullName;
            _info = new StorageInfo(root, _appSettings.JobsPath, _appSettings.JobTemplatesPath, _appSettings.ScanProfilesPath, _appSettings.RolesPath, _appSettings.AppProfilePath, _appSettings.AccessControlPath, _appSettings.ScriptsPath);
            // The temp folder is published to StreamExts and the batch image cache before any
            // store is created.
            StreamExts.TempFolder = _info.TempFolder;
            EclipseStorage.Remote.Cache.BatchImagesCache.Initialize(_info.TempFolder);

            _LocalBatchStorage = new EclipseLocal.BatchStorage(_info);

            // The batch store must exist first because the local job store takes it as a
            // dependency.
            _LocalJobStorage = new EclipseLocal.JobStorage(_LocalBatchStorage, _info);

            _LocalImageStorage = new EclipseLocal.ImageStorage(_info, _mode);

            _LocalConnectorStorage = new EclipseLocal.ExportConnectorStorage(_info, _mode);

            _profileStorageFacade = new ProfileStorageFacade();

            if (_mode == AppMode.Client)
            {
                _conn = new EclipseRemote.Connection(Eclipse.Toolkit.Utils.GetServerName(), 10000d);

                var client = new DataContract.Client()
                {
                    ComputerName = Utilities.GetStationID(),
                    UserName = userName,
                    Version = _appSettings.ProductVersion
                };

                // The connect call runs through ActionExecutor instead of being called directly;
                // the proxies below are built only after it returns.
                var context = new EclipseRemote.Action.ActionContext(() =>
                {
                    _conn.Connect(client);
                });

                EclipseRemote.Action.ActionExecutor.Execute(context);

                _RemoteBatchStorage = new EclipseRemote.BatchStorageProxy(_conn);

                // The remote job proxy is also handed the local job store.
                _RemoteJobStorage = new EclipseRemote.JobStorageProxy(_conn, _LocalJobStorage);

                _RemoteImageStorage = new EclipseRemote.ImageStorageProxy(_conn);

                _RemoteConnectorStorage = new EclipseRemote.ExportConnectorStorageProxy(_conn);

                // Only Client mode gives the profile facade a connection; the other branch passes
                // null.
                _profileStorageFacade.Init(appMode, _info, _conn);
            }
            else
            {
                _profileStorageFacade.Init(appMode, _info, null);
            }
        }

        public static void Terminate()
        {
            // Every exception is swallowed, including one raised when Init never ran and _info is
            // null; _conn is cleared only after Disconnect succeeds.
            try
            {
                if (_conn != null)
                {
                    _conn.Disconnect();
                    _conn = null;
                }

                Utilities.DeleteDirectory(_info.TempFolder);
            }
            catch
            {
                // Ignore
            }
        }

        /// <summary>
        /// Registers all call back functions 
        /// </summary>
        public static void RegisterCallBacks()
        {
            // Does nothing outside Client mode or when no connection exists; unlike the unregister
            // method, errors from the connection are not caught.
            if (_mode == AppMode.Client)
            {
                //register all call back functions, since all call back functions inherit from BaseCallBack
                if (_conn != null)
                {
                    _conn.RegisterCallBacks();
                }
            }
        }

        /// <summary>
        /// UnRegisters all call back functions 
        /// </summary>
        public static void UnregisterCallBacks()
        {
            if (_mode == AppMode.Client)
            {
                //unregister all call back functions, since all call back functions inherit from BaseCallBack
                if (_conn != null)
                {
                    // Errors while unregistering are swallowed.
                    try
                    {
                        _conn.UnregisterCallBacks();
                    }
                    catch { }
                }
            }
        }

        /// <summary>
        /// Application running mode.
        /// </summary>
        public static AppMode AppMode
        {
            get { return _mode; }
        }

        /// <summary>
        /// gets the connection object. 
        /// </summary>
        public static EclipseRemote.Connection Connection
        {
            get { return _conn; }
        }

        /// <summary>
        /// Returns the remote job storage if we are running a client, or the local job storage if we are running the server or 
        /// standalone.
        /// </summary>
        /// <returns></returns>
        public static IJobStorage GetJob(StorageMode storageMode)
        {
            // Asking for Remote outside Client mode returns null because that proxy is never
            // created; the same holds for the other getters below.
            switch (storageMode)
            {
                case StorageMode.Local:
                    return _LocalJobStorage;
                case StorageMode.Remote:
                    return _RemoteJobStorage;
                default:
                    return _mode == AppMode.Client ? (IJobStorage)_RemoteJobStorage : _LocalJobStorage;
            }
        }

        public static IBatchStorage GetBatch(StorageMode storageMode)
        {
            switch (storageMode)
            {
                case StorageMode.Local:
                    return _LocalBatchStorage;
                case StorageMode.Remote:
                    return _RemoteBatchStorage;
                default:
                    return _mode == AppMode.Client ? (IBatchStorage)_RemoteBatchStorage : _LocalBatchStorage;
            }
        }

        /// <summary>
        /// Returns the ImageStorage.
        /// </summary>
        public static IImageStorage GetImage(StorageMode storageMode)
        {
            switch (storageMode)
            {
                case StorageMode.Local:
                    return _LocalImageStorage;
                case StorageMode.Remote:
                    return _RemoteImageStorage;
                default:
                    return _mode == AppMode.Client ? (IImageStorage)_RemoteImageStorage : _LocalImageStorage;
            }
        }

        /// <summary>
        /// Returns the ProfileStorage. It's a facade for ProfileStorage(Client Side) and ProfileStorageProxy(Server Side)
        /// </summary>
        public static ProfileStorageFacade GetProfile()
        {
            // One facade serves every mode, and it chooses local or remote per call.
            return _profileStorageFacade;
        }

        /// <summary>
        /// Returns the ConnectorStorage.
        /// </summary>
        public static IExportConnectorStorage GetConnector(StorageMode storageMode)
        {
            switch (storageMode)
            {
                case StorageMode.Local:
                    return _LocalConnectorStorage;
                case StorageMode.Remote:
                    return _RemoteConnectorStorage;
                default:
                    return _mode == AppMode.Client ? (IExportConnectorStorage)_RemoteConnectorStorage : _LocalConnectorStorage;
            }
        }

        /// <summary>
        /// Gets the settings on storage directories.
        /// </summary>
        public static StorageInfo StorageInfo
        {
            get { return _info; }
        }

        /// <summary>
        /// Deletes side-car image files of the specified page.
        /// </summary>
        public static void DeletePageImages(Page page, String JobName, String batchPath)
        {
            // Auto mode picks the remote image store for a client and the local one otherwise.
            IImageStorage ImageStorage = GetImage(StorageMode.Auto);
            foreach (Image imageAsset in page.Images)
            {
                // Only the file name part is passed to the store, together with the job name and
                // batch path.
                String filename = Path.GetFileName(imageAsset.Filename);

                // Each image first drops its data; then the output, master and thumbnail images
                // are removed through the store with the matching kind, and any other image
                // deletes its own file.
                imageAsset.DeleteData();

                if (imageAsset == page.OutputImage)
                {
                    ImageStorage.DeletePageImage(JobName, batchPath, filename, PageMetaData.Output);
                }
                else if (imageAsset == page.MasterImage)
                {
                    ImageStorage.DeletePageImage(JobName, batchPath, filename, PageMetaData.Master);
                }
                else if (imageAsset == page.ThumbnailImage)
                {
                    ImageStorage.DeletePageImage(JobName, batchPath, filename, PageMetaData.Thumbnail);
                }
                else
                {
                    imageAsset.DeleteFile();
                }
                // The image is marked unsaved whatever branch was taken.
                imageAsset.IsSaved = false;
            }
        }
    }
}
