/*
 * Wraps a native library's exported stdcall functions, loaded from the assembly's own directory,
 * in static methods that read and write user identity, read scanner and product identifiers,
 * derive a product code, check a license code and produce a deactivation code. Each read method
 * allocates StringBuilder buffers of MAX_PATH capacity, lets the native call fill them, then turns
 * them into strings. Write and check methods pass their strings straight through. The class keeps
 * no state of its own between calls.
 */
using System.Runtime.InteropServices;
using System.Text;

namespace Galtarix.Eclipse.Toolkit
{
  internal class KAdminServices
  {
    #region Imported functions and constants

    /// <summary>
    /// Capacity of every StringBuilder handed to the native functions as an output buffer.
    /// </summary>
    public const int MAX_PATH = 260;

    [DllImport("KAdminServices.dll", CallingConvention=CallingConvention.StdCall)]
    [DefaultDllImportSearchPaths(DllImportSearchPath.AssemblyDirectory)]
    private static extern void KAdminServics_GetUserIdent( StringBuilder sbUserName, StringBuilder sbCompany, StringBuilder sbEmail, StringBuilder sbSendEmail);

    [DllImport("KAdminServices.dll", CallingConvention = CallingConvention.StdCall)]
    [DefaultDllImportSearchPaths(DllImportSearchPath.AssemblyDirectory)]
    private static extern void KAdminServics_SetUserIdent(string strUserName, string strCompany, string strEmail, string strSendEmail);

    [DllImport("KAdminServices.dll", CallingConvention = CallingConvention.StdCall)]
    [DefaultDllImportSearchPaths(DllImportSearchPath.AssemblyDirectory)]
    private static extern void KAdminServics_GetScannerID(StringBuilder sbScannerID);

    [DllImport("KAdminServices.dll", CallingConvention=CallingConvention.StdCall)]
    [DefaultDllImportSearchPaths(DllImportSearchPath.AssemblyDirectory)]
    private static extern KASLicenseLevel KAdminServics_GetLicenseLevel();

    [DllImport("KAdminServices.dll", CallingConvention=CallingConvention.StdCall)]
    [DefaultDllImportSearchPaths(DllImportSearchPath.AssemblyDirectory)]
    private static extern void KAdminServics_GetProductIdent(StringBuilder sbPartNum, StringBuilder sbSerialNum, StringBuilder sbChecksum);

    [DllImport("KAdminServices.dll", CallingConvention=CallingConvention.StdCall)]
    [DefaultDllImportSearchPaths(DllImportSearchPath.AssemblyDirectory)]
    private static extern void KAdminServics_GetProductCode(string strPartNum, string strSerialNum, StringBuilder sbProdCode);

    [DllImport("KAdminServices.dll", CallingConvention=CallingConvention.StdCall)]
    [DefaultDllImportSearchPaths(DllImportSearchPath.AssemblyDirectory)]
    private static extern bool KAdminServics_CheckLicenseCode(string strProdCode, string strMachId, string strLicCode);

    [DllImport("KAdminServices.dll", CallingConvention=CallingConvention.StdCall)]
    [DefaultDllImportSearchPaths(DllImportSearchPath.AssemblyDirectory)]
    private static extern void KAdminServics_GetDeactivationCode2(string strLicCode, StringBuilder sbDeactCode);

    #endregion Imported functions and constants

    #region Public methods

    public static void GetUserIdent(out string strUserName, out string strCompany, out string strEmail, out bool bSendEmail)
    {
      StringBuilder sbUserName    = new StringBuilder(string.Empty, MAX_PATH);
      StringBuilder sbCompany     = new StringBuilder(string.Empty, MAX_PATH);
      StringBuilder sbEmail       = new StringBuilder(string.Empty, MAX_PATH);
      StringBuilder sbSendEmail   = new StringBuilder(string.Empty, MAX_PATH);

      KAdminServics_GetUserIdent(sbUserName, sbCompany, sbEmail, sbSendEmail);

      strUserName = sbUserName.ToString();
      strCompany  = sbCompany.ToString();
      strEmail    = sbEmail.ToString();
      // Any text other than exactly "0" yields true, so "1" gives true and "0" gives false.
      bSendEmail  = sbSendEmail.ToString() != "0";
    }

    public static void SetUserIdent(string strUserName, string strCompany, string strEmail, bool bSendEmail)
    {
      // Encodes the flag as "1" or "0", which GetUserIdent's != "0" test maps back to the same
      // bool.
      KAdminServics_SetUserIdent(strUserName, strCompany, strEmail, bSendEmail ? "1" : "0");
    }

    public static string GetScannerID()
    {
      StringBuilder sbScannerID = new StringBuilder(string.Empty, KAdminServices.MAX_PATH);

      KAdminServics_GetScannerID(sbScannerID);

      return sbScannerID.ToString();
    }

    public static KAdminServices.KASLicenseLevel GetLicenseLevel()
    {
      // There is no range check, so a native value with no named member still comes back as a
      // KASLicenseLevel.
      return KAdminServics_GetLicenseLevel();
    }

    public static void GetProductIdent(out string strPartNum, out string strSerialNum, out string strChecksum)
    {
      StringBuilder sbPartNum   = new StringBuilder(string.Empty, MAX_PATH);
      StringBuilder sbSerialNum = new StringBuilder(string.Empty, MAX_PATH);
      StringBuilder sbChecksum  = new StringBuilder(string.Empty, MAX_PATH);

      KAdminServics_GetProductIdent(sbPartNum, sbSerialNum, sbChecksum);

      strPartNum   = sbPartNum.ToString();
      strSerialNum = sbSerialNum.ToString();
      strChecksum  = sbChecksum.ToString();
    }

    public static string GetProductCode(string strPartNumber, string strSerialNumber)
    {
      StringBuilder sbProductCode = new StringBuilder(string.Empty, MAX_PATH);

      // The product code is computed natively from the part number and serial number passed in.
      KAdminServics_GetProductCode(strPartNumber, strSerialNumber, sbProductCode);

      return sbProductCode.ToString();
    }

    public static bool CheckLicenseCode(string strProductCode, string strMachineId, string strLicenseCode)
    {
      // The native result is returned unchanged; only the native side decides whether the three
      // codes match.
      return KAdminServics_CheckLicenseCode(strProductCode, strMachineId, strLicenseCode);
    }

    public static string GetDeactivationCode(string strLicenseCode)
    {
      StringBuilder sbDeactCode = new StringBuilder(string.Empty, MAX_PATH);

      // Only the license code is passed here, unlike CheckLicenseCode, which also takes the
      // product code and machine id.
      KAdminServics_GetDeactivationCode2(strLicenseCode, sbDeactCode);

      return sbDeactCode.ToString();
    }

    #endregion Public methods
    /// <summary>
    /// None is 0 and each later member takes the next value in declaration order, so Purchased is 1
    /// and Production is 5. Reordering the members would change which native values map to which
    /// level.
    /// </summary>
    public enum KASLicenseLevel
    {
      None      = 0,
      Purchased,
      Standard,
      Desktop,
      Workgroup,
      Production,
    }

  } //*** class KAdminServices ***
}
