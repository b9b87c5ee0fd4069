namespace Galtarix.Eclipse.Toolkit
{
    /// <summary>
    /// Snapshot of the registration details, taken once at construction. The properties do no
    /// validation, and changes are not written back anywhere by this class.
    /// </summary>
    public class RegistrationState
    {
        string m_UserName;
        string m_Company;
        string m_Email;

        string m_DongleSN;
        string m_EclipseVersion;
        string m_VrsVersion;
        string m_Scanner;
        string m_OEMName;

        bool m_SendEmail;

        /// <summary>
        /// Initialize the registration state with default values where applicable.
        /// </summary>
        public RegistrationState()
        {
            // Fills the name, company, e-mail and send flag from the stored user identity.
            KAdminServices.GetUserIdent(out m_UserName,
                                        out m_Company,
                                        out m_Email,
                                        out m_SendEmail);

            // May be null or empty when no key serial is known. The dialog's completeness check
            // rejects that.
            DongleSN = ToolkitManager.HardwareKeySerialNumber;
            OEMName = ToolkitManager.ApplicationName;
            // Application.ProductVersion is the product version of the running executable, not of
            // this assembly.
            EclipseVersion = System.Windows.Forms.Application.ProductVersion;
            VrsVersion = Utils.GetVersionInfo();
            Scanner = KAdminServices.GetScannerID();
            // Overrides the flag that GetUserIdent just returned, so a new state always starts
            // with SendEmail true.
            m_SendEmail = true; // true means email registration should be sent by the client
        }

        /// <summary>
        /// The application users name.
        /// </summary>
        public string UserName
        {
            get { return m_UserName; }
            set { m_UserName = value; }
        }

        /// <summary>
        /// The application's registering company.
        /// </summary>
        public string Company
        {
            get { return m_Company; }
            set { m_Company = value; }
        }

        /// <summary>
        /// The application's registering email.
        /// </summary>
        public string Email
        {
            get { return m_Email; }
            set { m_Email = value; }
        }

        /// <summary>
        /// The application's dongle SN number.
        /// </summary>
        public string DongleSN
        {
            get { return m_DongleSN; }
            set { m_DongleSN = value; }
        }

        /// <summary>
        /// Eclipse's current version.
        /// </summary>
        public string EclipseVersion
        {
            get { return m_EclipseVersion; }
            set { m_EclipseVersion = value; }
        }

        /// <summary>
        /// VRS's current version.
        /// </summary>
        public string VrsVersion
        {
            get { return m_VrsVersion; }
            set { m_VrsVersion = value; }
        }

        /// <summary>
        /// The registering application's scanner id.
        /// </summary>
        public string Scanner
        {
            get { return m_Scanner; }
            set { m_Scanner = value; }
        }

        /// <summary>
        /// The registering application's OEM name.
        /// </summary>
        public string OEMName
        {
            get { return m_OEMName; }
            set { m_OEMName = value; }
        }

        /// <summary>
        /// Does the email get send by the client?
        /// </summary>
        public bool SendEmail
        {
            get { return m_SendEmail; }
            set { m_SendEmail = value; }
        }
    }
}
