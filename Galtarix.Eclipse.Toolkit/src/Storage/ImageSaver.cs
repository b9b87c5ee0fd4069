namespace Galtarix.Eclipse.Toolkit.Storage
{
  using Galtarix.Eclipse.Toolkit.Pages;
  using System;

  // ImageSaver
  /// <summary>
  /// Saves images to disk using a <see cref="ImageFileNamer" /> instance.
  /// The ImageSaver class is used in conjunction with the ImageFileNamer
  /// class to centralize policy on image output.  Different clients
  /// require output to occur within specific locations each having different
  /// naming conventions.  Toolkit provides an ImageFileNamer class to build
  /// filenames, which is used by the saver to save images.
  /// </summary>
  public class ImageSaver
  {
    /// <summary>Initializes an instance of the ImageSaver class.</summary>
    public ImageSaver()
    {
    }

    // constructor
    /// <summary>Initializes an instance of the ImageSaver class.</summary>
    /// <param name="namer">An instance of the ImageFileNamer as a parameter to the constructor used to specifically define where images are to be stored.</param>
    public ImageSaver(ImageFileNamer namer) : this()
    {
      m_Namer = namer;
    }

    // ImageNamer
    /// <summary>Gets or sets the current Namer.</summary>
    /// <value>An instance of a ImageFileNamer used to build filenames for the images ImageSaver instance.</value>
    public ImageFileNamer Namer
    {
      get
      {
        return (m_Namer);
      }

      set
      {
        m_Namer = value;
      }
    }

    /// <summary>Saves a sheet of images.</summary>
    /// <param name="sheet">The sheet to save.</param>
    /// <remarks>This method is provided as a shorthand mechanism for saving the front and back sides of <see cref="Page" /> instances in a sheet.  This method forwards its call to the Save methods of the <see cref="Page" /> class.</remarks>
    public void Save(Sheet sheet)
    {
      if (sheet != null)
      {
        if (sheet.Front != null)
        {
          // The front is saved before the back so the alternating side in a duplex namer matches
          // each page.
          SavePage(sheet.Front);
        }

        if (sheet.Back != null)
        {
          SavePage(sheet.Back);
        }
      }
    }

    /// <summary>Saves a page of images.</summary>
    /// <param name="page">A reference to the Page to save.</param>
    /// <remarks>This method is provided as a shorthand mechanism for saving the constituent master, output and thumbnail images.</remarks>
    public void SavePage(Page page)
    {
      // Namer must be set and page must not be null. Only the master image is written or renamed
      // on disk here; the output and thumbnail images only receive file names.
      if (page.MasterImage != null)
      {
        SaveImage(page.MasterImage, Namer.GetImageFilename(Page.ImageType.Master.ToString()));
      }

      if (page.OutputImage == null)
      {
        page.OutputImage = new Image();
      }

      page.OutputImage.Filename = Namer.GetImageFilename(Page.ImageType.Output.ToString());

      if (page.ThumbnailImage == null)
      {
        page.ThumbnailImage = new Image();
      }

      String originalExtension = Namer.FileExtension;
      try
      {
        // The thumbnail name always uses "jpg"; the finally restores the extension so a failure
        // does not leave later names on jpg.
        Namer.FileExtension = "jpg";

        page.ThumbnailImage.Filename = Namer.GetImageFilename(Page.ImageType.Thumbnail.ToString());
      }
      finally
      {
        Namer.FileExtension = originalExtension;
      }

      // Next runs once per page and after all three names are built, so master, output and
      // thumbnail share one index and side.
      page.DeleteData();
      Namer.Next();
    }

    // SaveImage
    /// <summary>This is a helper method for saving a single image.</summary>
    /// <param name="image">The image to be saved.</param>
    /// <param name="fileName">The file to which the image shall be saved.</param>
    /// <remarks>The file type is inferred by the image engine from the filename extension.</remarks>
    private void SaveImage(Image image, String fileName)
    {
      // I/O - Save or rename
      if (image.IsLoaded == true)
      {
        image.SaveAs(fileName);
      }
      else
      {
        // An image not in memory but already on disk is moved to the new name; one that is neither
        // is skipped without error.
        if (image.IsSaved == true)
        {
          image.Rename(fileName);
        }
      }
    }

    // data
    private ImageFileNamer m_Namer;
  }
}
