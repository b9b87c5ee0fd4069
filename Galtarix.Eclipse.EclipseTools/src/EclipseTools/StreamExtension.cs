/*
 * Reads and writes values on a stream in a simple binary layout. Integers are BitConverter bytes
 * in the machine's byte order, strings are a 4-byte byte count followed by UTF-16LE bytes, and
 * streams are raw bytes. Each Read method mirrors its Write counterpart, so values must be read
 * back in the order they were written. WriteStream writes no length, so the reader must get the
 * length some other way before calling ReadStream.
 */
using System;
using System.IO;
using System.Text;

namespace Galtarix.Eclipse.EclipseTools
{
    public static class StreamExtension
    {
        public static void WriteInt32(this Stream stream, int value)
        {
            // Four bytes; on a little-endian machine 1 is written as 01 00 00 00.
            byte[] data = BitConverter.GetBytes(value);
            stream.Write(data, 0, data.Length);
        }
        public static void WriteInt64(this Stream stream, long value)
        {
            byte[] data = BitConverter.GetBytes(value);
            stream.Write(data, 0, data.Length);
        }
        public static void WriteString(this Stream stream, string value)
        {
            byte[] data = Encoding.Unicode.GetBytes(value);
            // Equals data.Length. For "ab" the count is 4, so the output is 04 00 00 00 then 61 00
            // 62 00; an empty string writes only the zero count.
            int count = Encoding.Unicode.GetByteCount(value);
            WriteInt32(stream, count);
            stream.Write(data, 0, count);
        }

        public static void WriteStream(this Stream stream, Stream dataStream)
        {
            byte[] data = new byte[2048];
            int count;
            // Copies from dataStream's current position to its end in 2048-byte chunks, without
            // rewinding either stream.
            while ((count = dataStream.Read(data, 0, 2048)) > 0)
            {
                stream.Write(data, 0, count);
            }
        }

        public static int ReadInt32(this Stream stream)
        {
            byte[] data = new byte[4];
            // Read may return fewer bytes than asked for, so read until the buffer is full.
            ReadFully(stream, data, 4);
            return BitConverter.ToInt32(data, 0);
        }

        /// <summary>
        /// Unlike ReadStream, this throws EndOfStreamException when the stream ends before count
        /// bytes arrive.
        /// </summary>
        private static void ReadFully(Stream stream, byte[] data, int count)
        {
            int offset = 0;
            while (offset < count)
            {
                int read = stream.Read(data, offset, count - offset);
                if (read == 0)
                    throw new EndOfStreamException();
                offset += read;
            }
        }

        public static long ReadInt64(this Stream stream)
        {
            byte[] data = new byte[8];
            ReadFully(stream, data, 8);
            return BitConverter.ToInt64(data, 0);
        }

        public static string ReadString(this Stream stream)
        {
            int length = ReadInt32(stream);
            // A zero length gives an empty string; a negative length makes the array allocation
            // throw.
            byte[] data = new byte[length];
            ReadFully(stream, data, length);
            return Encoding.Unicode.GetString(data);
        }

        /// <summary>
        /// Returns a new MemoryStream rewound to the start, which may hold fewer than length bytes
        /// if the source runs out.
        /// </summary>
        public static Stream ReadStream(this Stream stream, long length)
        {
            Stream memoryStreamm = new MemoryStream();
            byte[] data = new byte[2048];
            long remainLength = length;

            // Loops because a single Read may return only part of the request. If the source ends
            // early, Read returns 0 and the loop stops.
            while (remainLength > 0)
            {
                // The cast to int happens only when the remaining length is at most 2048, so large
                // lengths cannot overflow it.
                int count = stream.Read(data, 0, remainLength > 2048 ? 2048 : (int)remainLength);
                if (count == 0)
                    break;
                memoryStreamm.Write(data, 0, count);
                remainLength -= count;
            }

            memoryStreamm.Seek(0, SeekOrigin.Begin);
            return memoryStreamm;
        }
    }
}
