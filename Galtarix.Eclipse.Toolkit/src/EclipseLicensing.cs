/*
 * Reports license levels by calling the native security manager through P/Invoke, or, when
 * ToolkitManager.UsingGaltarixDesktop is set, by reading the VrsLicense setting through KPM.
 * Native numeric license codes are converted to EclipseLicenseLevel by SecurityMgrToEclipseLevel.
 * Callers then compare levels with >= and <, so results depend on the numeric order of
 * EclipseLicenseLevel. GetReservedScannerLicenseLevel also stores the current scanner name in
 * m_ScannerName, which every later license request sends, so it must run before AcquireLicense in
 * GetScannerLicense. All members share m_Lock, and Monitor locks are reentrant, so the nested
 * locking calls on one thread do not deadlock.
 */
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

namespace Galtarix.Eclipse.Toolkit
{
    /// <summary>
    /// Provides access to the license levels reported by the security manager.
    /// </summary>
    public static class EclipseLicensing
    {
        /// <summary>
        /// Feature ID sent with the Eclipse license queries, both as
        /// SecurityMgrLicenseRequest.featureID and as the eFeatureID argument.
        /// </summary>
        public const int eSecFeatureEclipse = 1048576;
        /// <summary>
        /// Feature ID queried by GetLicenseLevelFileImport, which grants Import only when the
        /// reported licenseFound equals this same value.
        /// </summary>
        private const int eSecFeatureVRSDisk = 512;
        /// <summary>
        /// The SEC_MAX_* lengths size the fixed char arrays in SecurityMgrLicenseRequest, each with
        /// one extra slot for the terminating '\0'. SEC_MAX_SCANNER_NAME also sizes the scanner
        /// name buffers passed to the native calls.
        /// </summary>
        public const int SEC_MAX_OEM_CODE = 80;
        public const int SEC_MAX_PRODUCT_NAME = 80;
        public const int SEC_MAX_PRODUCT_VERSION = 80;
        public const int SEC_MAX_SCANNER_NAME = 160;
        /// <summary>
        /// Placed in SpecialRequestFlags when bForceDongleRead is true; otherwise the flags are
        /// zero.
        /// </summary>
        public const int SEC_LIC_REQ_FORCE_DONGLE_RD = 1;

        /// <summary>
        /// Guards every entry point and is held for the whole of GetScannerLicense, including while
        /// its retry dialog is open, so other callers wait until the user answers.
        /// </summary>
        private static object m_Lock = new object();
        /// <summary>
        /// Set once GetEclipseLicenseInfo sees a level above Demo and never cleared here; until
        /// then GetScannerLicense refuses without prompting when the license is Demo or lower.
        /// </summary>
        private static bool m_LicenseDetected = false;
        /// <summary>
        /// Sent as the scanner name in every GetEclipseLicenseInfo request. It stays empty, so only
        /// the terminator is sent, until GetReservedScannerLicenseLevel reaches the native
        /// scanner-name query.
        /// </summary>
        private static string m_ScannerName = string.Empty;

        /// <summary>
        /// The imports load KSecMgr.dll with the assembly's directory in the search path and return
        /// a status code; this one fills the make and model StringBuilders, whose capacity the
        /// caller chooses.
        /// </summary>
        [DllImport("KSecMgr.dll", EntryPoint = "SecurityManager_GetCurrentStateEx", CallingConvention = CallingConvention.StdCall)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.AssemblyDirectory)]
        public static extern int SecurityManager_GetCurrentStateEx(int eFeatureID, out bool bPermitted, out int dwState, out int dwLicenseFound, out int dwLicenseRequired, out int hGlobalBag, StringBuilder szScannerMake, StringBuilder szScannerModel);

        /// <summary>
        /// Takes both structs by reference: the caller fills the request and both size fields, then
        /// reads licenseCode back from the info struct.
        /// </summary>
        [DllImport("KSecMgr.dll", EntryPoint = "SecurityManager_GetLicenseInfo", CallingConvention = CallingConvention.StdCall)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.AssemblyDirectory)]
        private static extern int SecurityManager_GetLicenseInfo(ref SecurityMgrLicenseRequest licenseRequest, ref SecurityMgrLicenseInfo licenseInfo);

        /// <summary>
        /// nScannerNameBufSize carries the buffer capacity in; GetReservedScannerLicenseLevel
        /// treats a zero return from this call as failure.
        /// </summary>
        [DllImport("KSecMgr.dll", EntryPoint = "SecurityManager_GetCurrentScannerName", CallingConvention = CallingConvention.StdCall)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.AssemblyDirectory)]
        public static extern int SecurityManager_GetCurrentScannerName(int eFeatureID, StringBuilder szScannerName, ref int nScannerNameBufSize);

        /// <summary>
        /// Gets the current license level, forcing a read of the license key.
        /// </summary>
        public static EclipseLicenseLevel GetLicense
        {
            get
            {
                // Every read forces a key read with whatever scanner name is cached at the time,
                // so the property calls native code and can throw ToolkitException.
                return AcquireLicense(m_ScannerName, true);
            }
        }

        /// <summary>
        /// Checks whether the license is sufficient for the scanner, prompting the user to retry if it is not.
        /// </summary>
        public static bool GetScannerLicense(string scannerName, out EclipseLicenseLevel scannerLevel)
        {
            lock (m_Lock)
            {
                // Runs first because it refreshes m_ScannerName, which AcquireLicense below sends;
                // in folder-scan mode it returns Desktop without touching the name.
                scannerLevel = GetReservedScannerLicenseLevel();
                if (ToolkitManager.UsingGaltarixDesktop)
                {
                    // The desktop path always succeeds, even though scannerLevel has already been
                    // set from the VRS setting.
                    return true;
                }

                EclipseLicenseLevel licenseLevel = AcquireLicense(m_ScannerName, true);
                // Succeeds when the forced read already meets the reserved level, judged by the
                // numeric order of EclipseLicenseLevel.
                if (licenseLevel >= scannerLevel)
                {
                    return true;
                }

                if (ToolkitManager.UsingFolderScan)
                {
                    // Folder-scan mode never prompts, so an insufficient license simply fails.
                    return false;
                }

                // If no level above Demo has been seen since startup and the current level is Demo
                // or lower, this fails without a dialog. Once any higher level has been seen, the
                // retry loop below runs instead.
                if (!m_LicenseDetected && licenseLevel <= EclipseLicenseLevel.Demo)
                {
                    return false;
                }

                // Each Retry forces a fresh key read with the same cached scanner name. The loop
                // ends with true when the level becomes sufficient or with false on Cancel, and a
                // failing native read throws out of it.
                while (licenseLevel < scannerLevel)
                {
                    DialogResult result = ToolkitMessageBox.Show(
                        string.Format(Resources.LicenseInsufficientForScannerError, scannerName, scannerLevel),
                        Resources.LicenseInsufficientForScannerCaption,
                        MessageBoxButtons.RetryCancel);
                    if (result == DialogResult.Cancel)
                    {
                        return false;
                    }

                    licenseLevel = AcquireLicense(m_ScannerName, true);
                }

                return true;
            }
        }

        private static EclipseLicenseLevel GetEclipseLicenseInfo(string scannerName, bool bForceDongleRead)
        {
            lock (m_Lock)
            {
                // Both structs start zeroed, so fields not set below, such as
                // copyProtectionKPMHandle and IPfeatureID, go out as zero.
                SecurityMgrLicenseRequest request = default(SecurityMgrLicenseRequest);
                SecurityMgrLicenseInfo info = default(SecurityMgrLicenseInfo);

                // Marshal.SizeOf gives the unmanaged size including the fixed arrays, so the
                // native side receives each struct's byte size as laid out here.
                request.size = Marshal.SizeOf<SecurityMgrLicenseRequest>(request);
                request.featureID = eSecFeatureEclipse;
                request.attributeStoreHandle = 0;
                // Allocated at exactly SEC_MAX_SCANNER_NAME + 1 to match the field's SizeConst; a
                // new char array is already zero-filled.
                request.szScannerName = new char[SEC_MAX_SCANNER_NAME + 1];
                request.szScannerName.Initialize();
                request.SpecialRequestFlags = bForceDongleRead ? SEC_LIC_REQ_FORCE_DONGLE_RD : 0;
                info.size = Marshal.SizeOf<SecurityMgrLicenseInfo>(info);

                int index = 0;
                // Copies the name character by character and terminates it; for example, "ABC"
                // fills slots 0 to 2 and puts '\0' at index 3. A null name throws
                // NullReferenceException, and a name longer than SEC_MAX_SCANNER_NAME characters
                // throws IndexOutOfRangeException.
                foreach (char c in scannerName)
                {
                    request.szScannerName[index++] = c;
                }
                request.szScannerName[index] = '\0';

                int result = SecurityManager_GetLicenseInfo(ref request, ref info);
                // Any nonzero status is treated as an error and raised together with the status
                // code.
                if (result != 0)
                {
                    throw new ToolkitException(null, Resources.SecurityManager_GetLicenseInfoException, result);
                }

                // licenseCode must equal one SecurityManagerEclipseLicenseLevels value exactly, or
                // SecurityMgrToEclipseLevel throws UnexpectedValueException.
                EclipseLicenseLevel level = SecurityMgrToEclipseLevel((SecurityManagerEclipseLicenseLevels)info.licenseCode);
                // Records that a real license was seen; GetScannerLicense uses this flag to decide
                // whether to prompt.
                if (level > EclipseLicenseLevel.Demo)
                {
                    m_LicenseDetected = true;
                }
                return level;
            }
        }

        /// <summary>
        /// Checks the license while scanning is in progress.
        /// </summary>
        public static bool LicenseCheckDuringScanning(EclipseLicenseLevel currentScannerLevel, out EclipseLicenseLevel scannerLevel)
        {
            lock (m_Lock)
            {
                // A Demo current level is replaced by the reserved level, which also refreshes
                // m_ScannerName; any other level is kept as given.
                scannerLevel = currentScannerLevel == EclipseLicenseLevel.Demo ? GetReservedScannerLicenseLevel() : currentScannerLevel;
                if (ToolkitManager.UsingGaltarixDesktop)
                {
                    return true;
                }

                // Always forces a key read and goes straight to the native query, because the
                // desktop case has already returned.
                EclipseLicenseLevel licenseLevel = GetEclipseLicenseInfo(m_ScannerName, true);
                return licenseLevel >= scannerLevel;
            }
        }

        private static EclipseLicenseLevel AcquireLicense(string scannerName, bool bForceDongleRead)
        {
            lock (m_Lock)
            {
                // Desktop mode reads the stored VRS setting and ignores both scannerName and
                // bForceDongleRead.
                return ToolkitManager.UsingGaltarixDesktop ? GetVrsLicenseLevel() : GetEclipseLicenseInfo(scannerName, bForceDongleRead);
            }
        }

        /// <summary>
        /// Gets the current license level.
        /// </summary>
        public static EclipseLicenseLevel GetLicenseLevel()
        {
            // Uses the cached native state without forcing a key read.
            return GetLicenseLevel(false);
        }

        /// <summary>
        /// Gets the scan license level reported by the security manager.
        /// </summary>
        public static EclipseLicenseLevel GetSecurityManagerLicense()
        {
            int state, licenseFound, licenseRequired, globalBag;
            bool permitted;
            StringBuilder scannerMake = new StringBuilder(SEC_MAX_SCANNER_NAME);
            StringBuilder scannerModel = new StringBuilder(SEC_MAX_SCANNER_NAME);

            // Queries feature ID 1, not eSecFeatureEclipse, into fixed-size make and model
            // buffers.
            int result = SecurityManager_GetCurrentStateEx(1, out permitted, out state, out licenseFound, out licenseRequired, out globalBag, scannerMake, scannerModel);
            // Only a successful, permitted result is mapped, and codes 2, 4 and 8 equal
            // eSecFeatureScanDesktop, Workgroup and Production. Any other code, a failure status
            // or a refusal gives Unknown instead of throwing.
            if (result == 0 && permitted)
            {
                switch (licenseFound)
                {
                    case 2:
                        return EclipseLicenseLevel.VRSDesktop;
                    case 4:
                        return EclipseLicenseLevel.VRSWorkgroup;
                    case 8:
                        return EclipseLicenseLevel.VRSProduction;
                }
            }
            return EclipseLicenseLevel.Unknown;
        }

        /// <summary>
        /// Gets the current license level.
        /// </summary>
        /// <param name="bForceCheck">Whether to force a read of the license key.</param>
        public static EclipseLicenseLevel GetLicenseLevel(bool bForceCheck)
        {
            lock (m_Lock)
            {
                if (ToolkitManager.UsingGaltarixDesktop)
                {
                    return GetVrsLicenseLevel();
                }

                // A forced check returns the key-read result directly, without the SHV-to-Import
                // upgrade below.
                if (bForceCheck)
                {
                    return AcquireLicense(m_ScannerName, true);
                }

                bool permitted;
                int state, licenseFound, licenseRequired, globalBag;
                StringBuilder scannerMake = new StringBuilder(256);
                StringBuilder scannerModel = new StringBuilder(256);

                // The unforced path reads licenseFound from the current state rather than issuing
                // a license request.
                int result = SecurityManager_GetCurrentStateEx(eSecFeatureEclipse, out permitted, out state, out licenseFound, out licenseRequired, out globalBag, scannerMake, scannerModel);
                if (result != 0)
                {
                    throw new ToolkitException(null, Resources.SecurityManager_GetCurrentStateExException, result);
                }

                EclipseLicenseLevel level = SecurityMgrToEclipseLevel((SecurityManagerEclipseLicenseLevels)licenseFound);
                // SHV is reported as Import when the file-import feature is also licensed. For
                // example, licenseFound 67108864 maps to SHV; the result is Import if
                // GetLicenseLevelFileImport returns Import, and SHV otherwise.
                return level == EclipseLicenseLevel.SHV && GetLicenseLevelFileImport() == EclipseLicenseLevel.Import ? EclipseLicenseLevel.Import : level;
            }
        }

        private static EclipseLicenseLevel GetVrsLicenseLevel()
        {
            // The setting is cast straight to EclipseLicenseLevel with no mapping or range check,
            // so the stored integer must already use EclipseLicenseLevel's values.
            int license = 0;
            KPM.GetSimpleSetting(KPM.SourceKPM, 2192, ref license, "VrsLicense");
            return (EclipseLicenseLevel)license;
        }

        private static EclipseLicenseLevel GetLicenseLevelFileImport()
        {
            lock (m_Lock)
            {
                bool permitted;
                int state, licenseFound, licenseRequired, globalBag;
                StringBuilder scannerMake = new StringBuilder(256);
                StringBuilder scannerModel = new StringBuilder(256);

                int result = SecurityManager_GetCurrentStateEx(eSecFeatureVRSDisk, out permitted, out state, out licenseFound, out licenseRequired, out globalBag, scannerMake, scannerModel);
                if (result != 0)
                {
                    throw new ToolkitException(null, Resources.SecurityManager_GetCurrentStateExException, result);
                }

                // Import needs both permission and a licenseFound equal to eSecFeatureVRSDisk.
                // Anything else, including a permitted result with a different code, gives Demo.
                return permitted && licenseFound == eSecFeatureVRSDisk ? EclipseLicenseLevel.Import : EclipseLicenseLevel.Demo;
            }
        }

        /// <summary>
        /// Gets the license level required by the current scanner.
        /// </summary>
        public static EclipseLicenseLevel GetReservedScannerLicenseLevel()
        {
            lock (m_Lock)
            {
                if (ToolkitManager.UsingFolderScan)
                {
                    // Folder scanning always reserves Desktop without any native call and leaves
                    // m_ScannerName unchanged.
                    return EclipseLicenseLevel.Desktop;
                }

                if (ToolkitManager.UsingGaltarixDesktop || ToolkitManager.UsingVrsEclipseApp)
                {
                    // Also covers the VRS Eclipse app, unlike AcquireLicense, which checks only
                    // UsingGaltarixDesktop.
                    return GetVrsLicenseLevel();
                }

                bool permitted;
                int state, licenseFound, licenseRequired, globalBag;
                StringBuilder scannerMake = new StringBuilder(256);
                StringBuilder scannerModel = new StringBuilder(256);

                int result = SecurityManager_GetCurrentStateEx(eSecFeatureEclipse, out permitted, out state, out licenseFound, out licenseRequired, out globalBag, scannerMake, scannerModel);
                if (result != 0)
                {
                    throw new ToolkitException(null, Resources.SecurityManager_GetCurrentStateExException, result);
                }

                StringBuilder scannerName = new StringBuilder(SEC_MAX_SCANNER_NAME);
                // The size passed in matches the StringBuilder's capacity.
                int scannerNameSize = SEC_MAX_SCANNER_NAME;
                int nameResult = SecurityManager_GetCurrentScannerName(eSecFeatureEclipse, scannerName, ref scannerNameSize);
                // Unlike the other native calls, where zero means success, a zero result here is
                // taken as failure.
                if (nameResult == 0)
                {
                    throw new ToolkitException(null, Resources.SecurityManager_GetCurrentScannerNameException);
                }

                // Cached for all later license requests. The return value is the level the scanner
                // requires (licenseRequired), not the level found.
                m_ScannerName = scannerName.ToString();
                return SecurityMgrToEclipseLevel((SecurityManagerEclipseLicenseLevels)licenseRequired);
            }
        }

        /// <summary>
        /// Converts a security manager license level to an <see cref="EclipseLicenseLevel"/>.
        /// </summary>
        public static EclipseLicenseLevel SecurityMgrToEclipseLevel(SecurityManagerEclipseLicenseLevels level)
        {
            // Matches exact values only; a code with extra bits set, or any unlisted value, throws
            // UnexpectedValueException.
            switch (level)
            {
                case SecurityManagerEclipseLicenseLevels.eSecFeatureEclipseNone:
                    return EclipseLicenseLevel.Demo;
                case SecurityManagerEclipseLicenseLevels.eSecFeatureEclipseDesktop:
                    return EclipseLicenseLevel.Desktop;
                case SecurityManagerEclipseLicenseLevels.eSecFeatureEclipseWorkgroup:
                    return EclipseLicenseLevel.Workgroup;
                case SecurityManagerEclipseLicenseLevels.eSecFeatureEclipseWorkstation:
                    return EclipseLicenseLevel.Workstation;
                case SecurityManagerEclipseLicenseLevels.eSecFeatureEclipseProdLV:
                    return EclipseLicenseLevel.LV;
                case SecurityManagerEclipseLicenseLevels.eSecFeatureEclipseProdMV:
                    return EclipseLicenseLevel.MV;
                case SecurityManagerEclipseLicenseLevels.eSecFeatureEclipseProdHV:
                    return EclipseLicenseLevel.HV;
                case SecurityManagerEclipseLicenseLevels.eSecFeatureEclipseProdSHV:
                    return EclipseLicenseLevel.SHV;
                case SecurityManagerEclipseLicenseLevels.eSecFeatureEclipseDisk:
                    return EclipseLicenseLevel.Import;
                default:
                    throw new UnexpectedValueException(null, level);
            }
        }

        private static EclipseLicenseLevel SecurityMgrToVRSLevel(SecurityManagerVRSLicenseLevels level)
        {
            // eSecFeatureUnknown (0) becomes VRSDemo; the codes from 16 upward, except
            // eSecFeatureVRSDisk, throw UnexpectedValueException.
            switch (level)
            {
                case SecurityManagerVRSLicenseLevels.eSecFeatureUnknown:
                    return EclipseLicenseLevel.VRSDemo;
                case SecurityManagerVRSLicenseLevels.eSecFeatureScanStandard:
                    return EclipseLicenseLevel.VRSBasic;
                case SecurityManagerVRSLicenseLevels.eSecFeatureScanDesktop:
                    return EclipseLicenseLevel.VRSDesktop;
                case SecurityManagerVRSLicenseLevels.eSecFeatureScanWorkgroup:
                    return EclipseLicenseLevel.VRSWorkgroup;
                case SecurityManagerVRSLicenseLevels.eSecFeatureScanProduction:
                    return EclipseLicenseLevel.VRSProduction;
                case SecurityManagerVRSLicenseLevels.eSecFeatureVRSDisk:
                    return EclipseLicenseLevel.VRSImport;
                default:
                    throw new UnexpectedValueException(null, level);
            }
        }

        /// <summary>
        /// Values returned as licenseCode, licenseFound and licenseRequired for the Eclipse
        /// feature, compared by exact value in SecurityMgrToEclipseLevel.
        /// </summary>
        public enum SecurityManagerEclipseLicenseLevels : int
        {
            eSecFeatureEclipseNone = 0,
            eSecFeatureEclipseDesktop = 2097152,
            eSecFeatureEclipseWorkgroup = 4194304,
            eSecFeatureEclipseWorkstation = 4456448,
            eSecFeatureEclipseProdLV = 8388608,
            eSecFeatureEclipseProdMV = 16777216,
            eSecFeatureEclipseProdHV = 33554432,
            eSecFeatureEclipseProdSHV = 67108864,
            eSecFeatureEclipseDisk = 536870912,
        }

        /// <summary>
        /// Power-of-two VRS feature codes; only the first five and eSecFeatureVRSDisk have a
        /// mapping.
        /// </summary>
        private enum SecurityManagerVRSLicenseLevels : int
        {
            eSecFeatureUnknown = 0,
            eSecFeatureScanStandard = 1,
            eSecFeatureScanDesktop = 2,
            eSecFeatureScanWorkgroup = 4,
            eSecFeatureScanProduction = 8,
            eSecFeatureBasicIP = 16,
            eSecFeatureBarcode = 32,
            eSecFeatureAdvBarcode = 64,
            eSecFeatureAIPE = 128,
            eSecFeatureVRS = 256,
            eSecFeatureVRSDisk = 512,
            eSecFeatureKLIP = 1024,
            eSecFeatureVRSPlus = 2048,
        }

        /// <summary>
        /// Pack = 1 leaves no padding, and the bool field marshals by default as a 4-byte Win32
        /// BOOL, so the struct is seven 4-byte values.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        private struct SecurityMgrLicenseInfo
        {
            public int size;
            public int featureID;
            public bool featurePermitted;
            public int licenseStatus;
            public int licenseCode;
            public int licenseState;
            public int licenseRequired;
        }

        /// <summary>
        /// Field order and the SizeConst lengths fix the unmanaged layout; Marshal.SizeOf of this
        /// layout is what goes into size.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 4)]
        private struct SecurityMgrLicenseRequest
        {
            public int size;
            public int featureID;
            public int attributeStoreHandle;
            public int copyProtectionKPMHandle;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = SEC_MAX_PRODUCT_NAME + 1)]
            public char[] szProductName;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = SEC_MAX_PRODUCT_VERSION + 1)]
            public char[] szProductVersion;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = SEC_MAX_OEM_CODE + 1)]
            public char[] szOEMCode;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = SEC_MAX_SCANNER_NAME + 1)]
            public char[] szScannerName;
            public int IPfeatureID;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = SEC_MAX_SCANNER_NAME + 1)]
            public char[] szScannerMake;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = SEC_MAX_SCANNER_NAME + 1)]
            public char[] szScannerModel;
            /// <summary>
            /// Carries SEC_LIC_REQ_FORCE_DONGLE_RD when a key read is forced.
            /// </summary>
            public int SpecialRequestFlags;
        }
    }
}
