using Galtarix.Eclipse.CommonException;
using System;
using System.Threading;

namespace Galtarix.Eclipse.EclipseStorage.Remote.Action
{
  /// <summary>
  /// Internal use. Encapsulates the action of Eclipse Storage 
  /// </summary>
  public static class ActionExecutor
  {
    /// <summary>
    /// Internal use. Target. Will be set to the ActionContext.Target automatically by some APIs.
    /// Actions of the specified target will be skipped in reconnection
    /// </summary>
    public static Action.ActionTarget CancelledTarget { get; set; }

    /// <summary>
    /// Reconnect Retry Disabled
    /// </summary>
    public static bool ReconnectRetryDisabled { get; set; }

    /// <summary>
    /// Internal use. Run the ActionContext
    /// </summary>
    /// <param name="ctx">Action context</param>
    public static void Execute(ActionContext ctx)
    {
      // Loops until the action succeeds, its target is cancelled, or an exception is rethrown.
      // Failures with no connection are retried forever.
      bool isReconnect = false;
      while(true)
      {
        try
        {
          // A cancelled batch path matches on the path alone. Without a batch path, the job name
          // and the template flag must both match. Contexts with no Target are never skipped.
          if (CancelledTarget != null && ctx.Target != null)
          {
            if (string.IsNullOrEmpty(CancelledTarget.BatchPath))
            {
              if (CancelledTarget.Job == ctx.Target.Job && CancelledTarget.IsJobTemplate == ctx.Target.IsJobTemplate)
              {
                break;
              }
            }
            else
            {
              if (CancelledTarget.BatchPath == ctx.Target.BatchPath)
              {
                break;
              }
            }
          }

          // PreRetryAction runs only from the second attempt on, so a stream is rewound only after
          // a failed attempt has consumed it.
          if (isReconnect && ctx.PreRetryAction != null)
          {
            ctx.PreRetryAction();
          }

          ctx.Action();
          break;
        }
        catch (Exception ex)
        {
          if (ReconnectRetryDisabled)
          {
            throw;
          }

          if (Storage.Connection != null)
          {
            ConnectionState tempState = Storage.Connection.State;
            Storage.Connection.WaitWhileReconnecting();

            // If the connection ID changed while waiting, a reconnect already happened, so the
            // action is retried under the new ID without classifying the error.
            if (ctx.ConnectionID != Storage.Connection.ID)
            {

              ctx.ConnectionID = Storage.Connection.ID;

            }
            else
            {
              EclipseCommonException outEx;
              if (!ctx.HandleException(ex, out outEx))
              {
                if(outEx != null)
                {
                  throw outEx;
                }
                throw;
              }

            }

            // The delay applies only when the connection stayed Connected throughout. This stops a
            // fast error from spinning the loop, while a retry after a reconnect goes ahead at
            // once.
            if (tempState == Storage.Connection.State && tempState == ConnectionState.Connected)
            {
              Thread.Sleep(Connection.ReconnectRetryInterval);
            }
          }
          else
          {
            Thread.Sleep(Connection.ReconnectRetryInterval);
          }
          isReconnect = true;
        }
      }
    }
  }
}
