using System;

namespace Galtarix.Eclipse.EclipseStorage.Remote.Action
{
  /// <summary>
  /// Internal use. Define the target of ActionContext
  /// </summary>
  public class ActionTarget
  {
    /// <summary>
    /// Internal use. Construct the target
    /// </summary>
    /// <param name="job">Job name</param>
    public ActionTarget(string job)
    {
      Job = job;
      IsJobTemplate = false;
    }
    /// <summary>
    /// Internal use. Construct the target
    /// </summary>
    /// <param name="job">Job name</param>
    /// <param name="batchPath">Batches UNC path</param>
    public ActionTarget(string job, string batchPath)
    {
      // A non-empty batchPath makes cancellation match on the batch path alone, ignoring the job
      // name.
      Job = job;
      IsJobTemplate = false;
      BatchPath = batchPath;
    }
    /// <summary>
    /// Job name
    /// </summary>
    public string Job { get; set; }
    /// <summary>
    /// Is job template
    /// </summary>
    public bool IsJobTemplate { get; set; }
    /// <summary>
    /// Batch path
    /// </summary>
    public string BatchPath { get; set; }
  }
}
