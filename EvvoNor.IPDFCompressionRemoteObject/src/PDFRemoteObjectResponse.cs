using System;

namespace EvvoNor.IPDFCompressionRemoteObject
{
  /// <summary>
  /// Serializable so the reply can be copied by value across the remoting channel; ErrorCode holds
  /// values of the ErrorCode enum.
  /// </summary>
  [Serializable()]
  public class PDFRemoteObjectResponse
  {
    /// <summary>
    /// ProcessedPages
    /// </summary>
    public Int32 ProcessedPages { get; set; }
    /// <summary>
    /// Error Code
    /// </summary>
    public Int32 ErrorCode { get; set; }
    /// <summary>
    /// Error Message
    /// </summary>
    public String ErrorMessage { get; set; }
  }
}
