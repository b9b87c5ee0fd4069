using System;
using System.Drawing;
using System.IO;
using Galtarix.Eclipse.Toolkit.Storage;

namespace Galtarix.Eclipse.Toolkit.Pages
{
  /// <summary>
  /// An image of a page: a file (Filename; IsSaved once the file holds the image), the image in
  /// memory (Data, when loaded), its ImageInfo and the licence validator it carries.
  /// </summary>
  public class Image : ISerialize
  {
    private string m_Filename;
    private bool m_IsSaved;
    private ImageData m_Data;
    private ImageInfo m_ImageInfo;
    private string m_LicenseValidator;
    private Size m_SizeInPixels;

    public Image()
    {
    }

    /// <summary>An image in memory, not yet saved.</summary>
    public Image(ImageData data)
    {
      m_Data = data;
    }

    /// <summary>An image saved in a file.</summary>
    public Image(string filename)
    {
      m_Filename = filename;
      m_IsSaved = true;
    }

    /// <summary>An image saved in a file, with its info already known.</summary>
    public Image(string filename, ImageInfo imageInfo)
      : this(filename)
    {
      m_ImageInfo = imageInfo;
    }

    public string Filename
    {
      get { return m_Filename; }
      set { m_Filename = value; }
    }

    public string Pathname
    {
      get { return m_Filename; }
    }

    public bool IsSaved
    {
      get { return m_IsSaved; }
      set { m_IsSaved = value; }
    }

    public bool IsLoaded
    {
      get { return m_Data != null; }
    }

    public ImageData Data
    {
      get { return m_Data; }
    }

    /// <summary>Read from the image in memory, else from the file, the first time it is asked for.</summary>
    public ImageInfo ImageInfo
    {
      get
      {
        if (m_ImageInfo == null)
        {
          m_ImageInfo = m_Data != null ? m_Data.ImageInfo : new ImageInfo(m_Filename);
        }
        return m_ImageInfo;
      }
      set { m_ImageInfo = value; }
    }

    public ColorMode ColorMode
    {
      get { return ImageInfo.ColorMode; }
    }

    public int DPI
    {
      get { return ImageInfo.HorizontalDPI; }
    }

    public Size SizeInPixels
    {
      get { return m_SizeInPixels.IsEmpty ? new Size(ImageInfo.Width, ImageInfo.Height) : m_SizeInPixels; }
      set { m_SizeInPixels = value; }
    }

    /// <summary>The image file as a bitmap (used for thumbnails).</summary>
    public Bitmap Bitmap
    {
      get
      {
        using (FileStream stream = File.OpenRead(m_Filename))
        using (System.Drawing.Image image = System.Drawing.Image.FromStream(stream))
        {
          return new Bitmap(image);
        }
      }
    }

    public string LicenseValidator
    {
      get { return m_LicenseValidator; }
      set { m_LicenseValidator = value; }
    }

    /// <summary>Gives the image the validator of its info at the licence level.</summary>
    public void SetLicenseValidator(EclipseLicenseLevel eclipseLicenseLevel)
    {
      m_LicenseValidator = LicenseValidation.GetImageValidator(ImageInfo, eclipseLicenseLevel);
    }

    /// <summary>Reads the file into memory.</summary>
    public void Load()
    {
      m_Data = new ImageData(ImageStorage.OpenHid(m_Filename));
    }

    /// <summary>Writes the image in memory to Filename, replacing the file, unless it already holds it.</summary>
    public void Save()
    {
      if (!m_IsSaved && m_Data != null)
      {
        File.Delete(m_Filename);
        ImageStorage.WriteImage(m_Filename, m_Data.HID);
        m_IsSaved = true;
      }
    }

    public void SaveAs(string filename)
    {
      m_Filename = filename;
      m_IsSaved = false;
      Save();
    }

    /// <summary>Moves the file to the new name, replacing any file there.</summary>
    public void Rename(string filename)
    {
      if (m_IsSaved && File.Exists(m_Filename) && m_Filename != filename)
      {
        File.Delete(filename);
        File.Move(m_Filename, filename);
      }
      m_Filename = filename;
    }

    /// <summary>Copies the file to the new name; the image is then the copy.</summary>
    public void Copy(string filename)
    {
      if (m_IsSaved)
      {
        File.Copy(m_Filename, filename, true);
      }
      m_Filename = filename;
    }

    public void DeleteFile()
    {
      if (m_Filename != null && File.Exists(m_Filename))
      {
        File.Delete(m_Filename);
      }
      m_IsSaved = false;
    }

    /// <summary>Frees the image in memory.</summary>
    public void DeleteData()
    {
      if (m_Data != null)
      {
        m_Data.Close();
        m_Data = null;
      }
    }

    /// <summary>Lets go of the image in memory without freeing it, once its handle is handed on.</summary>
    public void ReleaseData()
    {
      m_Data = null;
    }

    /// <summary>A copy naming the same file, without the image in memory.</summary>
    public Image Clone()
    {
      Image image = (Image)MemberwiseClone();
      image.m_Data = null;
      return image;
    }

    #region ISerialize

    public int ClassVersion
    {
      get { return 1; }
    }

    public void Serialize(Serializer serializer)
    {
      serializer.Write("Filename", m_Filename);
      serializer.Write("IsSaved", m_IsSaved);
      serializer.Write("LicenseValidator", m_LicenseValidator);
      serializer.Write("ImageInfo", m_ImageInfo);
      serializer.Write("SizeInPixels", m_SizeInPixels);
    }

    public void Deserialize(Deserializer deserializer, int classVersion)
    {
      m_Filename = deserializer.Read<string>("Filename");
      m_IsSaved = deserializer.Read<bool>("IsSaved");
      m_LicenseValidator = deserializer.Read<string>("LicenseValidator");
      m_ImageInfo = deserializer.Read<ImageInfo>("ImageInfo");
      m_SizeInPixels = deserializer.Read<Size>("SizeInPixels");
    }

    #endregion ISerialize
  }
}
