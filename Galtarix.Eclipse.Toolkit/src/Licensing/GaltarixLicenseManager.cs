/*
 * Manages the application's software license: it loads and saves a set of license records and the
 * current license from an XML file under the common application data folder. It tracks state
 * changes such as trial, grace period, activation and deactivation, and drives the related
 * dialogs. The file is guarded by a SHA-1 hash stored as the default value of a HKLM registry key.
 * Every save in UpdateHandler rewrites the file and then the hash, and Open re-checks both before
 * trusting the file. All license data lives in static fields shared with a single instance
 * returned by Open. Static installer entry points also set registry permissions, pre-check and
 * deactivate licenses on uninstall, and add or remove the automatic-license marker key.
 */
using Galtarix.Eclipse.Toolkit.ActivationServer;
using Galtarix.Eclipse.Toolkit.Pages;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.NetworkInformation;
using System.Security.AccessControl;
using System.Security.Cryptography;
using System.Security.Principal;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace Galtarix.Eclipse.Toolkit.Licensing
{
    /// <summary>
    /// Singleton license manager whose public properties all read the static current license. Open
    /// must run before any member that touches m_CurrentLicense or m_LicenseCollection, otherwise
    /// those fields may still be null.
    /// </summary>
    public class GaltarixLicenseManager : ISerialize
    {
        /// <summary>
        /// Minimum part-number length; ValidateLicenseStorage and ValidateProductCode reject
        /// shorter part numbers before taking their two-character prefix.
        /// </summary>
        private const int c_ExpressLicenseLength = 12;
        /// <summary>
        /// Length of a six-byte adapter address as formatted by FormatMachineId, for example
        /// "001A-2B3C-4D5E" has 14 characters; longer stored machine ids are accepted without
        /// matching an adapter.
        /// </summary>
        private const int c_MacAddressLength = 14;
        /// <summary>
        /// Composite format for diagnostic and activation text files; {0} is the base name, e.g.
        /// "Activate" gives "Activate.txt".
        /// </summary>
        private const string c_TextFileFormat = "{0}.txt";
        /// <summary>
        /// Placeholders are the common application data folder, the application name and the file
        /// base name, in that order; Open, the uninstall entry points and RemoveAutomaticLicenseKey
        /// all build m_LicensingFile from this format.
        /// </summary>
        private const string c_LicenseFileFormatXml = "{0}\\Galtarix\\{1} Licensing\\{2}.xml";
        /// <summary>
        /// HKLM key whose default value holds the license-file hash when
        /// ToolkitManager.UsingEvvoNor is set.
        /// </summary>
        private const string c_EvvoNorGuidKey = "SOFTWARE\\Classes\\CLSID\\{47B642BD-134D-4077-9E62-7CF47FF39555}";
        /// <summary>
        /// HKLM key whose default value holds the license-file hash for the other product variant;
        /// Open picks between this and the previous key.
        /// </summary>
        private const string c_GaltarixVRSServerGuidKey = "SOFTWARE\\Classes\\CLSID\\{31311ADC-69B9-49a7-8D99-5FD31DAA38CC}";
        /// <summary>
        /// HKLM key whose default value is an int: the hash code of the machine id written by
        /// InstallAutomaticLicenseKey and compared by CheckForAutomaticLicensing.
        /// </summary>
        private const string c_KXPAutomaticLicenseGuidKey = "SOFTWARE\\Classes\\CLSID\\{A28E2571-B110-49DE-87F5-0494804B53EF}";
        /// <summary>
        /// Token that every installer entry point requires as its first argument. It is also the
        /// fallback string hashed when no machine id can be found, so both sides of the
        /// automatic-license check hash the same text.
        /// </summary>
        private const string c_UninstallGuid = "387A05CE-7EA9-4378-84A3-A77B5FA40C30";

        /// <summary>
        /// License in effect, shared by every instance. It is replaced by Deserialize, Open and
        /// activation, and mutated in place by trial, grace and deactivation calls.
        /// </summary>
        private static ExpressLicense m_CurrentLicense;
        /// <summary>
        /// All stored license records, keyed by serial number. UpdateHandler is subscribed to its
        /// Update event and persists the file and hash.
        /// </summary>
        private static LicenseCollection m_LicenseCollection;

        /// <summary>
        /// True only when Open found the hash registry key with no value and no license file on a
        /// standalone, non-automatic install, and so started a trial period.
        /// </summary>
        public bool FirstLicenseManager { get { return m_bFirstLicenseManager; } }

        public string CurrentUserName{ get { return m_CurrentLicense.UserName; } }

        public string CurrentCompanyName{ get { return m_CurrentLicense.CompanyName; } }

        public string CurrentEmail{ get { return m_CurrentLicense.Email; } }

        public string CurrentPartNumber{ get { return m_CurrentLicense.PartNumber; } }

        public string CurrentSerialNumber{ get { return m_CurrentLicense.SerialNumber; } }

        public string CurrentProductCode{ get { return m_CurrentLicense.ProductCode; } }

        public string CurrentLicenseCode { get { return m_CurrentLicense.LicenseCode; } }

        public string CurrentDeactivationCode { get { return m_CurrentLicense.DeactivationCode; } }

        public int CurrentLicenseVersion { get { return m_CurrentLicense.LicenseVersion; } }

        public EclipseLicenseLevel CurrentLicenseLevel { get { return m_CurrentLicense.LicenseLevel; } }

        public TheLicenseState CurrentLicenseState { get { return m_CurrentLicense.LicenseState; } }

        public string CurrentMachineId { get { return m_CurrentLicense.MachineID; } }

        public string CurrentProductName { get { return m_CurrentLicense.ProductName; } }

        public string CurrentProductVersion { get { return m_CurrentLicense.ProductVersion; } }

        public string CurrentVrsVersion { get { return m_CurrentLicense.VrsVersion; } }

        public string CurrentScanner { get { return m_CurrentLicense.Scanner; } }

        public bool CurrentLicenseActivated { get { return (m_CurrentLicense.LicenseState == TheLicenseState.Activated); } }

        public bool CurrentLicenseDeactivated { get { return (m_CurrentLicense.LicenseState == TheLicenseState.Deactivated); } }

        /// <summary>
        /// Active means usable right now: activated, or still inside the grace period.
        /// </summary>
        public bool CurrentLicenseActive { get { return (CurrentLicenseActivated || InGracePeriod); } }

        /// <summary>
        /// In use also counts an expired grace period, so a license that once started activation
        /// stays in use until it is removed or deactivated.
        /// </summary>
        public bool CurrentLicenseInUse { get { return (CurrentLicenseActivated || InGracePeriod || GracePeriodExpired); } }

        public bool CurrentLicenseInError { get { return (m_CurrentLicense.LicenseState == TheLicenseState.Error); } }

        public bool CurrentLicenseAutomatic { get { return (m_CurrentLicense.LicenseState == TheLicenseState.Automatic); } }

        public bool InTrialPeriod { get { return (m_CurrentLicense.LicenseState == TheLicenseState.TrialPeriod); } }

        public bool InGracePeriod { get { return (m_CurrentLicense.LicenseState == TheLicenseState.GracePeriod); } }

        public bool GracePeriodExpired { get { return (m_CurrentLicense.LicenseState == TheLicenseState.ExpiredGrace); } }

        public bool InDemoMode { get { return m_CurrentLicense.LicenseLevel == EclipseLicenseLevel.Demo; } }

        /// <summary>
        /// True only for a demo-level license that is deactivated or in ExpiredTrial state and
        /// whose trial end time has passed; every other combination returns false.
        /// </summary>
        public bool TrialPeriodEnded
        {
            get
            {
                if ((CurrentLicenseDeactivated || m_CurrentLicense.LicenseState == TheLicenseState.ExpiredTrial) && InDemoMode)
                    return (DateTime.Now > m_CurrentLicense.TrialPeriodEnd);
                return false;
            }
        }

        /// <summary>
        /// Same pattern as TrialPeriodEnded, but for a demo-level license in ExpiredGrace or
        /// Removed state compared against the grace end time.
        /// </summary>
        public bool GracePeriodEnded
        {
            get
            {
                if ((GracePeriodExpired || m_CurrentLicense.LicenseState == TheLicenseState.Removed) && InDemoMode)
                    return (DateTime.Now > m_CurrentLicense.GracePeriodEnd);
                return false;
            }
        }

        /// <summary>
        /// Remaining days of the grace period when in grace, otherwise of the trial period. Reading
        /// it has side effects: a negative count saves the current license and raises
        /// LicenseStateChanged.
        /// </summary>
        public int DaysRemaining
        {
            get
            {
                int dayRemaining = (InGracePeriod) ? m_CurrentLicense.GracePeriodRemaining() : m_CurrentLicense.TrialPeriodRemaining();
                // A negative count means the period already ran out; the current license is saved
                // and listeners are told. The callers CheckTrialLicense and CheckGracePeriod then
                // move the state on.
                if (dayRemaining < 0)
                {
                    m_LicenseCollection.UpdateCollection(m_CurrentLicense);
                    CurrentLicenseStateChanged();
                }
                return dayRemaining;
            }
        }

        /// <summary>
        /// Raised with the current license as sender whenever activation, deactivation, expiry or
        /// removal changes it.
        /// </summary>
        public event LicenseStateChangeHandler LicenseStateChanged;

        /// <summary>
        /// Compares the installation type text exactly; any other value, such as a different case,
        /// counts as not standalone and blocks trial mode.
        /// </summary>
        private static bool StandaloneInstall { get { return Utils.GetInstallationType().Equals("STANDALONE"); } }

        /// <summary>
        /// Per-instance server client used by every activation, update and deactivation call on
        /// this instance.
        /// </summary>
        private ActivationServerInterface m_ActivationServer = new ActivationServerInterface();
        /// <summary>
        /// Marker keys under the same parent as c_KXPAutomaticLicenseGuidKey that
        /// RemoveAutomaticLicenseKey deletes when it finds them.
        /// </summary>
        private static List<string> c_ListOldAutoMaticLicenseGuiKeys = new List<string>()
            {
                "{4D333FDE-07E3-4bfc-8021-60C75B98C42F}", //Old Express-KXP
            };
        /// <summary>
        /// Single instance handed out by Open. Close and the uninstall entry points set it back to
        /// null; the uninstall entry points refuse to run while it is set.
        /// </summary>
        private static GaltarixLicenseManager TheOnlyLicenseManager = null;
        /// <summary>
        /// Full path of the license XML file; UpdateHandler and MakeHashCode read it, so it must be
        /// set before any save or hash.
        /// </summary>
        private static string m_LicensingFile = string.Empty;
        private static bool m_bFirstLicenseManager = false;
        /// <summary>
        /// Registry key holding the file hash; set by Open or an installer entry point before
        /// VerifyHashCode or UpdateHandler use it.
        /// </summary>
        private static string m_GaltarixGuidKey = string.Empty;
        /// <summary>
        /// Serializes the periodic license checks and scanner queries so that two threads cannot
        /// expire or re-show the same license at once.
        /// </summary>
        private static object m_Lock = new object();
        /// <summary>
        /// Scanner level from the last refused scanner request; GetScannerLicense compares against
        /// it to avoid repeating the same warning.
        /// </summary>
        private static EclipseLicenseLevel m_ScannerLevel = EclipseLicenseLevel.Demo;
        /// <summary>
        /// Current license level at the last refused scanner request, paired with m_ScannerLevel.
        /// </summary>
        private static EclipseLicenseLevel m_LicenseLevel = EclipseLicenseLevel.Demo;

        /// <summary>
        /// Leaves the static state untouched; Deserialize fills the collection and current license
        /// when the file is read.
        /// </summary>
        public GaltarixLicenseManager()
        {
        }

        /// <summary>
        /// Starts a fresh license store holding one new license in the given state. The store is
        /// subscribed to UpdateHandler so that the callers' following UpdateCollection writes the
        /// file and hash.
        /// </summary>
        protected GaltarixLicenseManager(TheLicenseState licenseState)
        {
            m_LicenseCollection = new LicenseCollection();
            m_LicenseCollection.Update += UpdateHandler;
            m_CurrentLicense = new ExpressLicense(licenseState);
        }

        /// <summary>
        /// Reports whether the automatic-license marker key matches this machine. It returns false
        /// without touching the registry when the state is already Automatic or Activated, and also
        /// when the marker key is absent.
        /// </summary>
        private static bool CheckForAutomaticLicensing(TheLicenseState licenseState)
        {
            bool isAutomatic = false;
            if (!licenseState.Equals(TheLicenseState.Automatic) && !licenseState.Equals(TheLicenseState.Activated))
            {
                using (RegistryKey rKey = Registry.LocalMachine.OpenSubKey(c_KXPAutomaticLicenseGuidKey))
                {
                    if (rKey != null)
                    {
                        // The stored value is cast to int, matching what
                        // InstallAutomaticLicenseKey writes with SetValue of an int.
                        int iKeyValue = (int)rKey.GetValue(string.Empty);
                        // Passing false makes GetMachineId take a single pass with no dialog, so
                        // this check never prompts the user.
                        string machineId = GetMachineId(false);
                        if (string.IsNullOrEmpty(machineId))
                            machineId = c_UninstallGuid;
                        // Equal hash codes mean the marker was written for the same machine id, or
                        // for c_UninstallGuid when neither side found an adapter.
                        isAutomatic = iKeyValue.Equals(machineId.GetHashCode());
                    }
                }
            }
            return isAutomatic;
        }

        /// <summary>
        /// Returns the singleton, building it on the first call. With a license file it
        /// deserializes, validates and may convert to automatic. It falls back to a fresh Inactive,
        /// Error or Automatic license when validation fails. Without a file it decides between
        /// trial, inactive and automatic from the hash registry key. bDongleInUse only suppresses
        /// the evaluation-cancelled message box.
        /// </summary>
        public static GaltarixLicenseManager Open(bool bDongleInUse)
        {
            if (TheOnlyLicenseManager is null)
            {
                // The hash key and file path must be set first, because the later validation and
                // every save read them.
                m_GaltarixGuidKey = ToolkitManager.UsingEvvoNor ? c_EvvoNorGuidKey : c_GaltarixVRSServerGuidKey;
                m_LicensingFile = string.Format(c_LicenseFileFormatXml, Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), ToolkitManager.ApplicationName, "GaltarixLicenseManager");
                if (!Directory.Exists(Path.GetDirectoryName(m_LicensingFile)))
                {
                    // The licensing folder is created hidden the first time; later calls see it
                    // existing and skip this.
                    DirectoryInfo directoryInfo = Directory.CreateDirectory(Path.GetDirectoryName(m_LicensingFile));
                    directoryInfo.Attributes |= FileAttributes.Hidden;
                }
                if (File.Exists(m_LicensingFile))
                {
                    bool bValid = true;
                    try
                    {
                        // Deserialize replaces the static collection and current license. The
                        // handler is attached only after a successful read, because a failed read
                        // leaves no collection to attach to.
                        TheOnlyLicenseManager = TextDeserializer.ReadFile<GaltarixLicenseManager>(m_LicensingFile, "GaltarixLicenseManager");
                        m_LicenseCollection.Update += UpdateHandler;
                    }
                    catch (Exception)
                    {
                        bValid = false; // continue
                    }
                    // A file that could not be parsed counts as invalid storage without running
                    // the hash and field checks.
                    LicenseValidationError validationError = (bValid) ? ValidateLicenseStorage() : LicenseValidationError.LicenseStorageInvalid;
                    bool isAutomatic = (bValid) ? CheckForAutomaticLicensing(TheOnlyLicenseManager.CurrentLicenseState) : false;
                    if (validationError.Equals(LicenseValidationError.NoError))
                    {
                        // A valid license that now matches the automatic marker is converted in
                        // place and saved immediately.
                        if (isAutomatic)
                        {
                            m_CurrentLicense.ConvertLicenseToAutomatic();
                            m_LicenseCollection.UpdateCollection(m_CurrentLicense);
                        }
                    }
                    else
                    {
                        // leave a copy of the license file for diagnosis
                        string reselFileName = Path.Combine(ToolkitManager.ApplicationDataDirectory, string.Format(c_TextFileFormat, "EvvoNorLicenseFile"));
                        // Overwrites any earlier diagnostic copy, so only the latest rejected file
                        // is kept.
                        File.Copy(m_LicensingFile, reselFileName, true);
                        // Evaluation cancelled means a trial license on a non-standalone install.
                        // It gets its own message and caption and is skipped when a dongle is in
                        // use or licensing is automatic.
                        if (validationError is LicenseValidationError.EvalModeCancelled)
                        {
                            if (!bDongleInUse && !isAutomatic)
                                ToolkitMessageBox.Show(ToolkitManager.GetEnumString(validationError), string.Format(Resources.EvaluationExpiredCaption, ToolkitManager.ApplicationName), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            ToolkitManager.LogAppend(ToolkitManager.GetEnumString(validationError));
                        }
                        else
                        {
                            if (!isAutomatic)
                                ToolkitMessageBox.Show(string.Format(Resources.SoftwareLicenseInvalidInformation, Resources.DemoLicenseCreated, ToolkitManager.GetEnumString(validationError)), Resources.LicenseErrorCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            ToolkitManager.LogAppend(string.Format(Resources.SoftwareLicenseInvalidInformation, Resources.DemoLicenseCreated, ToolkitManager.GetEnumString(validationError)));
                        }
                        // When the file parsed, the stored collection is kept and only the current
                        // license is replaced. A missing hash key gives an Error license so the
                        // welcome dialog offers repair; any other failure gives Inactive.
                        if (bValid)
                        {
                            if (isAutomatic)
                                m_CurrentLicense = new ExpressLicense(TheLicenseState.Automatic);
                            else
                                m_CurrentLicense = (validationError == LicenseValidationError.LicenseStorageMissing) ? new ExpressLicense(TheLicenseState.Error) : new ExpressLicense(TheLicenseState.Inactive);
                        }
                        else
                        {
                            // When the file could not be parsed, a whole new store is built
                            // through the protected constructor, which also subscribes
                            // UpdateHandler.
                            if (isAutomatic)
                                TheOnlyLicenseManager = new GaltarixLicenseManager(TheLicenseState.Automatic);
                            else
                                TheOnlyLicenseManager = new GaltarixLicenseManager(TheLicenseState.Inactive);
                        }
                        // Saving here rewrites the file and stores a new hash, so the next Open
                        // validates cleanly against the replacement license.
                        m_LicenseCollection.UpdateCollection(m_CurrentLicense);
                    }
                }
                else
                {
                    // No license file: the starting state is Inactive unless the hash key and
                    // automatic marker say otherwise.
                    TheLicenseState licenseState = TheLicenseState.Inactive;
                    bool isAutomatic = CheckForAutomaticLicensing(licenseState);
                    RegistryKey rKey = Registry.LocalMachine.OpenSubKey(m_GaltarixGuidKey);
                    if (rKey != null)
                    {
                        // A key present with no value is the state a fresh install leaves, before
                        // any save has stored a hash.
                        byte[] storedHash = (byte[])rKey.GetValue(string.Empty);
                        rKey.Close();
                        if (storedHash is null)
                        {
                            // Automatic wins. Otherwise a standalone install starts a trial and
                            // records that this is the first manager; a non-standalone install
                            // stays Inactive.
                            if (isAutomatic)
                                licenseState = TheLicenseState.Automatic;
                            else
                                // no file but registry key there; this should never happen
                                if (StandaloneInstall)
                            {
                                licenseState = TheLicenseState.TrialPeriod;
                                m_bFirstLicenseManager = true;
                            }
                            else
                                licenseState = TheLicenseState.Inactive;
                        }
                        else
                        {
                            // A stored hash without its file means the file was deleted after a
                            // save; the user is told unless licensing is automatic, and the event
                            // is always logged.
                            if (!isAutomatic)
                            {
                                ToolkitMessageBox.Show(string.Format(Resources.SoftwareLicenseInvalidInformation, Resources.DemoLicenseCreated, ToolkitManager.GetEnumString(LicenseValidationError.LicenseStorageRemoved)), Resources.LicenseErrorCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                            ToolkitManager.LogAppend(string.Format(Resources.SoftwareLicenseInvalidInformation, Resources.DemoLicenseCreated, ToolkitManager.GetEnumString(LicenseValidationError.LicenseStorageRemoved)));
                            licenseState = (isAutomatic) ? TheLicenseState.Automatic : TheLicenseState.Inactive;
                        }
                        TheOnlyLicenseManager = new GaltarixLicenseManager(licenseState);
                        m_LicenseCollection.UpdateCollection(m_CurrentLicense);
                    }
                    else
                    {
                        // Neither file nor hash key exists, which is reported as missing storage
                        // before falling back to an Inactive or Automatic license.
                        if (!isAutomatic)
                        {
                            ToolkitMessageBox.Show(string.Format(Resources.SoftwareLicenseInvalidInformation, Resources.DemoLicenseCreated, ToolkitManager.GetEnumString(LicenseValidationError.LicenseStorageMissing)), Resources.LicenseErrorCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        ToolkitManager.LogAppend(string.Format(Resources.SoftwareLicenseInvalidInformation, Resources.DemoLicenseCreated, ToolkitManager.GetEnumString(LicenseValidationError.LicenseStorageMissing)));
                        licenseState = (isAutomatic) ? TheLicenseState.Automatic : TheLicenseState.Inactive;
                        TheOnlyLicenseManager = new GaltarixLicenseManager(licenseState);
                        m_LicenseCollection.UpdateCollection(m_CurrentLicense);
                    }
                }
            }
            // Later calls return the same instance without re-reading the file, until Close clears
            // it.
            return TheOnlyLicenseManager;
        }

        /// <summary>
        /// Saves the current license one last time and detaches the save handler before dropping
        /// the singleton. The static license fields keep their values, so a later Open starts from
        /// them only after re-reading the file.
        /// </summary>
        public void Close()
        {
            if (TheOnlyLicenseManager != null)
            {
                m_LicenseCollection.UpdateCollection(m_CurrentLicense);
                m_LicenseCollection.Update -= UpdateHandler;
            }
            TheOnlyLicenseManager = null;
        }

        /// <summary>
        /// Formats the adapter's address as upper-case hex with a dash after every second byte
        /// except the last. Six bytes 00 1A 2B 3C 4D 5E give "001A-2B3C-4D5E"; an address with no
        /// bytes gives an empty string.
        /// </summary>
        private static string FormatMachineId(NetworkInterface adapter)
        {
            PhysicalAddress pAddress = adapter.GetPhysicalAddress();
            byte[] aBytes = pAddress.GetAddressBytes();
            int iLen = aBytes.Length;
            StringBuilder macAddressString = new StringBuilder();
            for (int iIndex = 0; iIndex < iLen; iIndex++)
            {
                macAddressString.Append(aBytes[iIndex].ToString("X2"));
                // A dash goes after odd indexes 1 and 3 but not after the final byte at index 5,
                // which yields three four-digit groups.
                if (iIndex < iLen - 1 && iIndex % 2 == 1)
                    macAddressString.Append("-");
            }
            return macAddressString.ToString().ToUpperInvariant();
        }

        /// <summary>
        /// Confirms the current license's machine id belongs to this computer. It matches any
        /// adapter's formatted address, or accepts any id longer than a formatted address, such as
        /// a 36-character GUID from GetMachineId. Otherwise it lets the user retry until Cancel,
        /// which returns false.
        /// </summary>
        private static bool ValidateMachineId()
        {
            do
            {
                // Adapters are enumerated again on each retry so that a network card enabled while
                // the dialog was open can match.
                NetworkInterface[] adapters = NetworkInterface.GetAllNetworkInterfaces();
                foreach (NetworkInterface adapter in adapters)
                {
                    if (m_CurrentLicense.MachineID.Equals(FormatMachineId(adapter)))
                        return true;
                }
                if (m_CurrentLicense.MachineID.Length > c_MacAddressLength)
                    return true;
            }
            while (DialogResult.Cancel != ToolkitMessageBox.Show(string.Format(Resources.MachineIdVerificationError, ToolkitManager.ApplicationName), Resources.LicenseErrorCaption, MessageBoxButtons.RetryCancel, MessageBoxIcon.Error));
            return false;
        }

        /// <summary>
        /// Computes the SHA-1 digest of the license file's current bytes, 20 bytes long. On any
        /// failure it shows a diagnostic message and rethrows, so callers see the original
        /// exception.
        /// </summary>
        private static byte[] MakeHashCode()
        {
            try
            {
                HashAlgorithm hashObject = new SHA1CryptoServiceProvider();
                FileStream fs = new FileStream(m_LicensingFile, FileMode.Open);
                byte[] arrFileHash = hashObject.ComputeHash(fs);
                fs.Close();
                return arrFileHash;
            }
            catch (Exception e)
            {
                ToolkitMessageBox.Show("An unexpected exception was thrown while accessing the licensing file.\n"
                                        + "Please make a copy of <common application data>\\Galtarix\\Galtarix Express Licensing\\LicenseManager.xml"
                                        + " for diagnosic use.\n"
                                        + "Exception: " + e.GetType().Name + "\n"
                                        + "Message: " + e.Message, "Galtarix Express");
                throw;
            }
        }

        /// <summary>
        /// Compares the stored registry hash with a fresh hash of the license file byte by byte.
        /// The result is NoError on an exact match, LicenseStorageMissing when the key is absent,
        /// and LicenseStorageInvalid when the value is null or differs.
        /// </summary>
        private static LicenseValidationError VerifyHashCode() // is also used in uninstall
        {
            RegistryKey rKey = Registry.LocalMachine.OpenSubKey(m_GaltarixGuidKey);
            LicenseValidationError validationError = LicenseValidationError.LicenseStorageInvalid;
            if (rKey != null)
            {
                byte[] storedHash = (byte[])rKey.GetValue(string.Empty);
                rKey.Close();
                if (storedHash != null)
                {
                    byte[] fileHash = MakeHashCode();
                    // Equal lengths are compared element by element; the loop stops at the first
                    // differing byte, so any mismatch leaves index short of the length.
                    if (fileHash.Length == storedHash.Length)
                    {
                        int index = 0;
                        while (index < fileHash.Length && fileHash[index] == storedHash[index])
                            index++;
                        if (index == fileHash.Length)
                            validationError = LicenseValidationError.NoError;
                    }
                    else // 64-bit vs 32-bit (Galtarix Express 6.6 and prior)
                    {
                        // A hash of another length is accepted and the storage is saved again, so
                        // UpdateHandler replaces the stored value with a fresh 20-byte hash.
                        m_LicenseCollection.UpdateCollection(null);
                        validationError = LicenseValidationError.NoError;
                    }
                }
            }
            else
            {
                validationError = LicenseValidationError.LicenseStorageMissing;
            }
            return validationError;
        }
        /// <summary>
        /// Runs the hash check, then field checks that depend on the license state, and returns the
        /// first error found. States other than Activated and TrialPeriod only need a matching
        /// hash.
        /// </summary>
        private static LicenseValidationError ValidateLicenseStorage()
        {
            LicenseValidationError validationError = VerifyHashCode();
            if (validationError is LicenseValidationError.NoError)
            {
                // Recorded whenever the hash is good: the clock counts as set back when now is
                // earlier than the last save time stamped by UpdateHandler.
                m_CurrentLicense.ClockSetBack = DateTime.Now < m_CurrentLicense.TimeLastSaved;
                if (m_CurrentLicense.LicenseState == TheLicenseState.Activated)
                {
                    // The order matters: the emptiness checks come before the length check, and
                    // that comes before Substring(0, 2), so the prefix test never runs on a short
                    // or null part number. The machine id check, which can open a dialog, runs
                    // only after the cheap checks pass.
                    if (string.IsNullOrEmpty(m_CurrentLicense.PartNumber))
                        validationError = LicenseValidationError.PartNumberEmpty;
                    else if (string.IsNullOrEmpty(m_CurrentLicense.SerialNumber))
                        validationError = LicenseValidationError.SerialNumberEmpty;
                    else if (string.IsNullOrEmpty(m_CurrentLicense.ProductCode))
                        validationError = LicenseValidationError.ProductCodeEmpty;
                    else if (string.IsNullOrEmpty(m_CurrentLicense.LicenseCode))
                        validationError = LicenseValidationError.LicenseCodeEmpty;
                    else if (string.IsNullOrEmpty(m_CurrentLicense.MachineID))
                        validationError = LicenseValidationError.MachineIdEmpty;
                    else if (m_CurrentLicense.PartNumber.Length < c_ExpressLicenseLength)
                        validationError = LicenseValidationError.PartNumberInvalidLength;
                    else if ((ToolkitManager.UsingEvvoNor && m_CurrentLicense.PartNumber.Substring(0, 2) != "KX") ||
                             (ToolkitManager.UsingVrsServer && m_CurrentLicense.PartNumber.Substring(0, 2) != "KS"))
                    {
                        validationError = LicenseValidationError.PartNumberInvalidProduct;
                    }
                    else if (m_CurrentLicense.GetVersionFromPartNumber(m_CurrentLicense.PartNumber) != 1)
                        validationError = LicenseValidationError.PartNumberInvalidVersion;
                    else if (!ValidateMachineId())
                        validationError = LicenseValidationError.MachineIdInvalid;
                    else if (LicenseCodeDeactivated(m_CurrentLicense.LicenseCode))
                        validationError = LicenseValidationError.LicenseCodeDeactivated;
                    else if (!m_CurrentLicense.ProductCode.Equals(KAdminServices.GetProductCode(m_CurrentLicense.PartNumber, m_CurrentLicense.SerialNumber)))
                        validationError = LicenseValidationError.ProductCodeInvalid;
                    else if (!KAdminServices.CheckLicenseCode(m_CurrentLicense.ProductCode,m_CurrentLicense.MachineID,m_CurrentLicense.LicenseCode))
                        validationError = LicenseValidationError.LicenseCodeInvalid;
                }
                else if (m_CurrentLicense.LicenseState == TheLicenseState.TrialPeriod)
                {
                    // A trial license must belong to this machine, carry the fixed serial
                    // "TrialLicense", be Evaluation level at version 0, and sit on a standalone
                    // install. Failing only the last check gives EvalModeCancelled, which Open
                    // reports differently.
                    if (!ValidateMachineId())
                        validationError = LicenseValidationError.MachineIdInvalid;
                    else if (string.IsNullOrEmpty(m_CurrentLicense.SerialNumber))
                        validationError = LicenseValidationError.SerialNumberEmpty;
                    else if (!m_CurrentLicense.SerialNumber.Equals("TrialLicense"))
                        validationError = LicenseValidationError.SerialNumberInvalid;
                    else if (m_CurrentLicense.LicenseLevel != EclipseLicenseLevel.Evaluation)
                        validationError = LicenseValidationError.LicenseLevelInvalid;
                    else if (m_CurrentLicense.LicenseVersion != 0)
                        validationError = LicenseValidationError.LicenseVersionInvalid;
                    else if (!StandaloneInstall)
                        validationError = LicenseValidationError.EvalModeCancelled;
                }
            }
            return validationError;
        }

        /// <summary>
        /// Looks up the first stored record with this license code and returns whether it is
        /// Deactivated; a code not in the collection counts as not deactivated.
        /// </summary>
        private static bool LicenseCodeDeactivated(string licenseCode)
        {
            foreach (ExpressLicense license in m_LicenseCollection)
            {
                if (license.LicenseCode.Equals(licenseCode))
                    return (license.LicenseState == TheLicenseState.Deactivated);
            }
            return false;
        }
        /// <summary>
        /// Appends a report of host name and every adapter's details to a diagnostic text file. It
        /// does nothing when the application data directory is missing, and writes a one-line note
        /// for a null or empty adapter list.
        /// </summary>
        private static void WriteNetworkInterface(NetworkInterface[] adapters)
        {
            if (Directory.Exists(ToolkitManager.ApplicationDataDirectory))
            {
                IPGlobalProperties thisComputer = IPGlobalProperties.GetIPGlobalProperties();
                string fileName = Path.Combine(ToolkitManager.ApplicationDataDirectory, string.Format(c_TextFileFormat, "NetworkInterface"));
                using (StreamWriter sw = new StreamWriter(fileName, true))
                {
                    sw.WriteLine();
                    sw.WriteLine("Interface information for {0}.{1}", thisComputer.HostName, thisComputer.DomainName);
                    sw.WriteLine();
                    if (adapters is null)
                    {
                        sw.WriteLine("Network is not available.");
                        sw.WriteLine();
                        return;
                    }
                    if (adapters.Length < 1)
                    {
                        sw.WriteLine("No network interfaces found.");
                        sw.WriteLine();
                        return;
                    }
                    sw.WriteLine("  Number of interfaces .................... : {0}", adapters.Length);
                    sw.WriteLine();
                    foreach (NetworkInterface adapter in adapters)
                    {
                        IPInterfaceProperties adapterProperties = adapter.GetIPProperties();
                        sw.WriteLine();
                        sw.WriteLine(adapter.Description);
                        // Underlines the adapter description with '=' to the same length.
                        sw.WriteLine(string.Empty.PadLeft(adapter.Description.Length, '='));
                        sw.WriteLine("  Name .................................... : {0}", adapter.Name);
                        sw.WriteLine("  Id ...................................... : {0}", adapter.Id);
                        sw.WriteLine("  Operational status ...................... : {0}", adapter.OperationalStatus);
                        sw.WriteLine("  Interface type .......................... : {0}", adapter.NetworkInterfaceType);
                        sw.WriteLine("  Supports ................................ : {0}", adapter.Supports(NetworkInterfaceComponent.IPv6) ? "IPv6" : "IPv4");
                        sw.Write("  Physical address ........................ : ");
                        sw.WriteLine(FormatMachineId(adapter));
                        sw.WriteLine();
                    }
                }
            }
        }

        /// <summary>
        /// Overwrites fileName with a labelled dump of the current license fields for manual
        /// activation or deactivation. Resource label strings take a tab as argument 0 and the
        /// value as argument 1. The version and scanner lines are left out for the VRS server
        /// variant, and the deactivation code line appears only when one is given.
        /// </summary>
        private void GenerateFile(string fileName, string header, string deactivationCode, string webInstructions, string webSite)
        {
            using (StreamWriter outputFile = new StreamWriter(fileName, false))
            {
                outputFile.WriteLine(header);
                outputFile.WriteLine();
                outputFile.WriteLine(string.Format(Resources.FileLabel_UserName, '\t', Utils.c_LRM + CurrentUserName));
                outputFile.WriteLine(string.Format(Resources.FileLabel_CompanyName, '\t', Utils.c_LRM + CurrentCompanyName));
                outputFile.WriteLine(string.Format(Resources.FileLabel_Email, '\t', Utils.c_LRM + CurrentEmail));
                outputFile.WriteLine(string.Format(Resources.FileLabel_PartNumber, '\t', Utils.c_LRM + CurrentPartNumber));
                outputFile.WriteLine(string.Format(Resources.FileLabel_SerialNumber, '\t', Utils.c_LRM + CurrentSerialNumber));
                outputFile.WriteLine(string.Format(Resources.FileLabel_ProductCode, '\t', Utils.c_LRM + CurrentProductCode));
                outputFile.WriteLine(string.Format(Resources.FileLabel_MachineID, '\t', Utils.c_LRM + CurrentMachineId));
                outputFile.WriteLine(string.Format(Resources.FileLabel_ProductVersion, '\t', Utils.c_LRM + CurrentProductVersion));
                if (!ToolkitManager.UsingVrsServer)
                {
                    outputFile.WriteLine(string.Format(Resources.FileLabel_VrsVersion, '\t', Utils.c_LRM + CurrentVrsVersion));
                    outputFile.WriteLine(string.Format(Resources.FileLabel_Scanner, '\t', Utils.c_LRM + CurrentScanner));
                }
                if (!string.IsNullOrEmpty(deactivationCode))
                {
                    outputFile.WriteLine();
                    outputFile.WriteLine(string.Format(Resources.FileLabel_DeactivationCode, '\t', Utils.c_LRM + deactivationCode));
                }
                outputFile.WriteLine();
                outputFile.WriteLine(Resources.HeaderWebInstructions);
                outputFile.WriteLine();
                outputFile.WriteLine(webInstructions);
                outputFile.WriteLine();
                // This overload treats webSite as a composite format string with a tab as argument
                // 0, so any {0} in the resource becomes a tab.
                outputFile.WriteLine(webSite, '\t');
            }
        }

        /// <summary>
        /// Shows the welcome dialog until a result ends it. Yes opens activation and returns true,
        /// and any result other than Yes or No returns true. No with a hardware key already present
        /// returns false. No without a key re-reads the key level and shows the dialog again while
        /// it is still Demo or lower; a key found there returns false and hands the level back
        /// through hardwareKey.
        /// </summary>
        private bool DisplayWelcomeDialog(WelcomeState welcomeState, ref EclipseLicenseLevel hardwareKey)
        {
            do
            {
                // The reminder interval is reset and saved before each showing, so the next
                // reminder counts from now.
                UpdateReminderDays(ToolkitManager.ApplicationReminderDays);
                WelcomeDialogManager wdManager = new WelcomeDialogManager();
                wdManager.Load(welcomeState);
                Form welcomeDialog = ToolkitManager.CreateWelcomeDialog(wdManager);
                // The dialog is owned by the current control when there is one, so it stays in
                // front of that window.
                DialogResult dlgResult = (ToolkitManager.CurrentControl != null) ? welcomeDialog.ShowDialog(ToolkitManager.CurrentControl) : welcomeDialog.ShowDialog();
                if (dlgResult == DialogResult.Yes)
                {
                    ActivationUI.DisplayActivationDialog(true);
                    return true;
                }
                if (dlgResult == DialogResult.No)
                {
                    if (welcomeState.HardwareKeyInserted)
                        return false;
                    hardwareKey = EclipseLicensing.GetLicense;
                }
                else
                    return true;
            }
            while (hardwareKey <= EclipseLicenseLevel.Demo);
            return false;
        }

        /// <summary>
        /// Removes every InProcess record and saves once if any were removed. Serial numbers are
        /// gathered first because removing while enumerating the collection is not allowed.
        /// </summary>
        private void RemoveInProcessEntries()
        {
            List<string> removeList = new List<string>();
            foreach (ExpressLicense license in m_LicenseCollection)
            {
                if (license.LicenseState == TheLicenseState.InProcess)
                    removeList.Add(license.SerialNumber);
            }
            foreach (string serialNumber in removeList)
            {
                m_LicenseCollection.Remove(serialNumber);
            }
            if (removeList.Count > 0)
                m_LicenseCollection.UpdateCollection(null);
        }

        /// <summary>
        /// Save handler for the license collection. A non-null license replaces any record with the
        /// same serial number, so each serial appears at most once, and gets a new save time. Then
        /// the whole manager is serialized to the file and the file's hash is written to the
        /// registry. A null license only rewrites file and hash.
        /// </summary>
        private static void UpdateHandler(object sender, LicenseUpdateEventArgs e)
        {
            ExpressLicense newLicense = e.expressLicense;
            if (newLicense != null)
            {
                string serialNumber = newLicense.SerialNumber;
                if (m_LicenseCollection.Contains(serialNumber))
                    m_LicenseCollection.Remove(serialNumber);
                // This time stamp is what ValidateLicenseStorage compares with the clock to set
                // ClockSetBack on the next load.
                newLicense.TimeLastSaved = DateTime.Now;
                m_LicenseCollection.Add(newLicense);
            }

            // write license storage file
            TextSerializer.WriteFile(m_LicensingFile, "GaltarixLicenseManager", TheOnlyLicenseManager);
            // The hash must be computed after the file is written so that the two match. If the
            // key is missing, no hash is stored and the next Open reports missing storage.
            RegistryKey rKey = Registry.LocalMachine.OpenSubKey(m_GaltarixGuidKey, RegistryKeyPermissionCheck.ReadWriteSubTree);
            if (rKey != null)
            {
                rKey.SetValue(string.Empty, MakeHashCode());
                rKey.Close();
            }
        }

        /// <summary>
        /// Raises LicenseStateChanged with the current license as sender when anyone is subscribed.
        /// </summary>
        private void CurrentLicenseStateChanged()
        {
            if (LicenseStateChanged != null)
                LicenseStateChanged(m_CurrentLicense, EventArgs.Empty);
        }

        /// <summary>
        /// Fills the welcome dialog text for the given state and shows it through the private
        /// overload. New and TrialPeriod get evaluation wording, Error gets repair and demo
        /// wording, and every other state gets demo wording. startScan hides the hardware-key hint
        /// in the EvvoNor variant, and a key level above Demo is treated as already inserted.
        /// </summary>
        public bool DisplayWelcomeDialog(TheLicenseState licenseState, ref EclipseLicenseLevel hardwareKey, bool startScan)
        {
            WelcomeState welcomeState = new WelcomeState();
            welcomeState.Activate = string.Format(Resources.WelcomeDialog_ClickActivate, CurrentProductName);
            welcomeState.EvalDemoButton = Resources.ButtonText_Evaluation;
            welcomeState.LicenseState = licenseState;
            // Reading DaysRemaining here can itself save the license and raise LicenseStateChanged
            // when the period is over.
            welcomeState.RemainingDays = DaysRemaining;
            welcomeState.HardwareKeyInserted = hardwareKey > EclipseLicenseLevel.Demo;
            switch (licenseState)
            {
                // New and TrialPeriod share one branch; the days text and caption come from the
                // configured trial length.
                case TheLicenseState.New:
                case TheLicenseState.TrialPeriod:
                    welcomeState.Evaluation = string.Format(Resources.WelcomeDialog_EvaluationReminder, ToolkitManager.ApplicationTrialPeriod);
                    welcomeState.EvalDemo = string.Format(Resources.WelcomeDialog_EvaluationStart, CurrentProductName);
                    welcomeState.Caption = string.Format(Resources.WelcomeDialog_EvaluationStartedCaption, CurrentProductName);
                    if (ToolkitManager.UsingEvvoNor)
                    {
                        welcomeState.Welcome = string.Format(Resources.WelcomeDialog_EvaluationStarted, CurrentProductName);
                        welcomeState.HardwareKey = (startScan) ? string.Empty : Resources.WelcomeDialog_HardwareKey;
                    }
                    else if (ToolkitManager.UsingVrsServer)
                    {
                        welcomeState.Welcome = string.Format(Resources.WelcomeDialog_EvaluationStarted_VRSServer, CurrentProductName);
                    }
                    break;
                // Error, which Open sets when the hash key is missing, replaces the activate text
                // with repair wording while the other texts match demo mode.
                case TheLicenseState.Error:
                    welcomeState.Evaluation = string.Format(Resources.WelcomeDialog_EvaluationExpired, ToolkitManager.ApplicationTrialPeriod);
                    welcomeState.Activate = string.Format(Resources.WelcomeDialog_RepairInstallation, CurrentProductName);
                    welcomeState.EvalDemo = string.Format(Resources.WelcomeDialog_Demo, CurrentProductName);
                    welcomeState.Caption = string.Format(Resources.WelcomeDialog_DemoModeCaption, CurrentProductName);
                    welcomeState.EvalDemoButton = Resources.ButtonText_Demo;
                    if (ToolkitManager.UsingEvvoNor)
                    {
                        welcomeState.Welcome = string.Format(Resources.WelcomeDialog_DemoMode, CurrentProductName);
                        welcomeState.HardwareKey = (startScan) ? string.Empty : Resources.WelcomeDialog_HardwareKey;
                    }
                    else if (ToolkitManager.UsingVrsServer)
                    {
                        welcomeState.Welcome = string.Format(Resources.WelcomeDialog_DemoMode_VRSServer, CurrentProductName);
                    }
                    break;
                case TheLicenseState.Deactivated:
                default:
                    welcomeState.Evaluation = string.Format(Resources.WelcomeDialog_EvaluationExpired, ToolkitManager.ApplicationTrialPeriod);
                    welcomeState.EvalDemo = string.Format(Resources.WelcomeDialog_Demo, CurrentProductName);
                    welcomeState.Caption = string.Format(Resources.WelcomeDialog_DemoModeCaption, CurrentProductName);
                    welcomeState.EvalDemoButton = Resources.ButtonText_Demo;
                    if (ToolkitManager.UsingEvvoNor)
                    {
                        welcomeState.Welcome = string.Format(Resources.WelcomeDialog_DemoMode, CurrentProductName);
                        welcomeState.HardwareKey = (startScan) ? string.Empty : Resources.WelcomeDialog_HardwareKey;
                    }
                    else if (ToolkitManager.UsingVrsServer)
                    {
                        welcomeState.Welcome = string.Format(Resources.WelcomeDialog_DemoMode_VRSServer, CurrentProductName);
                    }
                    break;
            }
            return DisplayWelcomeDialog(welcomeState, ref hardwareKey);
        }

        /// <summary>
        /// Delegates to LicenseValidation with no change.
        /// </summary>
        public static string GetImageValidator(ImageInfo imageInfo, EclipseLicenseLevel eclipseLicenseLevel)
        {
            return LicenseValidation.GetImageValidator(imageInfo, eclipseLicenseLevel);
        }

        /// <summary>
        /// Installer entry point that grants the built-in everyone group read, write and create
        /// rights on the hash key, so that later saves by ordinary users can update the hash. Wrong
        /// arguments are ignored. It always returns 0, and it creates the key with those rights
        /// when it does not exist yet.
        /// </summary>
        public static int InstallGrantRegistryPermissions(string uninstallGuid, string applicationString)
        {
            if (!uninstallGuid.Equals(c_UninstallGuid) || (!applicationString.Equals("Express") && !applicationString.Equals("VRSServer")))
                return 0;
            m_GaltarixGuidKey = applicationString.Equals("Express") ? c_EvvoNorGuidKey : c_GaltarixVRSServerGuidKey;

            SecurityIdentifier sid = new SecurityIdentifier(WellKnownSidType.WorldSid, null);
            // The well-known everyone SID is translated to its account name so the rule works on
            // localized Windows, where the group name differs.
            NTAccount account = (sid.Translate(typeof(NTAccount)) as NTAccount);

            RegistryAccessRule ruleGrantEveryone = new RegistryAccessRule(
                account.ToString(),
                RegistryRights.CreateSubKey |
                RegistryRights.EnumerateSubKeys |
                RegistryRights.Notify |
                RegistryRights.QueryValues |
                RegistryRights.SetValue |
                RegistryRights.ReadPermissions,
                InheritanceFlags.ObjectInherit | InheritanceFlags.ContainerInherit,
                PropagationFlags.None,
                AccessControlType.Allow);

            RegistrySecurity securityGrantAllCurrentUsers = new RegistrySecurity();
            securityGrantAllCurrentUsers.AddAccessRule(ruleGrantEveryone);

            RegistryKey rKey = Registry.LocalMachine.OpenSubKey(m_GaltarixGuidKey, RegistryKeyPermissionCheck.ReadWriteSubTree);
            if (rKey is null)
            {
                // A key created here has no default value, which Open later reads as a fresh
                // install.
                rKey = Registry.LocalMachine.CreateSubKey(m_GaltarixGuidKey, RegistryKeyPermissionCheck.ReadWriteSubTree, securityGrantAllCurrentUsers);
                rKey.Close();
            }
            else
            {
                if (Environment.OSVersion.Platform == PlatformID.Win32NT) // registry ACLs are Windows only
                    rKey.SetAccessControl(securityGrantAllCurrentUsers);
                rKey.Close();
            }
            return 0;
        }

        /// <summary>
        /// Uninstall pre-check. It returns 3 for a bad token or unknown application name, for a
        /// manager open in this process, or for a file that fails to load or validate. It returns 1
        /// when the stored license is activated, and 2 when it is not or no file exists. The
        /// singleton is cleared again after the check.
        /// </summary>
        public static int UninstallLicenseCheck(string uninstallGuid, string applicationName)
        {
            int nRet = 0;
            try
            {
                if (!uninstallGuid.Equals(c_UninstallGuid) || TheOnlyLicenseManager != null || (!applicationName.Equals("Galtarix Express") && !applicationName.Equals("Galtarix VRS Server")))
                    nRet = 3;
                else
                {
                    // Builds the file path from the given application name rather than
                    // ToolkitManager, so the check reads the installed product's file.
                    m_LicensingFile = string.Format(c_LicenseFileFormatXml, Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), applicationName, "GaltarixLicenseManager");
                    if (Directory.Exists(Path.GetDirectoryName(m_LicensingFile)) && File.Exists(m_LicensingFile))
                    {
                        try
                        {
                            TheOnlyLicenseManager = TextDeserializer.ReadFile<GaltarixLicenseManager>(m_LicensingFile, "GaltarixLicenseManager");
                            // The hash key is chosen only after the read succeeds, and
                            // ValidateLicenseStorage needs it.
                            m_GaltarixGuidKey = applicationName.Equals("Galtarix Express") ? c_EvvoNorGuidKey : c_GaltarixVRSServerGuidKey;
                            if (ValidateLicenseStorage() is LicenseValidationError.NoError)
                                nRet = (m_CurrentLicense.LicenseState == TheLicenseState.Activated) ? 1 : 2;
                            else
                                nRet = 3;
                        }
                        catch (Exception)
                        {
                            nRet = 3;
                        }
                        TheOnlyLicenseManager = null;
                    }
                    else
                        nRet = 2;
                }
            }
            catch (Exception)
            {
                nRet = 3;
            }
            return nRet;
        }

        /// <summary>
        /// Uninstall deactivation. It returns 3 on bad arguments or errors, 2 when there is no file
        /// or deactivation succeeded, online or locally, and 100 when silent retries time out. It
        /// returns 0 when nothing needed deactivating, when the server reports no active license,
        /// or when the user cancels a non-connection error.
        /// </summary>
        public static int UninstallLicenseDeactivate(string uninstallGuid, string applicationName, bool bInteractive = true)
        {
            int nRet = 0;
            try
            {
                if (!uninstallGuid.Equals(c_UninstallGuid) || TheOnlyLicenseManager != null || (!applicationName.Equals("Galtarix Express") && !applicationName.Equals("Galtarix VRS Server")))
                    nRet = 3;
                else
                {
                    nRet = 0;
                    string commonDataFolder = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
                    m_LicensingFile = string.Format(c_LicenseFileFormatXml, commonDataFolder, applicationName, "GaltarixLicenseManager");
                    string licenseDirectory = Path.GetDirectoryName(m_LicensingFile);
                    if (Directory.Exists(licenseDirectory) && File.Exists(m_LicensingFile))
                    {
                        try
                        {
                            TheOnlyLicenseManager = TextDeserializer.ReadFile<GaltarixLicenseManager>(m_LicensingFile, "GaltarixLicenseManager");
                            m_GaltarixGuidKey = applicationName.Equals("Galtarix Express") ? c_EvvoNorGuidKey : c_GaltarixVRSServerGuidKey;

                            // Only a validated, activated license is deactivated; every other
                            // stored license falls through with nRet still 0.
                            if (ValidateLicenseStorage() is LicenseValidationError.NoError && m_CurrentLicense.LicenseState == TheLicenseState.Activated)
                            {
                                string deactivatedMessage = string.Empty;
                                string deactivationCode = string.Empty;
                                LicError nResult;
                                int loops = 0;
                                // Subscribed just for the loop so that LocalDeactivation inside
                                // DeactivateLicense persists; it is detached again below.
                                m_LicenseCollection.Update += UpdateHandler;
                                while (true)
                                {
                                    // deactivationCode is passed by reference, so it is derived on
                                    // the first attempt and reused on every retry, keeping the
                                    // same code for the server.
                                    nResult = TheOnlyLicenseManager.DeactivateLicense(ref deactivationCode, out deactivatedMessage);
                                    if (nResult is LicError.OK)
                                    {
                                        nRet = 2;
                                        break;
                                    }
                                    else if (nResult is LicError.NoActiveLicense)
                                    {
                                        // The server has no active license for this serial, so the
                                        // local copy is marked deactivated to match it.
                                        TheOnlyLicenseManager.LocalDeactivation(deactivationCode);
                                        break;
                                    }
                                    else // loop with an option to cancel
                                    {
                                        if (bInteractive)
                                        {
                                            string caption;
                                            string message;
                                            if (nResult == LicError.NoConnection)
                                            {
                                                caption = Resources.DeactivateConnectionFailedCaption;
                                                message = string.Format(Resources.LicenseServerNoConnectionError, deactivatedMessage);
                                            }
                                            else
                                            {
                                                caption = Resources.DeactivateFailedCaption;
                                                message = (string.IsNullOrEmpty(deactivatedMessage)) ? string.Format(Resources.LicenseServerError, ToolkitManager.GetEnumString(nResult), string.Empty, string.Empty) :
                                                                                                       string.Format(Resources.LicenseServerError, ToolkitManager.GetEnumString(nResult), Environment.NewLine, deactivatedMessage);
                                            }
                                            DialogResult dbResult = ToolkitMessageBox.Show(message, caption, MessageBoxButtons.RetryCancel, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                                            if (dbResult == DialogResult.Cancel)
                                            {
                                                // Cancel after a connection failure deactivates
                                                // locally and leaves a deactivation file for manual
                                                // processing. Cancel after any other error leaves
                                                // the license active.
                                                if (nResult is LicError.NoConnection)
                                                {
                                                    // deactivated locally only
                                                    string filePath = TheOnlyLicenseManager.GenerateDeactivateFile(deactivationCode);
                                                    TheOnlyLicenseManager.LocalDeactivation(deactivationCode);
                                                    nRet = 2;
                                                    // The copy goes to the shared data folder with the
                                                    // product name as prefix, e.g. product "X" and
                                                    // "Deactivate.txt" give "X-Deactivate.txt".
                                                    string filePathCopy = Path.Combine(commonDataFolder, "Galtarix", TheOnlyLicenseManager.CurrentProductName + "-" + Path.GetFileName(filePath));
                                                    if (File.Exists(filePathCopy))
                                                    {
                                                        // Attributes are cleared first so that File.Copy
                                                        // with overwrite can replace an existing read-only,
                                                        // hidden or system copy.
                                                        ToolkitManager.RemoveFileAttribute(filePathCopy, FileAttributes.ReadOnly);
                                                        ToolkitManager.RemoveFileAttribute(filePathCopy, FileAttributes.Hidden);
                                                        ToolkitManager.RemoveFileAttribute(filePathCopy, FileAttributes.System);
                                                    }
                                                    caption = string.Format(Resources.DeactivationCaption, TheOnlyLicenseManager.CurrentProductName);
                                                    message = string.Format(Resources.LicenseDeactivatedLocally, filePathCopy);
                                                    try
                                                    {
                                                        File.Copy(filePath, filePathCopy, true);
                                                        File.Delete(filePath);
                                                    }
                                                    catch (Exception)
                                                    {
                                                        // If copying fails, the message points at the
                                                        // original file in the application data directory
                                                        // instead of the copy.
                                                        message = string.Format(Resources.LicenseDeactivatedLocally, filePath);
                                                    }
                                                    ToolkitMessageBox.Show(message, caption, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                                }
                                                break;
                                            }
                                        }
                                        else // silent mode
                                        {
                                            // Silent mode treats no connection the same way as an
                                            // interactive cancel, but shows nothing and ignores
                                            // copy failures.
                                            if (nResult is LicError.NoConnection)
                                            {
                                                // deactivate locally and generate deactivation code file
                                                string filePath = TheOnlyLicenseManager.GenerateDeactivateFile(deactivationCode);
                                                TheOnlyLicenseManager.LocalDeactivation(deactivationCode);
                                                nRet = 2;
                                                string filePathCopy = Path.Combine(commonDataFolder, "Galtarix", TheOnlyLicenseManager.CurrentProductName + "-" + Path.GetFileName(filePath));
                                                if (File.Exists(filePathCopy))
                                                {
                                                    ToolkitManager.RemoveFileAttribute(filePathCopy, FileAttributes.ReadOnly);
                                                    ToolkitManager.RemoveFileAttribute(filePathCopy, FileAttributes.Hidden);
                                                    ToolkitManager.RemoveFileAttribute(filePathCopy, FileAttributes.System);
                                                }
                                                try
                                                {
                                                    File.Copy(filePath, filePathCopy, true);
                                                    File.Delete(filePath);
                                                }
                                                catch (Exception)
                                                {
                                                }
                                                break;
                                            }
                                            else
                                            {
                                                // Retry for 60 seconds
                                                Thread.Sleep(1000);
                                                if (++loops > 60)
                                                {
                                                    nRet = 100; // timeout
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                }
                                m_LicenseCollection.Update -= UpdateHandler;
                            }
                        }
                        catch (Exception)
                        {
                            nRet = 3;
                        }
                        TheOnlyLicenseManager = null;
                    }
                    else
                        nRet = 2;
                }
            }
            catch (Exception)
            {
                nRet = 3;
            }
            return nRet;
        }

        /// <summary>
        /// Installer entry point that creates the automatic-license marker key, with everyone-group
        /// rights, and stores the hash of this machine's id. An existing key only gets its rights
        /// reapplied, and its stored value stays unchanged. Wrong arguments are ignored, and it
        /// always returns 0.
        /// </summary>
        public static int InstallAutomaticLicenseKey(string installGuid, string applicationString)
        {
            if (!installGuid.Equals(c_UninstallGuid) || !applicationString.Equals("Express"))
                return 0;

            SecurityIdentifier sid = new SecurityIdentifier(WellKnownSidType.WorldSid, null);
            NTAccount account = (sid.Translate(typeof(NTAccount)) as NTAccount);

            RegistryAccessRule ruleGrantEveryone = new RegistryAccessRule(
                account.ToString(),
                RegistryRights.CreateSubKey |
                RegistryRights.EnumerateSubKeys |
                RegistryRights.Notify |
                RegistryRights.QueryValues |
                RegistryRights.SetValue |
                RegistryRights.ReadPermissions,
                InheritanceFlags.ObjectInherit | InheritanceFlags.ContainerInherit,
                PropagationFlags.None,
                AccessControlType.Allow);

            RegistrySecurity securityGrantAllCurrentUsers = new RegistrySecurity();
            securityGrantAllCurrentUsers.AddAccessRule(ruleGrantEveryone);

            RegistryKey rKey = Registry.LocalMachine.OpenSubKey(c_KXPAutomaticLicenseGuidKey, RegistryKeyPermissionCheck.ReadWriteSubTree);
            if (rKey is null)
            {
                rKey = Registry.LocalMachine.CreateSubKey(c_KXPAutomaticLicenseGuidKey, RegistryKeyPermissionCheck.ReadWriteSubTree, securityGrantAllCurrentUsers);
                // No dialogs here: when no adapter qualifies, the same c_UninstallGuid fallback as
                // CheckForAutomaticLicensing is hashed, so the later comparison still agrees.
                string machineId = GetMachineId(false);
                if (string.IsNullOrEmpty(machineId))
                    machineId = c_UninstallGuid;
                rKey.SetValue(string.Empty, machineId.GetHashCode());
                rKey.Close();
            }
            else
            {
                if (Environment.OSVersion.Platform == PlatformID.Win32NT) // registry ACLs are Windows only
                    rKey.SetAccessControl(securityGrantAllCurrentUsers);
                rKey.Close();
            }
            return 0;
        }

        /// <summary>
        /// Installer entry point that deletes the old automatic-license marker keys. Only when it
        /// removed one does it load the license file, drop every Automatic record and move an
        /// automatic current license onto a new ExpiredTrial license. It then writes the file again
        /// and always returns 0.
        /// </summary>
        public static int RemoveAutomaticLicenseKey(string installGuid, string applicationString)
        {
            if (!installGuid.Equals(c_UninstallGuid) || !applicationString.Equals("Express"))
                return 0;

            // Only the Express variant reaches this point, so its hash key is used for any save
            // triggered below.
            m_GaltarixGuidKey = c_EvvoNorGuidKey;

            bool isOperatingSystem64bit = Environment.Is64BitOperatingSystem;
            // On a 64-bit system the marker keys are looked up under the 32-bit registry view
            // path; guidKeyClger is the parent path with the last segment removed, which holds the
            // old keys.
            string guidKey = (isOperatingSystem64bit) ? c_KXPAutomaticLicenseGuidKey.Replace("SOFTWARE\\Classes\\", "SOFTWARE\\Wow6432Node\\Classes\\") : c_KXPAutomaticLicenseGuidKey;
            string guidKeyClger = guidKey.Substring(0, guidKey.LastIndexOf("\\"));

            SecurityIdentifier sid = new SecurityIdentifier(WellKnownSidType.WorldSid, null);
            NTAccount account = (sid.Translate(typeof(NTAccount)) as NTAccount);

            RegistryAccessRule ruleGrantEveryone = new RegistryAccessRule(
                account.ToString(),
                RegistryRights.FullControl,
                InheritanceFlags.None,
                PropagationFlags.None,
                AccessControlType.Allow);

            RegistrySecurity securityToDelete = new RegistrySecurity();
            securityToDelete.AddAccessRule(ruleGrantEveryone);

            bool bMadeChanges = false;
            //try Automatic licenses that we no longer support
            foreach (string GuiKey in c_ListOldAutoMaticLicenseGuiKeys.ToArray())
            {
                RegistryKey rKey = Registry.LocalMachine.OpenSubKey(guidKeyClger + "\\" + GuiKey, true);
                if (rKey != null)
                {
                    // Full control for everyone is set on both the old key and its parent before
                    // DeleteSubKeyTree, so the delete is not refused by the key's existing access
                    // rules.
                    if (Environment.OSVersion.Platform == PlatformID.Win32NT) // registry ACLs are Windows only
                        rKey.SetAccessControl(securityToDelete);
                    RegistryKey removeKey = Registry.LocalMachine.OpenSubKey(guidKeyClger, true);
                    if (Environment.OSVersion.Platform == PlatformID.Win32NT) // registry ACLs are Windows only
                        removeKey.SetAccessControl(securityToDelete);
                    removeKey.DeleteSubKeyTree(GuiKey);
                    removeKey.Close();
                    bMadeChanges = true;
                    rKey.Close();
                }
            }
            // Nothing was removed, so the license file is left untouched.
            if (!bMadeChanges)
                return 0;

            m_LicensingFile = string.Format(c_LicenseFileFormatXml, Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), ToolkitManager.ApplicationName, "GaltarixLicenseManager");
            if (File.Exists(m_LicensingFile))
            {
                TheOnlyLicenseManager = TextDeserializer.ReadFile<GaltarixLicenseManager>(m_LicensingFile, "GaltarixLicenseManager");
                m_LicenseCollection.Update += UpdateHandler;

                bMadeChanges = false;

                // index is stepped back after RemoveAt so that the record shifted into the freed
                // slot is checked too; for two Automatic records at 0 and 1, both are removed.
                for (int index = 0; index < m_LicenseCollection.Count; index++)
                {
                    if (m_LicenseCollection[index].LicenseState == TheLicenseState.Automatic)
                    {
                        m_LicenseCollection.RemoveAt(index);
                        index--;
                        bMadeChanges = true;
                    }
                }
                if (TheOnlyLicenseManager.CurrentLicenseAutomatic)
                {
                    string errorMessage = "";
                    TheOnlyLicenseManager.ActivateLicense(new ExpressLicense(TheLicenseState.ExpiredTrial), out errorMessage);
                }
                TextSerializer.WriteFile(m_LicensingFile, "GaltarixLicenseManager", TheOnlyLicenseManager);
            }
            return 0;
        }
        /// <summary>
        /// True for an adapter that is not loopback, Wi-Fi, tunnel or unknown type, and whose name
        /// and description mention none of bluetooth, wireless, vmware, isatap or vpn, compared in
        /// lower case. Any such mention turns the result false, whatever the type.
        /// </summary>
        private static bool AdapterOkToUse(NetworkInterface adapter)
        {
            bool bOk = adapter.NetworkInterfaceType != NetworkInterfaceType.Loopback &&
                          adapter.NetworkInterfaceType != NetworkInterfaceType.Wireless80211 &&
                          adapter.NetworkInterfaceType != NetworkInterfaceType.Tunnel &&
                          adapter.NetworkInterfaceType != NetworkInterfaceType.Unknown;
            if (bOk &&
                adapter.Description.ToLowerInvariant().Contains("bluetooth") ||  // bluetooth device
                adapter.Name.ToLowerInvariant().Contains("bluetooth") ||
                adapter.Description.ToLowerInvariant().Contains("wireless") ||  // wireless device
                adapter.Name.ToLowerInvariant().Contains("wireless") ||
                adapter.Description.ToLowerInvariant().Contains("vmware") || // uninstall doesn't get "vmnet" or "local area"
                adapter.Name.ToLowerInvariant().Contains("vmware") ||
                adapter.Description.ToLowerInvariant().Contains("isatap") ||
                adapter.Name.ToLowerInvariant().Contains("isatap") ||
                adapter.Description.ToLowerInvariant().Contains("vpn") || // cisco vpn
                adapter.Name.ToLowerInvariant().Contains("vpn"))
            {
                bOk = false;
            }
            return bOk;
        }
        /// <summary>
        /// Returns the formatted address of the first adapter that is named like a local area
        /// connection or passes AdapterOkToUse. With bAcceptGuid false it makes a single pass and
        /// may return an empty string. With it true, an empty result asks Retry or Cancel, and
        /// Cancel yields an upper-case random GUID, so the method never returns empty.
        /// </summary>
        public static string GetMachineId(bool bAcceptGuid)
        {
            string macAddr = string.Empty;

            do
            {
                NetworkInterface[] adapters = NetworkInterface.GetAllNetworkInterfaces();
                foreach (NetworkInterface adapter in adapters)
                {
                    // accept the diagnostic mapping
                    if (adapter.Name.ToLowerInvariant().Contains("local area connection") || AdapterOkToUse(adapter))
                    {
                        macAddr = FormatMachineId(adapter);
                        break;
                    }
                }
                if (!bAcceptGuid)
                    break;
                if (string.IsNullOrEmpty(macAddr) && (DialogResult.Cancel == ToolkitMessageBox.Show(string.Format(Resources.NoNetworkDetectedError, ToolkitManager.ApplicationName), Resources.NoNetworkDetectedCaption, MessageBoxButtons.RetryCancel, MessageBoxIcon.Error)))
                    macAddr = Guid.NewGuid().ToString().ToUpperInvariant();
            }
            while (string.IsNullOrEmpty(macAddr));
            return macAddr;
        }

        /// <summary>
        /// Resumes an activation the user cancelled earlier if an InProcess record exists. That
        /// record is removed from storage and its placeholder serial "InProcessLicense" is cleared
        /// before it is returned. Otherwise it builds a New license, copying the user and product
        /// fields from the current license when its version is above 0.
        /// </summary>
        public ExpressLicense GetNewLicense()
        {
            foreach (ExpressLicense license in m_LicenseCollection)
            {
                if (license.LicenseState == TheLicenseState.InProcess)
                {
                    // Returning straight after the removal ends the enumeration, so the collection
                    // is not enumerated again after it changed.
                    m_LicenseCollection.Remove(license.SerialNumber);
                    if (license.SerialNumber.Equals("InProcessLicense"))
                        license.SerialNumber = string.Empty;
                    m_LicenseCollection.UpdateCollection(null);
                    return license;
                }
            }
            ExpressLicense newLicense = new ExpressLicense(TheLicenseState.New);
            if (CurrentLicenseVersion > 0)
            {
                newLicense.UserName = CurrentUserName;
                newLicense.CompanyName = CurrentCompanyName;
                newLicense.Email = CurrentEmail;
                newLicense.PartNumber = CurrentPartNumber;
                newLicense.SerialNumber = CurrentSerialNumber;
                newLicense.ProductCode = CurrentProductCode;
            }
            return newLicense;
        }

        /// <summary>
        /// Stores a New or InProcess license as InProcess so that GetNewLicense can offer it again;
        /// licenses in other states are ignored.
        /// </summary>
        public void ActivationCancelled(ExpressLicense licenseInProcess)
        {
            if ((licenseInProcess.LicenseState == TheLicenseState.New) || (licenseInProcess.LicenseState == TheLicenseState.InProcess))
            {
                licenseInProcess.MarkLicenseInProcess();
                m_LicenseCollection.UpdateCollection(licenseInProcess);
            }
        }

        /// <summary>
        /// Activates the given license and makes a copy of it the current license. Any running
        /// trial ends first. A license without a code goes to the activation server. A returned
        /// code activates it, a connection or server-side failure starts the grace period, and any
        /// other failure marks it InProcess. A license that already carries a code is activated
        /// locally without the server.
        /// </summary>
        public LicError ActivateLicense(ExpressLicense licenseToActivate, out string errorMessage)
        {
            LicError activationResult = LicError.OK;
            errorMessage = string.Empty;
            if (InTrialPeriod)
            {
                m_CurrentLicense.EndTrialPeriod(TheLicenseState.Deactivated);
                m_LicenseCollection.UpdateCollection(m_CurrentLicense);
            }
            if (string.IsNullOrEmpty(licenseToActivate.LicenseCode)) // new license
            {
                string activatedLicense = string.Empty;
                // The wait cursor is restored right after the server call, before the result is
                // inspected.
                Cursor currentCursor = Cursor.Current;
                Cursor.Current = Cursors.WaitCursor;
                activationResult = m_ActivationServer.ActivateLicense(licenseToActivate, out activatedLicense, out errorMessage);
                Cursor.Current = currentCursor;
                if (!string.IsNullOrEmpty(activatedLicense))
                {
                    licenseToActivate.LicenseCode = activatedLicense;
                    licenseToActivate.Activate();
                }
                else if (activationResult is LicError.NoConnection || activationResult is LicError.DatabaseError ||
                         activationResult is LicError.FailureInServer || activationResult is LicError.InvalidDataFloStatus)
                {
                    licenseToActivate.StartGracePeriod();
                }
                else
                    licenseToActivate.MarkLicenseInProcess();
            }
            else
            {
                licenseToActivate.Activate();
            }
            // A clone is stored, so later edits to licenseToActivate by the caller do not change
            // the current license.
            m_CurrentLicense = licenseToActivate.Clone();
            m_LicenseCollection.UpdateCollection(m_CurrentLicense);
            CurrentLicenseStateChanged();
            // Clears leftover InProcess records once the new current license has been saved.
            RemoveInProcessEntries();
            return activationResult;
        }

        /// <summary>
        /// Retries activation of the current license in place. It returns LicenseInUse without
        /// doing anything when already activated. Unlike ActivateLicense, a non-connection failure
        /// leaves the state unchanged instead of marking it InProcess, and the state is saved and
        /// announced in every case.
        /// </summary>
        public LicError RetryActivation(out string errorMessage)
        {
            LicError activationResult = LicError.OK;
            errorMessage = string.Empty;
            if (!CurrentLicenseActivated)
            {
                if (string.IsNullOrEmpty(m_CurrentLicense.LicenseCode)) // new license
                {
                    string activatedLicense = string.Empty;
                    Cursor currentCursor = Cursor.Current;
                    Cursor.Current = Cursors.WaitCursor;
                    activationResult = m_ActivationServer.ActivateLicense(m_CurrentLicense, out activatedLicense, out errorMessage);
                    Cursor.Current = currentCursor;
                    if (!string.IsNullOrEmpty(activatedLicense))
                    {
                        m_CurrentLicense.LicenseCode = activatedLicense;
                        m_CurrentLicense.Activate();
                    }
                    else if ((activationResult is LicError.NoConnection) || (activationResult is LicError.DatabaseError) ||
                             (activationResult is LicError.FailureInServer) || (activationResult is LicError.InvalidDataFloStatus))
                        m_CurrentLicense.StartGracePeriod();
                }
                else
                {
                    m_CurrentLicense.Activate();
                }
                m_LicenseCollection.UpdateCollection(m_CurrentLicense);
                CurrentLicenseStateChanged();
            }
            else
                activationResult = LicError.LicenseInUse;
            return activationResult;
        }

        /// <summary>
        /// Sends edited user details on a clone of the current license through the activation call.
        /// Only an OK result makes the clone current and saves it; any other result leaves the
        /// current license unchanged.
        /// </summary>
        public LicError UpdateUserInformation(string userName, string companyName, string eMail, out string errorMessage)
        {
            string activatedLicense;
            Cursor currentCursor = Cursor.Current;
            ExpressLicense updateLicense = m_CurrentLicense.Clone();
            updateLicense.UserName = userName;
            updateLicense.CompanyName = companyName;
            updateLicense.Email = eMail;
            updateLicense.UpdateSystemInformation();
            Cursor.Current = Cursors.WaitCursor;
            errorMessage = string.Empty;
            LicError updateResult = m_ActivationServer.ActivateLicense(updateLicense, out activatedLicense, out errorMessage);
            Cursor.Current = currentCursor;
            if (updateResult == LicError.OK)
            {
                m_CurrentLicense = updateLicense.Clone();
                m_LicenseCollection.UpdateCollection(m_CurrentLicense);
                CurrentLicenseStateChanged();
            }
            return updateResult;
        }

        /// <summary>
        /// Asks the server to deactivate the current license, first deriving a deactivation code
        /// from the license code when the caller passes none. Only OK deactivates locally. The code
        /// flows back through the ref parameter so that retries reuse it.
        /// </summary>
        public LicError DeactivateLicense(ref string deactivationCode, out string errorMessage)
        {
            if (string.IsNullOrEmpty(deactivationCode))
                deactivationCode = KAdminServices.GetDeactivationCode(CurrentLicenseCode);
            errorMessage = string.Empty;
            Cursor currentCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            LicError deactivationResult = m_ActivationServer.DectivateLicense(CurrentSerialNumber, deactivationCode, CurrentProductName, out errorMessage);
            Cursor.Current = currentCursor;
            if (deactivationResult == LicError.OK)
                LocalDeactivation(deactivationCode);
            return deactivationResult;
        }

        /// <summary>
        /// Marks the current license deactivated with the given code, saves it and raises
        /// LicenseStateChanged, without contacting the server.
        /// </summary>
        public void LocalDeactivation(string deactivationCode)
        {
            m_CurrentLicense.Deactivate(deactivationCode);
            m_LicenseCollection.UpdateCollection(m_CurrentLicense);
            CurrentLicenseStateChanged();
        }

        /// <summary>
        /// Deactivates an arbitrary license on the server by its code, serial and product name; the
        /// derived deactivation code is returned and no local state changes.
        /// </summary>
        public LicError DeactivateLicense(string licenseCode, string serialNumber, string productName, out string deactivationCode, out string errorMessage)
        {
            deactivationCode = KAdminServices.GetDeactivationCode(licenseCode);
            errorMessage = string.Empty;
            Cursor currentCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            LicError deactivationResult = m_ActivationServer.DectivateLicense(serialNumber, deactivationCode, productName, out errorMessage);
            Cursor.Current = currentCursor;
            return deactivationResult;
        }

        /// <summary>
        /// Writes the activation text file into the application data directory, overwriting any
        /// earlier one, and returns its path.
        /// </summary>
        public string GenerateActivateFile()
        {
            string fileName = Path.Combine(ToolkitManager.ApplicationDataDirectory, string.Format(c_TextFileFormat, "Activate"));
            GenerateFile(fileName, Resources.HeaderActivation, string.Empty, Resources.WebInstructionsActivation,
                         ToolkitManager.UsingVrsServer ? Resources.WebInstructionsActivationWebSite_VRSServer : Resources.WebInstructionsActivationWebSite);
            return fileName;
        }

        /// <summary>
        /// Writes the deactivation text file, which includes the code, into the application data
        /// directory and returns its path; the uninstall code later copies it elsewhere.
        /// </summary>
        public string GenerateDeactivateFile(string deactivationCode)
        {
            string fileName = Path.Combine(ToolkitManager.ApplicationDataDirectory, string.Format(c_TextFileFormat, "Deactivate"));
            GenerateFile(fileName, Resources.HeaderDeactivation, deactivationCode, Resources.WebInstructionsDeactivation,
                         ToolkitManager.UsingVrsServer ? Resources.WebInstructionsDeactivationWebSite_VRSServer : Resources.WebInstructionsDeactivationWebSite);
            return fileName;
        }

        /// <summary>
        /// Changes only the in-memory current license; nothing is written to storage until a later
        /// UpdateCollection call saves it.
        /// </summary>
        public void SaveUserInformation(string userName, string companyName, string eMail, string licenseCode)
        {
            m_CurrentLicense.UserName = userName;
            m_CurrentLicense.CompanyName = companyName;
            m_CurrentLicense.Email = eMail;
            m_CurrentLicense.LicenseCode = licenseCode;
        }

        /// <summary>
        /// Offline check of part number, serial and product code, in the same order as the
        /// activated-license checks in ValidateLicenseStorage, returning the first failure. The
        /// emptiness and length checks come before Substring(0, 2) so that it never sees a short
        /// value.
        /// </summary>
        public LicenseValidationError ValidateProductCode(ExpressLicense licenseToValidate)
        {
            if (string.IsNullOrEmpty(licenseToValidate.PartNumber))
                return LicenseValidationError.PartNumberEmpty;
            if (string.IsNullOrEmpty(licenseToValidate.SerialNumber))
                return LicenseValidationError.SerialNumberEmpty;
            if (string.IsNullOrEmpty(licenseToValidate.ProductCode))
                return LicenseValidationError.ProductCodeEmpty;
            if (licenseToValidate.PartNumber.Length < c_ExpressLicenseLength)
                return LicenseValidationError.PartNumberInvalidLength;
            if ((ToolkitManager.UsingEvvoNor && licenseToValidate.PartNumber.Substring(0, 2) != "KX") ||
                (ToolkitManager.UsingVrsServer && licenseToValidate.PartNumber.Substring(0, 2) != "KS"))
                return LicenseValidationError.PartNumberInvalidProduct;
            if (licenseToValidate.GetVersionFromPartNumber(licenseToValidate.PartNumber) != 1)
                return LicenseValidationError.PartNumberInvalidVersion;
            if (!licenseToValidate.ProductCode.Equals(KAdminServices.GetProductCode(licenseToValidate.PartNumber, licenseToValidate.SerialNumber)))
                return LicenseValidationError.ProductCodeInvalid;
            return LicenseValidationError.NoError;
        }

        public LicenseValidationError ValidateProductCode()
        {
            return ValidateProductCode(m_CurrentLicense);
        }

        /// <summary>
        /// Offline check of the license code against the product code and machine id; a code
        /// recorded as deactivated fails before the KAdminServices check.
        /// </summary>
        public LicenseValidationError ValidateLicenseCode(ExpressLicense licenseToValidate)
        {
            if (string.IsNullOrEmpty(licenseToValidate.ProductCode))
                return LicenseValidationError.ProductCodeEmpty;
            if (string.IsNullOrEmpty(licenseToValidate.MachineID))
                return LicenseValidationError.MachineIdEmpty;
            if (string.IsNullOrEmpty(licenseToValidate.LicenseCode))
                return LicenseValidationError.LicenseCodeEmpty;
            if (LicenseCodeDeactivated(licenseToValidate.LicenseCode))
                return LicenseValidationError.LicenseCodeDeactivated;
            if (!KAdminServices.CheckLicenseCode(licenseToValidate.ProductCode, licenseToValidate.MachineID, licenseToValidate.LicenseCode))
                return LicenseValidationError.LicenseCodeInvalid;
            return LicenseValidationError.NoError;
        }

        public LicenseValidationError ValidateLicenseCode()
        {
            return ValidateLicenseCode(m_CurrentLicense);
        }

        /// <summary>
        /// Only a license in its grace period can be removed; it moves to Removed, is saved, and
        /// listeners are told.
        /// </summary>
        public LicenseValidationError RemoveLicense()
        {
            if (InGracePeriod)
            {
                m_CurrentLicense.EndGracePeriod(TheLicenseState.Removed);
                m_LicenseCollection.UpdateCollection(m_CurrentLicense);
                CurrentLicenseStateChanged();
                return LicenseValidationError.NoError;
            }
            return LicenseValidationError.LicenseNotInGracePeriod;
        }

        /// <summary>
        /// Resets the activation reminder interval on the current license and saves it.
        /// </summary>
        private void UpdateReminderDays(int nDays)
        {
            m_CurrentLicense.UpdateActivateReminderDays(nDays);
            m_LicenseCollection.UpdateCollection(m_CurrentLicense);
        }

        /// <summary>
        /// Periodic trial check under the shared lock. The trial expires when its end time has
        /// passed, or at a due reminder whose remaining days are negative, or zero while
        /// TrialPeriodEnded is still false. Expiry moves the license to ExpiredTrial and shows the
        /// demo-mode welcome dialog. A due reminder that has not expired shows the trial welcome
        /// dialog instead.
        /// </summary>
        public void CheckTrialLicense()
        {
            lock (m_Lock)
            {
                bool bExpired = false;
                EclipseLicenseLevel hardwareKey = EclipseLicenseLevel.Demo;
                if (DateTime.Now > m_CurrentLicense.TrialPeriodEnd)
                {
                    bExpired = true;
                }
                else if (m_CurrentLicense.ActivateReminderNeeded())
                {
                    // Reading DaysRemaining may already save and announce the license when the
                    // count is negative.
                    int trialDaysRemaining = DaysRemaining;
                    if ((trialDaysRemaining < 0) || (trialDaysRemaining == 0 && !TrialPeriodEnded))
                        bExpired = true;
                    else
                        DisplayWelcomeDialog(TheLicenseState.TrialPeriod, ref hardwareKey, true);
                }
                if (bExpired)
                {
                    m_CurrentLicense.EndTrialPeriod(TheLicenseState.ExpiredTrial);
                    CurrentLicenseStateChanged();
                    DisplayWelcomeDialog(TheLicenseState.Deactivated, ref hardwareKey, true);
                }
            }
        }

        /// <summary>
        /// Non-interactive form of the trial check. It returns true when an activation reminder
        /// should be shown, including right after it expires a trial whose end time has passed or
        /// whose remaining days are zero or fewer. The expiry is applied and announced here, and
        /// the caller shows any UI.
        /// </summary>
        public bool LicenseCheck()
        {
            lock (m_Lock)
            {
                bool bExpired = false;
                bool bActivationReminder = false;
                if (InTrialPeriod && (DateTime.Now > m_CurrentLicense.TrialPeriodEnd))
                {
                    bExpired = true;
                }
                else if (m_CurrentLicense.ActivateReminderNeeded())
                {
                    if ((InTrialPeriod) && DaysRemaining <= 0)
                        bExpired = true;
                    else
                        bActivationReminder = true;
                }
                if (bExpired)
                {
                    m_CurrentLicense.EndTrialPeriod(TheLicenseState.ExpiredTrial);
                    CurrentLicenseStateChanged();
                    bActivationReminder = true;
                }
                return bActivationReminder;
            }
        }

        /// <summary>
        /// Periodic grace-period check under the shared lock. Past the end time, or at a due
        /// reminder with negative days or zero days while GracePeriodEnded is false, the license
        /// moves to ExpiredGrace. The user is then asked to activate. Otherwise a due reminder
        /// resets the interval and asks with the day count, and a Yes answer opens the activation
        /// dialog.
        /// </summary>
        public void CheckGracePeriod()
        {
            lock (m_Lock)
            {
                bool bExpired = false;
                bool bActivateNow = false;
                if (DateTime.Now > m_CurrentLicense.GracePeriodEnd)
                {
                    bExpired = true;
                }
                else if (m_CurrentLicense.ActivateReminderNeeded())
                {
                    int graceDaysRemaining = DaysRemaining;
                    if ((graceDaysRemaining < 0) || ((graceDaysRemaining == 0) && !GracePeriodEnded))
                        bExpired = true;
                    else
                    {
                        UpdateReminderDays(ToolkitManager.ApplicationReminderDays);
                        bActivateNow = (ToolkitMessageBox.Show(string.Format(Resources.ActivationReminderYesNo, graceDaysRemaining, CurrentProductName),
                                                                string.Format(Resources.ActivationReminderCaption, CurrentProductName),
                                                                MessageBoxButtons.YesNo,
                                                                MessageBoxIcon.Question,
                                                                MessageBoxDefaultButton.Button1) == DialogResult.Yes);
                    }
                }
                if (bExpired)
                {
                    m_CurrentLicense.EndGracePeriod(TheLicenseState.ExpiredGrace);
                    CurrentLicenseStateChanged();
                    bActivateNow = (ToolkitMessageBox.Show(string.Format(Resources.GracePeriodExpired, ToolkitManager.ApplicationGracePeriod, CurrentProductName),
                                                           string.Format(Resources.GracePeriodExpiredCaption, CurrentProductName),
                                                           MessageBoxButtons.YesNo,
                                                           MessageBoxIcon.Question,
                                                           MessageBoxDefaultButton.Button1) == DialogResult.Yes);
                }
                if (bActivateNow)
                    ActivationUI.DisplayActivationDialog(false);
            }
        }

        /// <summary>
        /// Returns true when the current license level covers the scanner's reserved level.
        /// Otherwise it returns false and, outside folder scanning and above demo level, warns once
        /// per distinct pair of scanner and license level. Both levels are remembered even when no
        /// warning is shown.
        /// </summary>
        public bool GetScannerLicense(string scannerName, out EclipseLicenseLevel scannerLevel)
        {
            lock (m_Lock)
            {
                scannerLevel = GetReservedScannerLicenseLevel();
                if (CurrentLicenseLevel >= scannerLevel)
                    return true;

                if (!ToolkitManager.UsingFolderScan && (CurrentLicenseLevel > EclipseLicenseLevel.Demo))
                {
                    if ((m_ScannerLevel != scannerLevel) || (m_LicenseLevel != CurrentLicenseLevel))
                    {
                        ToolkitMessageBox.Show(string.Format(Resources.SoftwareLicenseInsufficientForScanner, scannerName, scannerLevel, Environment.NewLine),
                            Resources.LicenseInsufficientForScannerCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
                m_ScannerLevel = scannerLevel;
                m_LicenseLevel = CurrentLicenseLevel;
                return false;
            }
        }

        /// <summary>
        /// Reads the license level reserved for the connected scanner from the security manager;
        /// folder scanning always needs Desktop. It throws ToolkitException when the state query
        /// returns non-zero or the scanner name comes back with length 0. The lock is reentrant, so
        /// calling it from GetScannerLicense under the same lock does not block.
        /// </summary>
        private EclipseLicenseLevel GetReservedScannerLicenseLevel()
        {
            lock (m_Lock)
            {
                if (ToolkitManager.UsingFolderScan)
                    return EclipseLicenseLevel.Desktop;
                bool bLicenseInUse; // not used
                int eScannerPriority; // not used here
                int eLicenseLevel;
                int iLocalDeviceCount; // not used in Express
                int iNetworkDeviceCount; // not used in Express
                StringBuilder bstrLocalDevices = new StringBuilder(256);
                StringBuilder bstrNetworkDevices = new StringBuilder(256);
                int nRet = EclipseLicensing.SecurityManager_GetCurrentStateEx((int)SMGetStateFlag.SM_GET_FULL_STATE_FIRST, out bLicenseInUse, out eScannerPriority, out iLocalDeviceCount, out eLicenseLevel, out iNetworkDeviceCount, bstrLocalDevices, bstrNetworkDevices);

                if (nRet != 0)
                    throw new ToolkitException(this, Resources.SecurityManager_GetCurrentStateExException, nRet);
                StringBuilder scannerName = new StringBuilder(160);
                int nameLength = 160;
                // nameLength passes the buffer capacity of 160 by reference; the full-name length
                // result of 0 is treated as failure.
                int fullNameLength = EclipseLicensing.SecurityManager_GetCurrentScannerName((int)SMGetNameFlag.SMGETNAME_FULL, scannerName, ref nameLength);
                if (fullNameLength == 0)
                    throw new ToolkitException(this, Resources.SecurityManager_GetCurrentScannerNameException);
                // The raw level from the state query is converted from the security manager's
                // numbering to EclipseLicenseLevel.
                return EclipseLicensing.SecurityMgrToEclipseLevel((EclipseLicensing.SecurityManagerEclipseLicenseLevels)eLicenseLevel);
            }
        }

        /// <summary>
        /// Display text for the license level, with the grace-period annotation appended while in
        /// grace.
        /// </summary>
        public string LicenseLevelString()
        {
            string status = ToolkitManager.GetEnumString(CurrentLicenseLevel);
            if (InGracePeriod)
                return status + Resources.GracePeriodAnnotation;
            return status;
        }

        /// <summary>
        /// Display text for the license state. Trial and grace with days left format the state text
        /// with the day count, e.g. 5 days fills its placeholder with 5. Zero or fewer days show
        /// the matching expired text, and reading DaysRemaining may save and announce the license.
        /// All other states use their plain enum text.
        /// </summary>
        public string LicenseStateString()
        {
            string status = string.Empty;
            switch (CurrentLicenseState)
            {
                case TheLicenseState.TrialPeriod:
                case TheLicenseState.GracePeriod:
                    int nDays = DaysRemaining;
                    if (nDays > 0)
                    {
                        status = string.Format(ToolkitManager.GetEnumString(CurrentLicenseState), nDays);
                    }
                    else
                    {
                        status = InGracePeriod ? ToolkitManager.GetEnumString(TheLicenseState.ExpiredGrace) : ToolkitManager.GetEnumString(TheLicenseState.ExpiredTrial);
                    }
                    break;
                default:
                    // all other license states are simple
                    status = ToolkitManager.GetEnumString(CurrentLicenseState);
                    break;
            }
            return status;
        }

        /// <summary>
        /// Version number written with the serialized data; Deserialize receives the stored value
        /// as classVersion.
        /// </summary>
        public int ClassVersion { get { return 1; } }

        /// <summary>
        /// Writes the whole license collection and then the current license; this is the content
        /// that MakeHashCode hashes after UpdateHandler writes the file.
        /// </summary>
        public void Serialize(Serializer serializer)
        {
            serializer.WriteCollection<LicenseCollection, ExpressLicense>("LicensingStorage", m_LicenseCollection);
            serializer.Write("CurrentLicense", m_CurrentLicense);
        }

        /// <summary>
        /// Replaces both static fields, so reading a file through any instance changes the state
        /// every instance sees; classVersion is not consulted.
        /// </summary>
        public void Deserialize(Deserializer deserializer, int classVersion)
        {
            m_LicenseCollection = deserializer.ReadCollection<LicenseCollection,ExpressLicense>("LicensingStorage");
            m_CurrentLicense = deserializer.Read<ExpressLicense>("CurrentLicense");
        }
    }
}
