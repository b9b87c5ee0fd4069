namespace Galtarix.Eclipse.EclipseStorage.Remote.Action
{
  /// <summary>
  /// Server error codes that have no exception of their own in CommonException.
  /// </summary>
  internal static class ErrorCode
  {
    /// <summary>
    /// The server's data store is in maintenance; no CommonException error uses this code.
    /// </summary>
    public const int EclipseDBInMaintenanceMode = 700;
  }
}
