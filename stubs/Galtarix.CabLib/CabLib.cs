// Stand-in for the Galtarix.CabLib cabinet library: the archive is a zip file written and read by System.IO.Compression.
using System.IO;
using System.IO.Compression;

namespace Galtarix.CabLib
{
    public class Compress
    {
        /// <summary>
        /// Packs the files of the folder that match the filter, subfolders included, into a new archive.
        /// The last two arguments (split size, compression setting) are not used by the zip format here.
        /// </summary>
        public void CompressFolder(string folder, string archive, string filter, int splitSize, int compression)
        {
            if (File.Exists(archive))
            {
                File.Delete(archive);
            }
            using (ZipArchive zip = ZipFile.Open(archive, ZipArchiveMode.Create))
            {
                AddFolder(zip, folder, "", filter);
            }
        }

        private static void AddFolder(ZipArchive zip, string folder, string prefix, string filter)
        {
            foreach (string file in Directory.GetFiles(folder, filter))
            {
                zip.CreateEntryFromFile(file, prefix + Path.GetFileName(file));
            }
            foreach (string sub in Directory.GetDirectories(folder))
            {
                AddFolder(zip, sub, prefix + Path.GetFileName(sub) + "/", filter);
            }
        }
    }

    public class Extract
    {
        /// <summary>
        /// Unpacks every file of the archive under the destination folder, replacing files of the same name.
        /// </summary>
        public void ExtractFile(string archive, string destination)
        {
            using (ZipArchive zip = ZipFile.OpenRead(archive))
            {
                foreach (ZipArchiveEntry entry in zip.Entries)
                {
                    if (entry.FullName.EndsWith("/"))
                    {
                        continue;
                    }
                    string path = Path.Combine(destination, entry.FullName.Replace('/', Path.DirectorySeparatorChar));
                    Directory.CreateDirectory(Path.GetDirectoryName(path));
                    entry.ExtractToFile(path, true);
                }
            }
        }
    }
}
