/*
 * Takes a snapshot of the current license's part number, serial number, product code, product name
 * and status from ToolkitManager.TheLicenseManager when constructed, for use by the deactivation
 * dialogs. LicenseFile starts empty. DeactivationDialogManager sets it only on the offline path,
 * from GenerateDeactivateFile.
 */
namespace Galtarix.Eclipse.Toolkit
{
  public class DeactivationState
  {
    #region "Construction"
    public DeactivationState()
    {
      m_PartNumber = ToolkitManager.TheLicenseManager.CurrentPartNumber;
      m_SerialNumber = ToolkitManager.TheLicenseManager.CurrentSerialNumber;
      m_ProductCode = ToolkitManager.TheLicenseManager.CurrentProductCode;

      m_OEMName = ToolkitManager.TheLicenseManager.CurrentProductName;

      // Grace here includes an expired grace period, as in
      // LicenseControllerGroupManager.UpdateDeactivate. Such a license is routed to local removal
      // instead of server deactivation.
      m_LicenseInGrace = ToolkitManager.TheLicenseManager.InGracePeriod || ToolkitManager.TheLicenseManager.GracePeriodExpired;
      // When this is false, DeactivationUI shows a warning and does not open the dialog.
      m_LicensePresent = ToolkitManager.TheLicenseManager.CurrentLicenseInUse;
      m_LicenseFile = string.Empty;
    }
    #endregion

    #region "Properties"
    public string PartNumber
    {
      get { return m_PartNumber; }
      set { m_PartNumber = value; }
    }

    public string SerialNumber
    {
      get { return m_SerialNumber; }
      set { m_SerialNumber = value; }
    }

    public string ProductCode
    {
      get { return m_ProductCode; }
      set { m_ProductCode = value; }
    }

    public string OEMName
    {
      get { return m_OEMName; }
      set { m_OEMName = value; }
    }

    public string LicenseFile
    {
      get { return m_LicenseFile; }
      set { m_LicenseFile = value; }
    }

    public bool LicenseInGrace
    {
      get { return m_LicenseInGrace; }
      set { m_LicenseInGrace = value; }
    }

    public bool LicensePresent
    {
      get { return m_LicensePresent; }
      set { m_LicensePresent = value; }
    }
    #endregion

    #region Private Fields
    private string m_PartNumber;
    private string m_SerialNumber;
    private string m_ProductCode;
    private string m_OEMName;
    private string m_LicenseFile;

    private bool m_LicenseInGrace;
    private bool m_LicensePresent;
    #endregion
  }
}
