// Stand-in for the activation server's SOAP client (a licence service): the server always refuses; no licence is activated, deactivated or registered.
using System;
using System.ComponentModel;

namespace Galtarix.Eclipse.Toolkit.ActivationServer
{
    /// <summary>
    /// Answers every call itself, without a network. Ping succeeds, so the caller goes on to the
    /// request, and every request comes back refused with no activation code.
    /// </summary>
    public class ActServer
    {
        private const string c_Refused = "The activation server refused the request.";

        /// <summary>
        /// Milliseconds allowed per call.
        /// </summary>
        public int Timeout { get; set; } = 100000;

        public void Ping()
        {
        }

        public LicError ActivateExpress(string userName, string email, string company, string partNumber, string serialNumber,
            string productCode, string machineId, string productVersion, string vrsVersion, string scanner, string productName,
            out string activationCode, out string errorMessage)
        {
            activationCode = string.Empty;
            errorMessage = c_Refused;
            return LicError.SerialNumNotFound;
        }

        public LicError Activate_4_10_1(string userName, string email, string company, string partNumber, string serialNumber,
            string productCode, string machineId, string productVersion, string scanner, string productName,
            out DateTime activationDate, out string activationCode, out string errorMessage)
        {
            activationDate = DateTime.MinValue;
            activationCode = string.Empty;
            errorMessage = c_Refused;
            return LicError.SerialNumNotFound;
        }

        public LicError Deactivate_4_10(string serialNumber, string deactivationCode, string productName, out string errorMessage)
        {
            errorMessage = c_Refused;
            return LicError.NoActiveLicense;
        }

        public LicError RegisterVrsApp(string userName, string email, string company, string hardwareKeySerialNumber, string oemName,
            string appVersion, string vrsVersion, string scanner, string appName, out string errorMessage)
        {
            errorMessage = c_Refused;
            return LicError.SerialNumNotFound;
        }
    }

    /// <summary>
    /// These event arguments neither take nor hold a result. A client generated from a web-service
    /// description also passes the call's results to the constructor and exposes them through a
    /// Result property that rethrows the call's error, so handlers here can read only Error,
    /// Cancelled and UserState.
    /// </summary>
    public class ActivateCompletedEventArgs : AsyncCompletedEventArgs
    {
        public ActivateCompletedEventArgs(Exception error, bool cancelled, object userState) : base(error, cancelled, userState) { }
    }

    public class ActivateExpressCompletedEventArgs : AsyncCompletedEventArgs
    {
        public ActivateExpressCompletedEventArgs(Exception error, bool cancelled, object userState) : base(error, cancelled, userState) { }
    }

    public class ActivateVRSServerCompletedEventArgs : AsyncCompletedEventArgs
    {
        public ActivateVRSServerCompletedEventArgs(Exception error, bool cancelled, object userState) : base(error, cancelled, userState) { }
    }

    public class Activate_4_10CompletedEventArgs : AsyncCompletedEventArgs
    {
        public Activate_4_10CompletedEventArgs(Exception error, bool cancelled, object userState) : base(error, cancelled, userState) { }
    }

    public class Activate_4_10_1CompletedEventArgs : AsyncCompletedEventArgs
    {
        public Activate_4_10_1CompletedEventArgs(Exception error, bool cancelled, object userState) : base(error, cancelled, userState) { }
    }

    public class DeactivateCompletedEventArgs : AsyncCompletedEventArgs
    {
        public DeactivateCompletedEventArgs(Exception error, bool cancelled, object userState) : base(error, cancelled, userState) { }
    }

    public class Deactivate_4_10CompletedEventArgs : AsyncCompletedEventArgs
    {
        public Deactivate_4_10CompletedEventArgs(Exception error, bool cancelled, object userState) : base(error, cancelled, userState) { }
    }

    public class Desktop_ActivateCompletedEventArgs : AsyncCompletedEventArgs
    {
        public Desktop_ActivateCompletedEventArgs(Exception error, bool cancelled, object userState) : base(error, cancelled, userState) { }
    }

    public class Desktop_AnotherActivationAvailableCompletedEventArgs : AsyncCompletedEventArgs
    {
        public Desktop_AnotherActivationAvailableCompletedEventArgs(Exception error, bool cancelled, object userState) : base(error, cancelled, userState) { }
    }

    public class Desktop_DeactivateCompletedEventArgs : AsyncCompletedEventArgs
    {
        public Desktop_DeactivateCompletedEventArgs(Exception error, bool cancelled, object userState) : base(error, cancelled, userState) { }
    }

    public class Desktop_EnableAnotherActivationCompletedEventArgs : AsyncCompletedEventArgs
    {
        public Desktop_EnableAnotherActivationCompletedEventArgs(Exception error, bool cancelled, object userState) : base(error, cancelled, userState) { }
    }

    public class Desktop_GetConcurrentActivationsCompletedEventArgs : AsyncCompletedEventArgs
    {
        public Desktop_GetConcurrentActivationsCompletedEventArgs(Exception error, bool cancelled, object userState) : base(error, cancelled, userState) { }
    }

    public class Desktop_GetVerCompletedEventArgs : AsyncCompletedEventArgs
    {
        public Desktop_GetVerCompletedEventArgs(Exception error, bool cancelled, object userState) : base(error, cancelled, userState) { }
    }

    public class Desktop_JustificationAllowedFromKDAppCompletedEventArgs : AsyncCompletedEventArgs
    {
        public Desktop_JustificationAllowedFromKDAppCompletedEventArgs(Exception error, bool cancelled, object userState) : base(error, cancelled, userState) { }
    }

    public class Desktop_RegisterUserCompletedEventArgs : AsyncCompletedEventArgs
    {
        public Desktop_RegisterUserCompletedEventArgs(Exception error, bool cancelled, object userState) : base(error, cancelled, userState) { }
    }

    public class GetEmailValidatedCompletedEventArgs : AsyncCompletedEventArgs
    {
        public GetEmailValidatedCompletedEventArgs(Exception error, bool cancelled, object userState) : base(error, cancelled, userState) { }
    }

    public class RegisterVrsAppCompletedEventArgs : AsyncCompletedEventArgs
    {
        public RegisterVrsAppCompletedEventArgs(Exception error, bool cancelled, object userState) : base(error, cancelled, userState) { }
    }

    public class Register_4_10CompletedEventArgs : AsyncCompletedEventArgs
    {
        public Register_4_10CompletedEventArgs(Exception error, bool cancelled, object userState) : base(error, cancelled, userState) { }
    }

    public class Register_OEMCompletedEventArgs : AsyncCompletedEventArgs
    {
        public Register_OEMCompletedEventArgs(Exception error, bool cancelled, object userState) : base(error, cancelled, userState) { }
    }

    public class ResetIsValidEmailCompletedEventArgs : AsyncCompletedEventArgs
    {
        public ResetIsValidEmailCompletedEventArgs(Exception error, bool cancelled, object userState) : base(error, cancelled, userState) { }
    }

    public class UpdateIsValidEmailCompletedEventArgs : AsyncCompletedEventArgs
    {
        public UpdateIsValidEmailCompletedEventArgs(Exception error, bool cancelled, object userState) : base(error, cancelled, userState) { }
    }

    public class ValidateEmailCompletedEventArgs : AsyncCompletedEventArgs
    {
        public ValidateEmailCompletedEventArgs(Exception error, bool cancelled, object userState) : base(error, cancelled, userState) { }
    }
}
