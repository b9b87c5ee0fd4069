using System;
using System.IO;
using System.Threading.Tasks;

using Galtarix.VRS.UI.Common.Tools;

namespace Galtarix.Eclipse.EclipseStorage.Shared
{
    /// <summary>
    /// Deletes folders without keeping the caller waiting: the folder is first moved aside under
    /// a marked name (a rename on the same drive), then deleted in the background. A marked
    /// folder that a stopped program left behind is deleted the next time its folder is cleaned.
    /// </summary>
    internal static class TmpDataCleanup
    {
        private const string c_UnloadedPrefix = "~Unloaded.";

        /// <summary>
        /// Moves the folder into tmpFolder, so it is gone from its place when this returns, and
        /// deletes it there in the background.
        /// </summary>
        public static void UnloadFolderAndDeleteAsync(string folder, string tmpFolder)
        {
            if (!Directory.Exists(folder))
            {
                return;
            }
            Directory.CreateDirectory(tmpFolder);
            string unloadedFolder = Path.Combine(tmpFolder, c_UnloadedPrefix + Guid.NewGuid().ToString("N"));
            Directory.Move(folder, unloadedFolder);
            Task.Run(() => Delete(unloadedFolder));
        }

        /// <summary>
        /// Deletes in the background the moved-aside folders found in the folder.
        /// </summary>
        public static void DeleteUnloadedFolderAsync(string folder)
        {
            if (!Directory.Exists(folder))
            {
                return;
            }
            foreach (string unloadedFolder in Directory.GetDirectories(folder, c_UnloadedPrefix + "*"))
            {
                Task.Run(() => Delete(unloadedFolder));
            }
        }

        private static void Delete(string folder)
        {
            try
            {
                Utilities.DeleteDirectory(folder);
            }
            catch (Exception ex)
            {
                // Another cleanup may be deleting the same folder; what is left goes next time.
                LogManager.GetInstance().Log(typeof(TmpDataCleanup), ex, LogLevel2.Debug);
            }
        }
    }
}
