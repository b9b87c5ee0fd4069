using System.Collections.Specialized;
using System.Runtime.InteropServices;

namespace Galtarix.Eclipse.NORVOTIA.Adapter
{
  #region IImageFilesAdapter
  /// <summary>
  /// Represents a collection of image files.
  /// </summary>
  /// <remarks>The Files object is only accessible from script.</remarks>
  [ComVisible(true)]
  [Guid("00050007-BEF2-11CF-9EB0-00AA0017B76B")]
  public interface IImageFilesAdapter
  {
    /// <summary>
    /// Adds an image file adapter to the collection.
    /// </summary>
    /// <param name="Item">The image file adapter to add to the collection.</param>
    /// <param name="Key">The key to use to identify the image file adapter.</param>
    void Add(IImageFileAdapter Item, string Key);
    /// <summary>
    /// The number of image file adapters in the collection.
    /// </summary>
    int Count { get; }
    /// <summary>
    /// Gets an image file adapter by index.
    /// </summary>
    /// <param name="Key">The index or key the image file was added with.</param>
    /// <returns>The image file in the collection.</returns>
    IImageFileAdapter Item(ref object Key);
    /// <summary>
    /// Removes an image file adapter from the collection.
    /// </summary>
    /// <param name="Key">The index or key the image file was added with.</param>
    void Remove(ref object Key);
    /// <summary>
    /// Removes all image file adapters from the collection.
    /// </summary>
    void RemoveAll();

    /// <summary>
    /// (Read-Only) Name of the directory for the standalone (non-image) files being released.
    /// </summary>
    string NonImageFilesReleasedDirectory { get; }

    /// <summary>
    /// Does the image files collection contain a non-image file?
    /// </summary>
    bool ContainsNonImageFile { get; }
  }
  #endregion

  #region ImageFilesAdapter
  /// <summary>
  /// Collection of image file adapters, accessible by key or by index.
  /// </summary>
  [ComVisible(true)]
  [ClassInterface(ClassInterfaceType.None)]
  [Guid("00050008-BEF2-11CF-9EB0-00AA0017B76B")]
  public class ImageFilesAdapter : IImageFilesAdapter
  {
    /// <summary>
    /// Insertion order is kept, so each file is reachable by key or by zero-based position; after
    /// adding "a" then "b", position 1 and key "b" return the same entry.
    /// </summary>
    private OrderedDictionary m_props;

    public ImageFilesAdapter()
    {
      m_props = new OrderedDictionary();
    }

    public void Add(IImageFileAdapter Item, string Key)
    {
      // Throws on a duplicate or null key; keys compare case-sensitively.
      m_props.Add(Key, Item);
    }

    public int Count
    {
      get { return m_props.Count; }
    }

    /// <summary>
    /// Any key whose text parses as an integer, including " 2" or "-1", is taken as a position, so
    /// an entry added under a digit-only key can be reached only by position. Unknown keys return
    /// null; out-of-range positions throw ArgumentOutOfRangeException. A null Key throws before any
    /// lookup.
    /// </summary>
    public IImageFileAdapter Item(ref object Key)
    {
      int index = 0;
      string keyText = Key.ToString();
      if (int.TryParse(keyText, out index))
        return m_props[index] as IImageFileAdapter;
      return m_props[(object)keyText] as IImageFileAdapter;
    }

    /// <summary>
    /// Removing by position moves later entries down one; an unknown key is ignored.
    /// </summary>
    public void Remove(ref object Key)
    {
      int index = 0;
      string keyText = Key.ToString();
      if (int.TryParse(keyText, out index))
      {
        m_props.RemoveAt(index);
        return;
      }
      m_props.Remove(keyText);
    }

    public void RemoveAll()
    {
      m_props.Clear();
    }

    public string NonImageFilesReleasedDirectory
    {
      get { return string.Empty; }
    }

    public bool ContainsNonImageFile
    {
      get { return false; }
    }
  }
  #endregion

  #region IImageFileAdapter
  /// <summary>
  /// Represents an image file or a non-image file.
  /// </summary>
  /// <remarks>This object is only accessible from script.</remarks>
  [ComVisible(true)]
  [Guid("00050009-BEF2-11CF-9EB0-00AA0017B76B")]
  public interface IImageFileAdapter
  {
    /// <summary>
    /// Name of the image file.
    /// </summary>
    string FileName { get; }
    /// <summary>
    /// (Read-Only) File extension of the non image (if a non image file).
    /// </summary>
    string NonImageFileExtension { get; }
    /// <summary>
    /// (Read-Only) Raw original file name listed in "IMGINFO-GENERIC-FILE" line from the group file, before shared directory pre-processing (may or may not have "http://" prefix)
    /// </summary>
    string RawOriginalFileName { get; }
  }
  #endregion

  #region ImageFileAdapter
  /// <summary>
  /// A single image file or non-image file.
  /// </summary>
  [ComVisible(true)]
  [ClassInterface(ClassInterfaceType.None)]
  [Guid("0005000A-BEF2-11CF-9EB0-00AA0017B76B")]
  public class ImageFileAdapter : IImageFileAdapter
  {
    public ImageFileAdapter()
    {
    }

    /// <summary>
    /// COM callers see only IImageFileAdapter, so these setters work only from .NET code holding
    /// this type.
    /// </summary>
    public string FileName { get; set; }

    public string NonImageFileExtension { get; set; }

    public string RawOriginalFileName { get; set; }
  }
  #endregion

}
