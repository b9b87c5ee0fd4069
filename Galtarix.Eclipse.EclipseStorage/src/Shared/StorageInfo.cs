using System;
using System.IO;

namespace Galtarix.Eclipse.EclipseStorage.Shared
{
    /// <summary>
    /// The folders of one storage, as Storage.Init took them from the application settings.
    /// </summary>
    public class StorageInfo
    {
        private const string c_TempFolder = "Temp";

        public StorageInfo(string jobsBatchesRootPath, string jobsPath, string jobTemplatesPath, string profilesPath, string rolesPath, string appProfilePath, string accessControlPath, string scriptsPath)
        {
            JobsBatchesRootPath = jobsBatchesRootPath;
            JobsPath = jobsPath;
            JobTemplatesPath = jobTemplatesPath;
            ProfilesPath = profilesPath;
            RolesPath = rolesPath;
            AppProfilePath = appProfilePath;
            AccessControlPath = accessControlPath;
            ScriptsPath = scriptsPath;
            // Each program (application, export service, background export) empties its temp
            // folder on start and deletes it on exit, so each has its own.
            TempFolder = Path.Combine(jobsBatchesRootPath, c_TempFolder, AppDomain.CurrentDomain.FriendlyName);
        }

        /// <summary>
        /// The storage root: the parent of the batches folder.
        /// </summary>
        public string JobsBatchesRootPath { get; private set; }

        public string JobsPath { get; private set; }

        public string JobTemplatesPath { get; private set; }

        public string ProfilesPath { get; private set; }

        public string RolesPath { get; private set; }

        public string AppProfilePath { get; private set; }

        public string AccessControlPath { get; private set; }

        public string ScriptsPath { get; private set; }

        /// <summary>
        /// Image cache and folders waiting for deletion; emptied by Storage.Init, deleted by
        /// Storage.Terminate.
        /// </summary>
        public string TempFolder { get; private set; }
    }
}
