/*
 * Fills eight image attributes (size, resolution, sample layout, data size and compression) that
 * callers can only read afterwards. The values come from a file that is opened and closed around
 * Read, from an image handle the caller keeps open, from the matching VrsResults properties, or
 * from Deserialize after the parameterless constructor. ColorMode is worked out from the sample
 * fields each time it is read, not stored.
 */
using System;
using Galtarix.Eclipse.Toolkit.Storage;

namespace Galtarix.Eclipse.Toolkit.Pages
{
  /// <summary>
  /// The size, resolution, sample layout and compression of an image, read through the image
  /// services from an image file or an open image, or taken from VRS results.
  /// </summary>
  [Serializable]
  public class ImageInfo : ISerialize
  {
    /// <summary>
    /// Only the constructors and Deserialize set these fields, because the properties have no
    /// setters, so a filled instance does not change.
    /// </summary>
    private int m_Width;
    private int m_Height;
    private int m_HorizontalDPI;
    private int m_VerticalDPI;
    private int m_BitsPerSample;
    private int m_SamplesPerPixel;
    private int m_DataSize;
    private CompressionFormat m_CompressionFormat;

    public ImageInfo()
    {
    }

    /// <summary>Reads the first page of the image file.</summary>
    public ImageInfo(string filename)
    {
      // OpenImage fills hID through the ref argument. If OpenImage throws, the try block is never
      // entered and CloseImage is not called.
      int hID = 0;
      ImageStorage.OpenImage(filename, ref hID);
      try
      {
        Read(hID);
      }
      finally
      {
        // Runs whether or not Read throws, so the handle opened above is closed before any
        // exception leaves the constructor.
        ImageStorage.CloseImage(hID);
      }
    }

    /// <summary>Reads an open image.</summary>
    public ImageInfo(int hID)
    {
      // The handle stays open; its owner must close it.
      Read(hID);
    }

    /// <summary>
    /// Copies the fields straight from the results without opening any handle; a null results
    /// throws on the first property read.
    /// </summary>
    public ImageInfo(VrsResults results)
    {
      m_Width = results.ImageWidth;
      m_Height = results.ImageHeight;
      m_HorizontalDPI = results.ImageHDPI;
      m_VerticalDPI = results.ImageVDPI;
      m_BitsPerSample = results.ImageBitsPerSample;
      m_SamplesPerPixel = results.ImageSamplesPerPixel;
      m_DataSize = results.ImageDataSize;
      m_CompressionFormat = results.ImageCompressionFormat;
    }

    /// <summary>
    /// Reads each attribute from the open handle in turn. The compression attribute arrives as an
    /// int and is cast to CompressionFormat, and a number that matches no member still casts
    /// without error.
    /// </summary>
    private void Read(int hID)
    {
      m_Width = ImageStorage.GetImageAttribute(hID, (int)ImageStorage.ImageAttributesType.KIA_wWIDTH);
      m_Height = ImageStorage.GetImageAttribute(hID, (int)ImageStorage.ImageAttributesType.KIA_wLENGTH);
      m_HorizontalDPI = ImageStorage.GetImageAttribute(hID, (int)ImageStorage.ImageAttributesType.KIA_wHDPI);
      m_VerticalDPI = ImageStorage.GetImageAttribute(hID, (int)ImageStorage.ImageAttributesType.KIA_wVDPI);
      m_BitsPerSample = ImageStorage.GetImageAttribute(hID, (int)ImageStorage.ImageAttributesType.KIA_wBITSPERSAMPLE);
      m_SamplesPerPixel = ImageStorage.GetImageAttribute(hID, (int)ImageStorage.ImageAttributesType.KIA_wSAMPLESPERPIXEL);
      m_DataSize = ImageStorage.GetImageAttribute(hID, (int)ImageStorage.ImageAttributesType.KIA_dwDATASIZE);
      m_CompressionFormat = (CompressionFormat)ImageStorage.GetImageAttribute(hID, (int)ImageStorage.ImageAttributesType.KIA_dwCMPFMT);
    }

    public int Width { get { return m_Width; } }
    public int Height { get { return m_Height; } }
    public int HorizontalDPI { get { return m_HorizontalDPI; } }
    public int VerticalDPI { get { return m_VerticalDPI; } }
    public int BitsPerSample { get { return m_BitsPerSample; } }
    public int SamplesPerPixel { get { return m_SamplesPerPixel; } }
    public int DataSize { get { return m_DataSize; } }
    public CompressionFormat CompressionFormat { get { return m_CompressionFormat; } }

    /// <summary>One bit per sample is black and white, three or more samples colour, else grayscale.</summary>
    public ColorMode ColorMode
    {
      get
      {
        // One bit per sample decides first, so 1 bit with 3 samples gives BW. Otherwise 8 bits
        // with 3 samples gives Color, and 8 bits with 1 sample gives Grayscale.
        if (m_BitsPerSample == 1)
          return ColorMode.BW;
        return m_SamplesPerPixel >= 3 ? ColorMode.Color : ColorMode.Grayscale;
      }
    }

    #region ISerialize

    public int ClassVersion
    {
      get { return 1; }
    }

    public void Serialize(Serializer serializer)
    {
      serializer.Write("Width", m_Width);
      serializer.Write("Height", m_Height);
      serializer.Write("HorizontalDPI", m_HorizontalDPI);
      serializer.Write("VerticalDPI", m_VerticalDPI);
      serializer.Write("BitsPerSample", m_BitsPerSample);
      serializer.Write("SamplesPerPixel", m_SamplesPerPixel);
      serializer.Write("DataSize", m_DataSize);
      serializer.Write("CompressionFormat", m_CompressionFormat);
    }

    public void Deserialize(Deserializer deserializer, int classVersion)
    {
      // Reads the keys Serialize writes, in the same order; classVersion is not consulted, so a
      // key renamed on one side must be renamed on the other.
      m_Width = deserializer.Read<int>("Width");
      m_Height = deserializer.Read<int>("Height");
      m_HorizontalDPI = deserializer.Read<int>("HorizontalDPI");
      m_VerticalDPI = deserializer.Read<int>("VerticalDPI");
      m_BitsPerSample = deserializer.Read<int>("BitsPerSample");
      m_SamplesPerPixel = deserializer.Read<int>("SamplesPerPixel");
      m_DataSize = deserializer.Read<int>("DataSize");
      m_CompressionFormat = deserializer.Read<CompressionFormat>("CompressionFormat");
    }

    #endregion ISerialize
  }
}
