/*
 * Saves a stream to a file with retries and a backup, and packs several typed streams into one
 * stream and back. SaveStreamToFile holds one static lock for the whole save. It copies any
 * existing file to a .bak once, writes either directly or through a random temp file, and copies
 * the backup back after a failed write. CombineToStream writes a count, then a type, tag, length
 * and bytes for each item, and SplitStreams reads the same fields in the same order.
 */
using Galtarix.Eclipse.EclipseTools;
using Galtarix.VRS.UI.Common.Tools;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

namespace Galtarix.Eclipse.EclipseStorage.Shared
{
    public static class StreamExts
    {
        /// <summary>
        /// Shared by every SaveStreamToFile call, so saves to different files also run one at a
        /// time.
        /// </summary>
        private static object sm_oWriteLock = new Object();

        /// <summary>
        /// Copies from the current position of input in 2048-byte chunks until Read returns 0. The
        /// output is neither flushed nor rewound.
        /// </summary>
        public static void CopyTo(Stream input, Stream output)
        {
            byte[] buffer = new byte[2048];
            int read;

            while ((read = input.Read(buffer, 0, 2048)) > 0)
            {
                output.Write(buffer, 0, read);
            }
        }

        /// <summary>
        /// Tries up to 10 times, 50 ms apart, and throws IOException if no attempt succeeds.
        /// Example: a seekable input whose first two writes fail is rewound each time, with the
        /// .bak copied back after each failure. The third attempt succeeds, the .bak is deleted and
        /// the loop ends.
        /// </summary>
        public static void SaveStreamToFile(this Stream input, string file, bool useTempFile)
        {
            var isBackupCreated = false;
            var isSuccessful = false;
            var isInputRead = false;
            var _file = file;
            var bakFile = string.Empty;
            var folder = string.Empty;
            const int retryNumber = 10;

            lock (sm_oWriteLock)
            {
                for (int i = 0; i < retryNumber; i++)
                {
                    var isLastAttempt = false;
                    try
                    {
                        isSuccessful = false;
                        folder = Path.GetDirectoryName(_file);
                        if (!string.IsNullOrEmpty(folder) && !Directory.Exists(folder))
                        {
                            Directory.CreateDirectory(folder);
                        }

                        // The backup is taken only on the first attempt that finds the file, so a
                        // retry never backs up a partly written file over the original.
                        if (File.Exists(_file) && !isBackupCreated)
                        {
                            bakFile = _file + ".bak";
                            File.Copy(_file, bakFile, true);
                            isBackupCreated = true;
                        }

                        var tmpFileName = _file;
                        if (useTempFile)
                        {
                            // The temp file sits in the target folder and is copied over the
                            // target only after the whole input has been written to it.
                            tmpFileName = Path.Combine(folder, Path.GetRandomFileName());
                        }

                        try
                        {
                            using (var output = new FileStream(tmpFileName, FileMode.Create, FileAccess.Write))
                            {
                                // A seekable input is rewound so each retry writes the whole
                                // content. A forward-only stream that failed part-way is not
                                // retried.
                                if (input.CanSeek)
                                {
                                    input.Seek(0, SeekOrigin.Begin);
                                }

                                // Set before copying, so a failure inside the copy marks a
                                // forward-only input as consumed and stops further attempts.
                                isInputRead = true;
                                input.CopyTo(output);
                                output.Flush();
                            }

                            if (useTempFile)
                            {
                                File.Copy(tmpFileName, _file, true);
                                isSuccessful = true;
                                try
                                {
                                    File.Delete(tmpFileName);
                                }
                                catch (Exception)
                                {
                                }
                            }
                            else
                            {
                                isSuccessful = true;
                            }
                        }
                        catch (Exception)
                        {
                            //retore the file to original value
                            if (isBackupCreated && !string.IsNullOrEmpty(bakFile) && File.Exists(bakFile))
                            {
                                try
                                {
                                    File.Copy(bakFile, _file, true);
                                }
                                catch (Exception)
                                {
                                }
                            }

                            Thread.Sleep(50);
                        }
                    }
                    catch (Exception)
                    {
                        // Failures before the write starts, such as creating the folder or taking
                        // the backup, only wait and retry.
                        Thread.Sleep(50);
                    }
                    finally
                    {
                        // The backup is removed only after the last attempt, so every retry can
                        // restore from it. A forward-only input that was partly read cannot be
                        // retried.
                        isLastAttempt = isSuccessful || i == retryNumber - 1 || (isInputRead && !input.CanSeek);
                        if (isLastAttempt && !string.IsNullOrEmpty(bakFile) && File.Exists(bakFile))
                        {
                            try
                            {
                                File.Delete(bakFile);
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }

                    if (isLastAttempt)
                    {
                        break;
                    }
                }

                // isSuccessful is still false after 10 failed attempts, or once a forward-only
                // input has been partly read.
                if (!isSuccessful)
                {
                    throw new IOException("Failed to save stream to file: " + file);
                }
            }
        }

        private static string _tempFolder;

        /// <summary>
        /// The temporary folder path that is used to store data.
        /// </summary>
        public static string TempFolder
        {
            get { return _tempFolder; }
            // Assigning a path passes it to Utilities.DeleteDirectory and then creates it again,
            // so the folder exists once the set returns.
            set
            {
                _tempFolder = value;
                Utilities.DeleteDirectory(_tempFolder);
                Directory.CreateDirectory(_tempFolder);
            }
        }

        /// <summary>
        /// Layout: an Int32 count, then for each item an Int32 Type, the Tag string, the Int64
        /// length of StreamData and its bytes. Each StreamData must support Length and Seek. It is
        /// rewound after it is written so the item can be read again, and the result is rewound so
        /// reading starts at the count.
        /// </summary>
        public static Stream CombineToStream(this Dictionary<int, StreamItem> streams)
        {
            Stream oCombinedStream = new MemoryStream();
            oCombinedStream.WriteInt32(streams.Count);
            foreach (StreamItem stream in streams.Values)
            {
                oCombinedStream.WriteInt32(stream.Type);
                oCombinedStream.WriteString(stream.Tag);
                oCombinedStream.WriteInt64(stream.StreamData.Length);
                oCombinedStream.WriteStream(stream.StreamData);
                stream.StreamData.Seek(0, SeekOrigin.Begin);
            }

            oCombinedStream.Seek(0, SeekOrigin.Begin);

            return oCombinedStream;
        }

        /// <summary>
        /// Copies the whole input into a MemoryStream first, then reads the fields in the order
        /// CombineToStream writes them. The result is keyed by Type, so two items with the same
        /// Type make Dictionary.Add throw.
        /// </summary>
        public static Dictionary<int, StreamItem> SplitStreams(this Stream combinedStream)
        {
            using (Stream inputStream = new MemoryStream())
            {
                combinedStream.CopyTo(inputStream);
                inputStream.Seek(0, SeekOrigin.Begin);

                int iTotalCount = inputStream.ReadInt32();
                Dictionary<int, StreamItem> htStreams = new Dictionary<int, StreamItem>();
                for (int i = 0; i < iTotalCount; i++)
                {
                    var streamItem = new StreamItem();
                    streamItem.Type = inputStream.ReadInt32();
                    streamItem.Tag = inputStream.ReadString();
                    var iLength = inputStream.ReadInt64();
                    streamItem.StreamData = inputStream.ReadStream(iLength);

                    htStreams.Add(streamItem.Type, streamItem);
                }

                return htStreams;
            }
        }
    }
}
