using System;

namespace Galtarix.Eclipse.Toolkit
{
  /// <summary>
  /// Holds all the information that the results from processing an image
  /// through VrsCmd.
  /// </summary>
  [Serializable]
  public class VrsResponse
  {
    /// <summary>
    /// Create a response from a set of results and a status.
    /// </summary>
    /// <param name="results">A string of process results.</param>
    /// <param name="status">The C return value of the executable.</param>
    public VrsResponse(string results, int status)
    {
      // VrsRequest and SheetSerialNumber are not set here, and the times start at 0. The caller
      // must fill them in.
      Results = results;
      VrsStatus = status;
    }

    /// <summary>
    /// A string of process results which is output by VrsCmd.
    /// </summary>
    public string Results;
    /// <summary>
    /// The C return value of the executable. This value usually equates to
    /// ToolkitManager.VrsUnlicensed, ToolkitManager.VrsCorruptParam,
    /// or ToolkitManager.VrsFinished;
    /// </summary>
    public int VrsStatus;
    /// <summary>
    /// A copy of the original request.
    /// </summary>
    public VrsRequest VrsRequest;
    /// <summary>
    /// The CPU time of the processed file.
    /// </summary>
    public float CPUTime;
    /// <summary>
    /// The elapsed time of the processed file.
    /// </summary>
    public float ElapsedTime;
    /// <summary>
    /// A unique identifier for the allocated procesing.
    /// </summary>
    public ulong SheetSerialNumber;
  }
}
