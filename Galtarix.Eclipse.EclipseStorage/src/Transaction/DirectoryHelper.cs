/*
 * Moves a directory: when the source and destination share a root it calls Directory.Move
 * directly, and otherwise it copies the tree recursively and then deletes the source, because
 * Directory.Move cannot cross volumes.
 */
using System.IO;

using Galtarix.VRS.UI.Common.Tools;

namespace Galtarix.Eclipse.EclipseStorage.Transaction
{
    public class DirectoryHelper
    {
        public static void Move(string sourceFolder,  string destFolder, bool overwrite)
        {
            DirectoryInfo sourceInfo = new DirectoryInfo(sourceFolder);
            DirectoryInfo destInfo = new DirectoryInfo(destFolder);
            // Roots are compared without regard to case, so c:\ and C:\ count as the same; in that
            // case the overwrite flag plays no part.
            if(sourceInfo.Root.ToString().ToUpper() == destInfo.Root.ToString().ToUpper()) //same root, like G:\
            {
                Directory.Move(sourceFolder, destFolder);
                return;
            }

            CopyFolderThenDelete(sourceFolder, destFolder, overwrite);
            return;
        }

        private static void CopyFolder(string sourceFolder, string destFolder, bool overwrite)
        {
            // Each level creates its destination folder before copying into it.
            if (!Directory.Exists(destFolder))
            {
                Directory.CreateDirectory(destFolder);
            }

            // Copy all files in the folder
            string[] files = Directory.GetFiles(sourceFolder);
            foreach (string file in files)
            {
                string name = Path.GetFileName(file);
                string destFile = Path.Combine(destFolder, name);
                // With overwrite false, an existing destination file makes File.Copy throw, which
                // stops the copy partway.
                File.Copy(file, destFile, overwrite);
            }

            // loop all sub folder
            string[] folders = Directory.GetDirectories(sourceFolder);
            foreach (string folder in folders)
            {
                string name = Path.GetFileName(folder);
                string destSubFolder = Path.Combine(destFolder, name);
                // Subfolders are copied by recursion, so the whole tree is copied.
                CopyFolder(folder, destSubFolder, overwrite);
            }
        }

        /// <summary>
        /// The source is deleted only after the copy has finished, so a copy that throws leaves the
        /// source in place.
        /// </summary>
        private static void CopyFolderThenDelete(string sourceFolder, string destFolder, bool overwrite)
        {
            //if overwrite is false and a file already exists, exception will happen
            CopyFolder(sourceFolder, destFolder, overwrite);

            // Delete the source folder
            Utilities.DeleteDirectory(sourceFolder);
        }
    }
}
