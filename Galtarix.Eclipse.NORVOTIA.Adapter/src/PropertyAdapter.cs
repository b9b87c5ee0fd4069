/*
 * Holds one name and value pair and persists the value as gzip-compressed UTF-8, prefixed with its
 * uncompressed length and Base64-encoded. Deserialize branches on the stored version: version 1 or
 * lower reads plain text, version 2 decrypts with AesCryptoUtils, version 3 reverses Compress, and
 * other versions give an empty value. Compress and Decompress return an empty string instead of
 * throwing.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Runtime.InteropServices;
using Galtarix.Eclipse.Toolkit;
using Galtarix.VRS.UI.Common.Tools;
using System.Text;

namespace Galtarix.Eclipse.NORVOTIA.Adapter
{
  [ClassInterface(ClassInterfaceType.None)]
  [Guid("0004000A-BEF2-11CF-9EB0-00AA0017B76B")]
  [ComVisible(true)]
  public class PropertyAdapter : IPropertyAdapter, ISerialize
  {
    public PropertyAdapter()
    { }

    public string Name
    {
      get;
      set;
    }

    public string Value
    {
      get;
      set;
    }

    #region ISerialize Members

    public int ClassVersion
    {
      // The value 3 names the compressed format that Serialize writes.
      get { return 3; }
    }

    public void Serialize(Serializer serializer)
    {
      serializer.Write("Name", Name);
      string str = string.Empty;
      // Null and empty values are both written as an empty string, so a null Value reads back as
      // empty.
      if (!string.IsNullOrEmpty(Value))
      {
        str = Compress(Value);
      }
      serializer.Write("Value", str);
    }

    public void Deserialize(Deserializer deserializer, int classVersion)
    {
      Name = deserializer.Read<string>("Name");
      // Value starts empty, so a failed decryption in version 2 or an empty stored string leaves
      // it empty.
      Value = string.Empty;
      if (classVersion <= 1)
      {
        Value = deserializer.Read<string>("Value");
      }
      else if (classVersion == 2)
      {
        string str = deserializer.Read<string>("Value");
        if (!string.IsNullOrEmpty(str))
        {
          try
          {
            Value = AesCryptoUtils.DecryptText(str);
          }
          catch (Exception)
          {
          }
        }
      }
      else if (classVersion == 3)
      {
        string str = deserializer.Read<string>("Value");
        if (!string.IsNullOrEmpty(str))
        {
          Value = Decompress(str);
        }
        else
        {
          Value = "";
        }
      }
      else
      {
        Value = "";
      }
    }

    private string Compress(string strPlainText)
    {
      try
      {
        // Compress text
        byte[] byPlainText = Encoding.UTF8.GetBytes(strPlainText);
        using (MemoryStream pmsCompressedText = new MemoryStream())
        {
          // leaveOpen is true so the memory stream stays usable after the GZipStream is disposed,
          // which writes the final compressed block.
          using (var psCompressedText = new GZipStream(pmsCompressedText, CompressionMode.Compress, true))
          {
            psCompressedText.Write(byPlainText, 0, byPlainText.Length);
          }
          pmsCompressedText.Position = 0;

          // Encode text in Base64
          byte[] byCompressedText = new byte[pmsCompressedText.Length];
          pmsCompressedText.Read(byCompressedText, 0, (int)byCompressedText.Length);
          // Engregar longitud de los datos descomprimidos al inicio de los datos
          byte[] byCompressedAndLengthText = new byte[byCompressedText.Length + 4];
          Buffer.BlockCopy(byCompressedText, 0, byCompressedAndLengthText, 4, byCompressedText.Length);
          // The first four bytes hold the UTF-8 byte count in machine byte order; for "abc" on a
          // little-endian machine they are 03 00 00 00, followed by the gzip data.
          Buffer.BlockCopy(BitConverter.GetBytes(byPlainText.Length), 0, byCompressedAndLengthText, 0, 4);

          // Convert.FromBase64String in Decompress ignores the inserted line breaks.
          string outputCompressedText = Convert.ToBase64String(byCompressedAndLengthText, Base64FormattingOptions.InsertLineBreaks);

          return outputCompressedText;
        }
      }
      catch (Exception)
      {
        return string.Empty;
      }
    }

    private string Decompress(string strCompressed)
    {
      try
      {
        // Decode Base64
        byte[] byCompressed = Convert.FromBase64String(strCompressed);

        using (MemoryStream pmsCompressedText = new MemoryStream())
        {
          // Extraer longitud de los datos descomprimidos
          int iDecompressedDataLength = BitConverter.ToInt32(byCompressed, 0);

          // Reestablecer datos comprimidos a la longitud real, sin aquellos bytes al inicio que contienen la longitud de los datos descomprimidos
          pmsCompressedText.Write(byCompressed, 4, byCompressed.Length - 4);

          // The buffer is sized from the four-byte prefix written by Compress.
          byte[] buffer = new byte[iDecompressedDataLength];
          pmsCompressedText.Position = 0;
          using (var gzip = new GZipStream(pmsCompressedText, CompressionMode.Decompress))
          {
            int iTotalRead = 0;
            int iRead;
            // GZipStream.Read can return fewer bytes than requested, so the loop runs until the
            // buffer is full or Read returns 0.
            while (iTotalRead < buffer.Length && (iRead = gzip.Read(buffer, iTotalRead, buffer.Length - iTotalRead)) > 0)
            {
              iTotalRead += iRead;
            }
          }

          return Encoding.UTF8.GetString(buffer);
        }

      }
      catch (Exception)
      {
        // Bad Base64, fewer than four bytes, a negative length or corrupt gzip data all end here
        // as an empty Value.
        return string.Empty;
      }
    }

    #endregion
  }
}
