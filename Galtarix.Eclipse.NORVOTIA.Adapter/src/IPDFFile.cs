using System;
using System.Collections.Specialized;
using System.Runtime.InteropServices;

namespace Galtarix.Eclipse.NORVOTIA.Adapter
{
  #region IPDFFilesAdapter
  /// <summary>
  /// Represents a collection of Galtarix PDF files.
  /// </summary>
  /// <remarks>This object is only accessible throught the Batch Release object.</remarks>
  [ComVisible(true)]
  [Guid("0005000B-BEF2-11CF-9EB0-00AA0017B76B")]
  public interface IPDFFilesAdapter
  {
    /// <summary>
    /// Adds a PDF file to the collection.
    /// </summary>
    /// <param name="pDorvolinPDFFile">The PDF file adapter to add to the collection.</param>
    /// <param name="bstrName">The key to use to identify the PDF file adapter.</param>
    void Add(IPDFFileAdapter pDorvolinPDFFile, string bstrName);
    /// <summary>
    /// Number of PDF files in the PDF files collection.
    /// </summary>
    int Count { get; }
    /// <summary>
    /// Gets an PDF file adapter by index.
    /// </summary>
    /// <param name="varIndex">The index or key the PDF file was added with.</param>
    /// <returns>The PDF file adapter in the collection.</returns>
    IPDFFileAdapter Item(ref object varIndex);
    /// <summary>
    /// Removes an PDF file adapter from the collection.
    /// </summary>
    /// <param name="varIndex">The index or key the PDF file was added with.</param>
    void Remove(ref object varIndex);
    /// <summary>
    /// Removes all PDF file adapters from the collection.
    /// </summary>
    void RemoveAll();
  }
  #endregion

  #region PDFFilesAdapter
  /// <summary>
  /// Collection of PDF file adapters, accessible by key or by index.
  /// </summary>
  [ComVisible(true)]
  [ClassInterface(ClassInterfaceType.None)]
  [Guid("0005000C-BEF2-11CF-9EB0-00AA0017B76B")]
  public class PDFFilesAdapter : IPDFFilesAdapter
  {
    /// <summary>
    /// Entries keep insertion order; each is reachable by its name or by its zero-based position.
    /// </summary>
    private OrderedDictionary m_props;

    public PDFFilesAdapter()
    {
      m_props = new OrderedDictionary();
    }

    public void Add(IPDFFileAdapter pDorvolinPDFFile, string bstrName)
    {
      // Names compare case-sensitively; a duplicate or null name throws and leaves the collection
      // unchanged.
      m_props.Add(bstrName, pDorvolinPDFFile);
    }

    public int Count
    {
      get { return m_props.Count; }
    }

    /// <summary>
    /// Text that parses as an integer, such as 0 or "2", is read as a position, and any other text
    /// as a name. An unknown name returns null, while an out-of-range position throws
    /// ArgumentOutOfRangeException.
    /// </summary>
    public IPDFFileAdapter Item(ref object varIndex)
    {
      int index = 0;
      string keyText = varIndex.ToString();
      if (int.TryParse(keyText, out index))
        return m_props[index] as IPDFFileAdapter;
      return m_props[(object)keyText] as IPDFFileAdapter;
    }

    /// <summary>
    /// Removing by position moves later entries down one. An unknown name is ignored; an
    /// out-of-range position throws.
    /// </summary>
    public void Remove(ref object varIndex)
    {
      int index = 0;
      string keyText = varIndex.ToString();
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
  }
  #endregion

  #region IPDFFileAdapter
  /// <summary>
  /// Represents a Galtarix PDF file, which can contain zero or more pages, and can contain OCR'd data.
  /// </summary>
  /// <remarks>This object is only accessible throught the Batch Release object.</remarks>
  [ComVisible(true)]
  [Guid("0005000D-BEF2-11CF-9EB0-00AA0017B76B")]
  public interface IPDFFileAdapter
  {
    /// <summary>
    /// The name of the PDF file.
    /// </summary>
    string FileName { get; }
  }
  #endregion

  #region PDFFileAdapter
  /// <summary>
  /// A single PDF file.
  /// </summary>
  [ComVisible(true)]
  [ClassInterface(ClassInterfaceType.None)]
  [Guid("0005000E-BEF2-11CF-9EB0-00AA0017B76B")]
  public class PDFFileAdapter : IPDFFileAdapter
  {
    public PDFFileAdapter()
    {
    }

    /// <summary>
    /// COM callers see only IPDFFileAdapter, so FileName can be set only from .NET code holding
    /// this type.
    /// </summary>
    public string FileName { get; set; }
  }
  #endregion

}
