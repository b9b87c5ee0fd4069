using System;
using System.IO;
using System.Text;

namespace Galtarix.Eclipse.EclipseTools
{
    public static class StreamExtension
    {
        /// <summary>
        /// BitConverter uses the machine's byte order, so ReadInt32 and ReadInt64 must run on the
        /// same byte order.
        /// </summary>
        public static void WriteInt32(this Stream stream, int value)
        {
            byte[] data = BitConverter.GetBytes(value);
            stream.Write(data, 0, data.Length);
        }
        public static void WriteInt64(this Stream stream, long value)
        {
            byte[] data = BitConverter.GetBytes(value);
            stream.Write(data, 0, data.Length);
        }
        /// <summary>
        /// Writes a 4-byte length holding the number of UTF-16 bytes, not characters, then the
        /// bytes. For example, "ab" is written as 4 followed by 4 bytes. A null string is not
        /// accepted by GetBytes.
        /// </summary>
        public static void WriteString(this Stream stream, string value)
        {
            byte[] data = Encoding.Unicode.GetBytes(value);
            int count = Encoding.Unicode.GetByteCount(value);
            WriteInt32(stream, count);
            stream.Write(data, 0, count);
        }

        public static void WriteStream(this Stream stream, Stream dataStream)
        {
            byte[] data = new byte[2048];
            int count;
            // Copies from the current position of dataStream up to its end. Neither stream is
            // rewound.
            while ((count = dataStream.Read(data, 0, 2048)) > 0)
            {
                stream.Write(data, 0, count);
            }
        }

        public static int ReadInt32(this Stream stream)
        {
            byte[] data = new byte[4];
            // Read may return fewer bytes than asked for. The rest of the buffer stays zero.
            stream.Read(data, 0, 4);
            return BitConverter.ToInt32(data, 0);
        }

        public static long ReadInt64(this Stream stream)
        {
            byte[] data = new byte[8];
            stream.Read(data, 0, 8);
            return BitConverter.ToInt64(data, 0);
        }

        public static string ReadString(this Stream stream)
        {
            int length = ReadInt32(stream);
            byte[] data = new byte[length];
            stream.Read(data, 0, length);
            return Encoding.Unicode.GetString(data);
        }

        public static Stream ReadStream(this Stream stream, long length)
        {
            Stream memoryStreamm = new MemoryStream();
            byte[] data = new byte[2048];
            long remainLength = length;

            // Loops because a single Read may return only part of the request. If the source ends
            // early, Read returns 0 and the loop does not end.
            while (remainLength > 0)
            {
                int count = stream.Read(data, 0, remainLength > 2048 ? 2048 : (int)remainLength);
                memoryStreamm.Write(data, 0, count);
                remainLength -= count;
            }

            // Rewinds so the caller reads from the start. The caller owns the returned stream.
            memoryStreamm.Seek(0, SeekOrigin.Begin);
            return memoryStreamm;
        }
    }
}
