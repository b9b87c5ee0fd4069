namespace Galtarix.Eclipse.Toolkit.Storage
{
  using Galtarix.Eclipse.Toolkit.Pages;
  using System;
  using System.Drawing;
  using System.Drawing.Imaging;
  using System.IO;
  using System.IO.IsolatedStorage;

  /// <summary>
  /// Represents a mechanism for generating image file names and paths.
  /// The ImageFileNamer class is used in conjunction with the <see cref="ImageSaver" />
  /// class to produce output filenames.
  /// </summary>
  /// <remarks>For more information about component thread and activity management consult the <see cref="Component" /> class.</remarks>
  /// <remarks>For more information about combining connectors to build a translation system, consult the sample in the installation directory: Samples\Toolkit.</remarks>
  public class ImageFileNamer
  {
    /// <summary>Initializes an instance of the ImageFileNamer class.</summary>
    public ImageFileNamer()
    {
    }

    // Prefix
    /// <summary>Gets or sets the prefix of a filename.</summary>
    /// <value>A string value to prepend to the filename. A period before the extension is inserted automatically.  (i.e. 'Pre.123.tif').</value>
    public string Prefix
    {
      get
      {
        return (m_Prefix);
      }

      set
      {
        m_Prefix = value;
      }
    }

    // Index
    /// <summary>Gets or sets the numeric portion of the filename.</summary>
    /// <value>A numeric value to use a part of the name. (i.e. 123).</value>
    public uint Index
    {
      get
      {
        return (m_Index);
      }

      set
      {
        m_Index = value;
        // Setting Index restarts the side at Front, so a new number begins with the front name.
        m_Page = Page.Type.Front;
      }
    }

    // Increment
    /// <summary>Gets or sets the step-size of a filename.</summary>
    /// <value>A number to increment the filename step-size by when enumerating filenames (i.e. for a step-size of 2, filenames would sequentially be: 000.tif, 002.tif, 004.tif, etc.).</value>
    public uint Increment
    {
      get
      {
        return (m_Increment);
      }

      set
      {
        m_Increment = value;
      }
    }

    // fileExtension
    /// <summary>Gets or sets the filename file extension.</summary>
    /// <value>The string format for the filename file extension such that: "tif|jpg|bmp|png|jp2".</value>
    public string FileExtension
    {
      get
      {
        return (m_fileExtension);
      }

      set
      {
        m_fileExtension = value;
      }
    }

    // Folder
    /// <summary>Gets or sets the directory portion of the filename.</summary>
    /// <value>The path portion of the image save file (ex: "C:/galtarix/ivserver/data/images/1234.tif" would be "C:/galtarix/ivserver/data/images").</value>
    public string Folder
    {
      get
      {
        return (m_Folder);
      }

      set
      {
        m_Folder = value;
      }
    }

    /// <summary>Gets or sets the type of the page to be saved.</summary>
    /// <value>The type of the page to be saved.</value>
    /// <remarks>This is used in conjunction with duplex flags to add \&quot;F\&quot; and \&quot;B\&quot; monikers for front and backs of pages.</remarks>
    public Page.Type PageType
    {
      get
      {
        return (m_Page);
      }

      set
      {
        m_Page = value;
      }
    }

    /// <summary>Gets or sets if the page is duplex or not.</summary>
    /// <value>True indicates the page is duplex.  False indicates the page is simplex.</value>
    /// <remarks>This is used in conjunction with <see cref="Page.Type" /> flags to add \&quot;F\&quot; and \&quot;B\&quot; monikers for front and backs of pages.</remarks>
    public Boolean Duplex
    {
      get
      {
        return (m_Duplex);
      }

      set
      {
        m_Duplex = value;
      }
    }

    /// <summary>Generates the filename.</summary>
    /// <param name="prefix">This parameter should be used for master, output and thumbnail images.</param>
    /// <returns>a string containing the path and filename to save the image.</returns>
    /// <remarks>The method composes the filename from the individual components of the namer (the path, the prefix, the index, the page type (fornt/back), the duplex flag and the filename extension.</remarks>
    public string GetImageFilename(string prefix)
    {
      string fileName = string.Empty;
      string pageType = string.Empty;
      if (m_Duplex)
      {
        // Only duplex names carry a side letter, "A" for front and "B" for back; simplex names
        // have none.
        pageType = ((m_Page == Page.Type.Front) ? "A" : "B");
      }

      // The index is padded to at least four digits and the extension follows a period: prefix
      // "Output", Index 7, back side, "tif" gives "Output0007B.tif". Index 12345 prints all five
      // digits.
      fileName = String.Format("{0}{1}{2}.{3}", prefix, m_Index.ToString("0000"), pageType, m_fileExtension);

      // With the default empty Folder, Path.Combine returns the file name alone, a path relative
      // to the current directory.
      return Path.Combine(m_Folder, fileName);
    }

    /// <summary>Generates the filename.</summary>
    /// <returns>a string containing the path and filename to save the image.</returns>
    /// <remarks>The method uses the current prefix.</remarks>
    public string GetImageFilename()
    {
      return (GetImageFilename(Prefix));
    }

    /// <summary>Advances the state of the namer to enumerate filenames.</summary>
    /// <remarks>On calling the Next method any subsequent calls to getImageFilename result in the next filename of the sequence being produced.  Normally, the Increment property is used to achieve proper image to sheet assoication.</remarks>
    public void Next()
    {
      // In duplex, calls alternate the side; in simplex the side stays Front.
      if (m_Duplex)
      {
        if (m_Page == Page.Type.Front)
        {
          m_Page = Page.Type.Back;
        }
        else
        {
          m_Page = Page.Type.Front;
        }
      }
      else
      {
        m_Page = Page.Type.Front;
      }

      if (m_Page == Page.Type.Front)
      {
        // The index advances only when returning to Front, so both sides of a sheet share a
        // number. Duplex with Increment 2 from Index 0 yields 0000A, 0000B, 0002A, 0002B. m_Index
        // is uint and wraps past 4294967295 in an unchecked context.
        m_Index += m_Increment;
      }
    }

    // data
    private uint m_Index;
    private string m_Prefix = "Image";          // default value
    private uint m_Increment = 1;                // default value
    private string m_fileExtension = "tif";      // default value
    private Boolean m_Duplex;
    private Page.Type m_Page = Page.Type.Front;
    private string m_Folder = string.Empty;
  }
}
