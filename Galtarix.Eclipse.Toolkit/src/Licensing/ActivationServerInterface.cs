/*
 * Wraps one activation-server proxy so that license activation and deactivation each run as a
 * connectivity check followed by a single server call. The constructor creates the proxy and sets
 * its timeout. Both public methods first call Ping, which retries a failing ping. They return
 * NoConnection with the exception text when the ping or the server call throws. Otherwise they
 * pass the server's result and messages straight through to the caller.
 */
using System;

using LicError = Galtarix.Eclipse.Toolkit.ActivationServer.LicError;
using Galtarix.Eclipse.Toolkit.ActivationServer;

namespace Galtarix.Eclipse.Toolkit.Licensing
{
  class ActivationServerInterface
  {
    const int c_MaxPingTries = 3;
    /// <summary>
    /// 30000, handed to the proxy as its Timeout in the constructor, so it bounds every ping and
    /// every request made through this instance.
    /// </summary>
    const int c_Timeout = 30 * 1000;

    /// <summary>
    /// One proxy is created per instance and reused for all pings, activations and deactivations.
    /// </summary>
    private ActServer m_activationServerProxy;

    public ActivationServerInterface()
    {
      m_activationServerProxy = new ActServer();
      m_activationServerProxy.Timeout = c_Timeout;
    }

    /// <summary>
    /// Ping the Eclipse activation server in order to determine connectivity
    /// </summary>
    /// <param name="errorMessage"></param>
    /// <returns></returns>
    private bool Ping(out string errorMessage)
    {
      // Counts failed attempts. With c_MaxPingTries at 3, the first and second failures each sleep
      // 1000 ms and retry, and the third failure returns false. An unreachable server therefore
      // costs three calls and two seconds of waiting.
      int numTries = 0;
      while (true)
      {
        try
        {
          m_activationServerProxy.Ping();
          break;
        }
        catch (Exception exception)
        {
          if (++numTries < c_MaxPingTries)
          {
            System.Threading.Thread.Sleep(1000);
            continue;
          }
          errorMessage = exception.Message;
          return false;
        }
      }
      // Reached only after a ping that did not throw; the message is cleared so callers see an
      // empty string on success.
      errorMessage = String.Empty;
      return true;
    }

    /// <summary>
    /// Send action to activate license to activation server
    /// </summary>
    /// <param name="licenseToActivate"></param>
    /// <param name="activationCode"></param>
    /// <param name="errorMessage"></param>
    /// <returns></returns>
    public LicError ActivateLicense(ExpressLicense licenseToActivate, out string activationCode, out string errorMessage)
    {
      // Both out values start empty so they are assigned on every return path, including the early
      // NoConnection return.
      activationCode = String.Empty;
      errorMessage = String.Empty;

      // A failed ping reports NoConnection with the last ping exception's message and skips the
      // server call entirely.
      if (!Ping(out errorMessage))
        return LicError.NoConnection;

      try
      {
        // The product name selects which server call is made. The comparison is exact and
        // case-sensitive, so any other name goes to the second branch. A null ProductName makes
        // Equals throw, and the catch below turns that into NoConnection.
        if (licenseToActivate.ProductName.Equals("Galtarix Express"))
        {
          LicError Result = m_activationServerProxy.ActivateExpress(licenseToActivate.UserName, licenseToActivate.Email,
                                                                     licenseToActivate.CompanyName, licenseToActivate.PartNumber,
                                                                     licenseToActivate.SerialNumber, licenseToActivate.ProductCode,
                                                                     licenseToActivate.MachineID, licenseToActivate.ProductVersion,
                                                                     licenseToActivate.VrsVersion, licenseToActivate.Scanner,
                                                                     licenseToActivate.ProductName, out activationCode, out errorMessage);
          return Result;
        }
        else
        {
          DateTime dt = DateTime.MinValue;
          LicError Result = m_activationServerProxy.Activate_4_10_1(licenseToActivate.UserName, licenseToActivate.Email,
                                                                      licenseToActivate.CompanyName, licenseToActivate.PartNumber,
                                                                      licenseToActivate.SerialNumber, licenseToActivate.ProductCode,
                                                                      licenseToActivate.MachineID,
                                                                      licenseToActivate.ProductVersion,
                                                                      licenseToActivate.Scanner,
                                                                      licenseToActivate.ProductName, out dt,
                                                                      out activationCode, out errorMessage);
          return Result;
        }
      }
      catch (Exception exception)
      {
        // Any exception from the request, not only a network failure, is reported as NoConnection
        // with its message, so callers cannot tell them apart by the returned code.
        errorMessage = exception.Message;
        return LicError.NoConnection;
      }
    }

    /// <summary>
    /// Send action to deactivate license to activation server
    /// </summary>
    /// <param name="serialNumber"></param>
    /// <param name="deactivationCode"></param>
    /// <param name="productName"></param>
    /// <param name="errorMessage"></param>
    /// <returns></returns>
    public LicError DectivateLicense(string serialNumber, string deactivationCode, string productName, out string errorMessage)
    {
      // Same ping-then-call pattern as ActivateLicense. errorMessage comes from Ping on failure,
      // or is overwritten by the server call or the catch.
      if (!Ping(out errorMessage))
        return LicError.NoConnection;

      try
      {
        LicError retVal = m_activationServerProxy.Deactivate_4_10(serialNumber, deactivationCode, productName, out errorMessage);
        return retVal;
      }
      catch (Exception exception)
      {
        errorMessage = exception.Message;
        return LicError.NoConnection;
      }
    }
  }
}
