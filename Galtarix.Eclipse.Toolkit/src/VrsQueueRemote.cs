using System;

namespace Galtarix.Eclipse.Toolkit
{
  /// <summary>
  /// An object that transforms requests from the main imaging task into
  /// responses by the VrsQueue.
  /// </summary>
  internal class VrsQueueRemote : MarshalByRefObject, IVrsQueueRemote
  {
    /// <summary>
    /// Get the next request that needs processing.
    /// </summary>
    /// <returns>An object that gets sent to VrsCmd. A VrsRequest null indicates
    /// that there are no requests.</returns>
    public VrsRequest ReceiveRequest(int processId)
    {
      // This runs in the process that hosts the VrsQueue singleton. A null return means there is
      // nothing to process.
      return VrsQueue.Instance.ReceiveRequest(processId);
    }

    /// <summary>
    /// Notify the VrsQueue of a response.
    /// </summary>
    /// <param name="response">The request's response.</param>
    /// <param name="processId">The process ID requesting the response.</param>
    public void SendResponse(VrsResponse response, int processId)
    {
      // Because this object is a MarshalByRefObject, a remote caller's response is delivered to
      // the queue in the hosting process.
      VrsQueue.Instance.SendResponse(response, processId);
    }
  }
}
