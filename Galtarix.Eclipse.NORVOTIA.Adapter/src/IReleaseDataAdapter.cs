using System;
using System.Runtime.InteropServices;

namespace Galtarix.Eclipse.NORVOTIA.Adapter
{
  #region IReleaseDataAdapter
  /// <summary>
  /// CapturePro Release data adapter.
  /// </summary>
  [ComVisible(true)]
  [Guid("00050001-BEF2-11CF-9EB0-00AA0017B76B")]
  public interface IReleaseDataAdapter
  {
    /// <summary>
    /// ProgID of the release script that is running.
    /// </summary>
    string ProgID { get; set; }

    /// <summary>
    /// Whether or not the batch has been released.
    /// </summary>
    bool Released { get; }

    /// <summary>
    /// Misc setup data used by the release scripts.
    /// </summary>
    IReleaseSetupDataAdapter SetupData { get; }

    /// <summary>
    /// Document index. The first document will have a value of 1.
    /// </summary>
    int CurrentDocumentIndex { get; set; }

    /// <summary>
    /// Unique document identifier.
    /// </summary>
    int UniqueDocumentID { get; }

    /// <summary>
    /// Batch Name
    /// </summary>
    string BatchName { get; set; }

    /// <summary>
    /// Batch Description
    /// </summary>
    string BatchDescription { get; }

    /// <summary>
    /// Image files
    /// </summary>
    IImageFilesAdapter ImageFiles { get; }

    /// <summary>
    /// PDF files
    /// </summary>
    IPDFFilesAdapter GaltarixPDFFiles { get; }

    /// <summary>
    /// Values from DorvolinField objects in batch data definition
    /// </summary>
    IValuesAdapter Values { get; }

    /// <summary>
    /// Get document custom string
    /// </summary>
    /// <param name="Name">Name of the value</param>
    /// <returns>The value</returns>
    string get_DocumentCustomStorageString(string Name);

    /// <summary>
    /// Set document custom string
    /// </summary>
    /// <param name="Name">Name of the custom storage string</param>
    /// <param name="pVal">Value for the string</param>
    void set_DocumentCustomStorageString(string Name, string pVal);
  }
  #endregion
}
