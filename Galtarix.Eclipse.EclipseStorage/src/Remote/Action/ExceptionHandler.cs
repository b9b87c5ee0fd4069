/*
 * Decides whether a failed remote call should be retried: it returns true only after asking the
 * current connection to reconnect, and returns false otherwise, leaving in outEx the converted
 * exception, if any, for the caller to throw.
 */
using System;
using Galtarix.Eclipse.CommonException;
using System.ServiceModel;

namespace Galtarix.Eclipse.EclipseStorage.Remote.Action
{
  /// <summary>
  /// Internal use.
  /// </summary>
  public class ExceptionHandler
  {
    /// <summary>
    /// Internal use.
    /// </summary>
    /// <param name="inEx"></param>
    /// <param name="outEx"></param>
    /// <returns></returns>
    public bool HandleException(Exception inEx, out EclipseCommonException outEx)
    {
      outEx = null;

      // FaultException derives from CommunicationException, so this branch returns before the
      // transport check below; a fault leads to a reconnect only when it maps to maintenance mode.
      if (inEx is FaultException)
      {
        outEx = ExceptionFactory.CreateException((FaultException)inEx);
        if (outEx != null && outEx.ErrorCode == ErrorCode.EclipseDBInMaintenanceMode)
        {
          if (Storage.Connection != null)
          {
            Storage.Connection.Reconnect(false);
            return true;
          }
        }

        return false;
      }
      else if (inEx is EclipseCommonException)
      {
        if (!EnumHelper.IsConnectionExceptionErrorCode(((EclipseCommonException)inEx).ErrorCode))
        {
          return false;
        }

        // Connection-type error codes are not retried without a connection that has left the None
        // state.
        if (Storage.Connection == null || Storage.Connection.State == ConnectionState.None)
        {
          return false;
        }
      }

      if (inEx is EndpointNotFoundException || inEx is TimeoutException || inEx is CommunicationException
        || (inEx is EclipseCommonException && EnumHelper.IsConnectionExceptionErrorCode(((EclipseCommonException)inEx).ErrorCode)))
      {
        if (Storage.Connection != null)
        {
          Storage.Connection.Reconnect(false);
          return true;
        }
      }


      return false;
    }

  }
}
