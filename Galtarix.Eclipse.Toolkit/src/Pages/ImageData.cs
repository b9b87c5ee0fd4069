using Galtarix.Eclipse.Toolkit.Storage;

namespace Galtarix.Eclipse.Toolkit.Pages
{
  /// <summary>
  /// An image held in memory by the image services, by its handle (HID).
  /// </summary>
  public class ImageData
  {
    private int m_HID;
    private ImageInfo m_ImageInfo;

    public ImageData(int hID)
    {
      m_HID = hID;
    }

    public int HID
    {
      get { return m_HID; }
    }

    public ImageInfo ImageInfo
    {
      get
      {
        if (m_ImageInfo == null)
        {
          m_ImageInfo = new ImageInfo(m_HID);
        }
        return m_ImageInfo;
      }
    }

    /// <summary>Frees the image in the image services.</summary>
    public void Close()
    {
      ImageStorage.CloseHid(m_HID);
    }
  }
}
