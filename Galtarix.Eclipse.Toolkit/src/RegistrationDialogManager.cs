using System;
using System.Text.RegularExpressions;
using Galtarix.Eclipse.Toolkit.Controllers;
using Galtarix.Eclipse.Toolkit.ActivationServer;
using System.Windows.Forms;

namespace Galtarix.Eclipse.Toolkit
{
    /// <summary>
    /// Binds the registration fields and three buttons for the registration dialog. Validation and
    /// the server call read RegistrationState, not the Value of these settings; Load copies the
    /// state into the settings.
    /// </summary>
    public class RegistrationDialogManager : DialogManager
    {
        /// <summary>
        /// The registration state of your application.
        /// </summary>
        public RegistrationState RegistrationState;

        /// <summary>
        /// Your application's registered user's name.
        /// </summary>
        StringSetting m_UserName = new StringSetting(string.Empty);
        public StringSetting UserName
        {
            get { return m_UserName; }
        }

        /// <summary>
        /// Your application's registered company.
        /// </summary>
        StringSetting m_Company = new StringSetting(string.Empty);
        public StringSetting Company
        {
            get { return m_Company; }
        }

        /// <summary>
        /// Your application's registered email.
        /// </summary>
        StringSetting m_Email = new StringSetting(string.Empty);
        public StringSetting Email
        {
            get { return m_Email; }
        }

        /// <summary>
        /// The serial number for your application's dongle.
        /// </summary>
        StringSetting m_DongleSerialNumber = new StringSetting(string.Empty);
        public StringSetting DongleSerialNumber
        {
            get { return m_DongleSerialNumber; }
        }

        /// <summary>
        /// Eclipse's current version.
        /// </summary>
        StringSetting m_EclipseVersion = new StringSetting(string.Empty);
        public StringSetting EclipseVersion
        {
            get { return m_EclipseVersion; }
        }

        /// <summary>
        /// VRS's current version.
        /// </summary>
        StringSetting m_VrsVersion = new StringSetting(string.Empty);
        public StringSetting VrsVersion
        {
            get { return m_VrsVersion; }
        }

        /// <summary>
        /// The id number for your application's assigned scanner.
        /// </summary>
        StringSetting m_Scanner = new StringSetting(string.Empty);
        public StringSetting Scanner
        {
            get { return m_Scanner; }
        }

        /// <summary>
        /// A button that executes the process for registering the application to the activation server.
        /// </summary>
        ButtonController m_RegisterButton = new ButtonController();
        public ButtonController RegisterButton
        {
            get { return m_RegisterButton; }
        }

        /// <summary>
        /// A button that displays details on why your application should be registered.
        /// </summary>
        ButtonController m_WhyRegisterButton = new ButtonController();
        public ButtonController WhyRegisterButton
        {
            get { return m_WhyRegisterButton; }
        }

        /// <summary>
        /// A button that skips the registration process.
        /// </summary>
        ButtonController m_RemindLaterButton = new ButtonController();
        public ButtonController RemindLaterButton
        {
            get { return m_RemindLaterButton; }
        }

        /// <summary>
        /// A dialog manager to be used with registration control logic.
        /// </summary>
        public RegistrationDialogManager()
        {
            // Every field and button is registered inside this single DoInAction call.
            DoInAction(() =>
            {
                AddController(UserName);
                AddController(Company);
                AddController(Email);
                AddController(DongleSerialNumber);
                AddController(EclipseVersion);
                AddController(VrsVersion);
                AddController(Scanner);
                // Each button is registered with its handler, and the handler runs on any change
                // to that button. That is why each handler first checks Pushed.
                AddController(RegisterButton, RegisterButtonAction);
                AddController(WhyRegisterButton, WhyRegisterButtonAction);
                AddController(RemindLaterButton, RemindLaterButtonAction);
            });
        }

        /// <summary>
        /// Load this dialog to reflect the state of your application registration.
        /// </summary>
        /// <param name="state"></param>
        public void Load(RegistrationState state)
        {
            // Load must run before any button can be pushed. Every handler dereferences
            // RegistrationState, and a null state throws on the next line.
            RegistrationState = state;

            UserName.Value = RegistrationState.UserName;
            Company.Value = RegistrationState.Company;
            Email.Value = RegistrationState.Email;
            DongleSerialNumber.Value = RegistrationState.DongleSN;
            EclipseVersion.Value = RegistrationState.EclipseVersion;
            VrsVersion.Value = RegistrationState.VrsVersion;
            Scanner.Value = RegistrationState.Scanner;
        }

        /// <summary>
        /// Control logic for the register button's action.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void RegisterButtonAction(object sender, ChangedEventArgs e)
        {
            // Act only on the push itself, not on the other changes to the button that also raise
            // this handler.
            if (RegisterButton.Pushed)
            {
                // Order matters. The completeness check rejects a null or empty e-mail or DongleSN
                // before EmailValid and HardwareKeyValid see them, and Regex.IsMatch throws on
                // null. Short-circuiting means the user sees only the first failing check's
                // message.
                if (!RegistrationDataComplete() || !EmailValid() || !HardwareKeyValid())
                {
                    return; // Registration data invalid, do not proceed
                }

                // Store the user registration information in the registry for this computer
                KAdminServices.SetUserIdent(RegistrationState.UserName,
                                            RegistrationState.Company,
                                            RegistrationState.Email,
                                            RegistrationState.SendEmail);

                // The user ident and key serial are stored before the server is contacted. They
                // persist even when the ping or the registration fails.
                ToolkitManager.HardwareKeySerialNumber = RegistrationState.DongleSN;

                string strErrorMessage = string.Empty;
                // The caller's cursor is saved here and restored on every path before a message
                // box appears.
                Cursor currentCursor = Cursor.Current;
                Cursor.Current = Cursors.WaitCursor;

                // Ping makes up to three attempts with a one-second pause between them. It runs on
                // this thread, so the dialog can stay unresponsive for several seconds.
                if (!RegistrationUI.Ping(out strErrorMessage))
                {
                    Cursor.Current = currentCursor;

                    // Communications issue...
                    ToolkitMessageBox.Show(string.Format(Resources.RegistrationNoInternetConnectionError, strErrorMessage),
                                    string.Format(Resources.RegisterNoInternetCaption, RegistrationState.OEMName),
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Error);
                    
                    // NoInternet reflects only the most recent ping. It is cleared again as soon
                    // as a ping succeeds.
                    ToolkitManager.NoInternet = true; // No internet, set true
                    
                    return;
                }

                ToolkitManager.NoInternet = false; // We pinged with no problem, set false

                // Register this application with the Galtarix activation server.
                ActServer actServer = new ActServer();
                strErrorMessage = string.Empty;
                LicError retVal = actServer.RegisterVrsApp(RegistrationState.UserName,
                                                           RegistrationState.Email,
                                                           RegistrationState.Company,
                                                           RegistrationState.DongleSN,
                                                           RegistrationState.OEMName,
                                                           RegistrationState.EclipseVersion,
                                                           RegistrationState.VrsVersion,
                                                           RegistrationState.Scanner,
                                                           RegistrationState.OEMName,
                                                           out strErrorMessage);

                Cursor.Current = currentCursor;
                // Only LicError.OK counts as registered. Every other code falls through to
                // the error message, and DialogResult is left as it was.
                if (LicError.OK == retVal)
                {
                    // We are registered.
                    ToolkitManager.Registered = true;
                    ToolkitMessageBox.Show(string.Format(Resources.RegisteredSuccessfully,
                                                    ToolkitManager.ApplicationName),
                                    Resources.RegisteredSuccessfullyCaption);
                    // OK is set only after the server reports Success.
                    DialogResult = DialogResult.OK;
                    return;
                }

                // Registration wasn't successful...
                string strError = string.Format(Resources.RegistrationServerError,
                    retVal.ToString() + (string.IsNullOrEmpty(strErrorMessage) ? "" : "\n\n" + strErrorMessage));

                // The message holds the enum name of retVal. If the server returned text, that
                // text follows after a blank line.
                ToolkitMessageBox.Show(strError, Resources.RegistrationFailedCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Control logic for the why register button's action.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void WhyRegisterButtonAction(object sender, ChangedEventArgs e)
        {
            if (WhyRegisterButton.Pushed)
            {
                ToolkitMessageBox.Show(string.Format(Resources.WhyRegister, RegistrationState.OEMName),
                                string.Format(Resources.WhyRegisterCaption, RegistrationState.OEMName),
                                MessageBoxButtons.OK);

                // None keeps the registration dialog in place after the explanation is closed.
                DialogResult = DialogResult.None;
            }
        }

        /// <summary>
        /// Control logic for the remind later button's actions.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void RemindLaterButtonAction(object sender, ChangedEventArgs e)
        {
            if (RemindLaterButton.Pushed)
            {
                if (DialogResult.Yes == ToolkitMessageBox.Show(string.Format(Resources.SkipRegistration, RegistrationState.OEMName),
                                                        string.Format(Resources.SkipRegistrationCaption, RegistrationState.OEMName),
                                                        MessageBoxButtons.YesNo))
                {
                    // The nag time is recorded only when the user confirms skipping. Answering No
                    // leaves it unchanged and keeps the dialog.
                    ToolkitManager.LastRegistrationNagTime = DateTime.Now;
                    DialogResult = DialogResult.Cancel;
                }
                else
                {
                    DialogResult = DialogResult.None;
                }
            }
        }

        /// <summary>
        /// Checks that the required registration data has all the value it needs for a basic registration process.
        /// </summary>
        /// <returns></returns>
        bool RegistrationDataComplete()
        {
            // Both null and empty fail. Name, company and e-mail are checked before the key
            // serial, so only the first missing group is reported.
            var registrationDataComplete = false;

            if (string.IsNullOrEmpty(RegistrationState.UserName) ||
                string.IsNullOrEmpty(RegistrationState.Company) ||
                string.IsNullOrEmpty(RegistrationState.Email))
            {
                ToolkitMessageBox.Show(Resources.UserIdentificationIncompleteError,
                                Resources.UserIdentificationIncompleteCaption,
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
            }
            else if (string.IsNullOrEmpty(RegistrationState.DongleSN))
            {
                ToolkitMessageBox.Show(Resources.HardwareKeySNMissingError,
                                Resources.HardwareKeySNMissingCaption,
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
            }
            else
            {
                registrationDataComplete = true;
            }

            return registrationDataComplete;
        }

        /// <summary>
        /// Performs registration email validation.
        /// </summary>
        /// <returns>Valid email?</returns>
        bool EmailValid()
        {
            // The rules for a valid address live in ToolkitManager.EmailValid.
            if (ToolkitManager.EmailValid(RegistrationState.Email))
            {
                return true;
            }

            // Email address is invalid...
            ToolkitMessageBox.Show(Resources.EmailAddressInvalidError,
                            Resources.EmailAddressInvalidCaption,
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Error);
            return false;
        }

        /// <summary>
        /// Performs hardware key validation.
        /// </summary>
        /// <returns></returns>
        bool HardwareKeyValid()
        {
            // Requires exactly two ASCII letters followed by five digits, for example "AB12345".
            // "AB1234" and "AB123456" fail. In .NET, \d also matches non-ASCII Unicode digits, and
            // $ also matches before a single trailing newline.
            Regex hasFormat1 = new Regex("^[a-zA-Z]{2}\\d{5}$");

            // DongleSN is non-empty here because RegistrationDataComplete ran first.
            if(!hasFormat1.IsMatch(RegistrationState.DongleSN))
            {
                // The error resource receives Environment.NewLine as its {0} argument.
                ToolkitMessageBox.Show(string.Format(Resources.HardwareKeySNInvalidError, Environment.NewLine),
                                    Resources.HardwareKeySNInvalidCaption,
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Error);
                return false;
            }

            return true;
        }            
    }
}
