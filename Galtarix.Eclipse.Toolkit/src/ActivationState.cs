/*
 * Takes a snapshot of the current license and machine details for the activation dialog. The
 * constructor reads the product version, VRS version, scanner, machine ID, product name and
 * license status from ToolkitManager.TheLicenseManager once. Later changes in the license manager
 * do not update the object. Fields the user enters, such as name, company, email, part and serial
 * numbers and the codes, start empty and are filled through their setters. ActivationUI creates
 * one instance and passes it to the dialog manager's Load.
 */
using System;

namespace Galtarix.Eclipse.Toolkit
{
  public class ActivationState
  {
    #region "Construction"
    public ActivationState()
    {
      m_UserName = string.Empty;
      m_Company = string.Empty;
      m_Email = string.Empty;
      m_PartNumber = string.Empty;
      m_SerialNumber = string.Empty;
      m_ProductCode = string.Empty;
      m_LicenseCode = string.Empty;

      m_Version = ToolkitManager.TheLicenseManager.CurrentProductVersion;
      m_VrsVersion = ToolkitManager.TheLicenseManager.CurrentVrsVersion;
      m_Scanner = ToolkitManager.TheLicenseManager.CurrentScanner;
      m_MachineID = ToolkitManager.TheLicenseManager.CurrentMachineId;
      m_LicenseFile = string.Empty;
      m_LicensingVRSServer = ToolkitManager.UsingVrsServer;

      // A license counts as in grace during its grace period and also after that period has
      // expired, so an expired grace license still reports true.
      m_LicenseInGrace = ToolkitManager.TheLicenseManager.InGracePeriod || ToolkitManager.TheLicenseManager.GracePeriodExpired;
      m_LicenseActive = ToolkitManager.TheLicenseManager.CurrentLicenseActivated;
      // True when the license is in either grace state or is activated. For example, expired grace
      // and not activated gives true.
      m_LicenseInUse = m_LicenseInGrace || m_LicenseActive;

      m_OEMName = ToolkitManager.TheLicenseManager.CurrentProductName;
    }
    #endregion

    #region "Properties"
    public string UserName
    {
      get { return m_UserName; }
      set { m_UserName = value; }
    }

    public string Company
    {
      get { return m_Company; }
      set { m_Company = value; }
    }

    public string Email
    {
      get { return m_Email; }
      set { m_Email = value; }
    }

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

    public string Version
    {
      get { return m_Version; }
      set { m_Version = value; }
    }

    public string VrsVersion
    {
      get { return m_VrsVersion; }
      set { m_VrsVersion = value; }
    }

    public string Scanner
    {
      get { return m_Scanner; }
      set { m_Scanner = value; }
    }

    public string MachineID
    {
      get { return m_MachineID; }
      set { m_MachineID = value; }
    }

    public string LicenseCode
    {
      get { return m_LicenseCode; }
      set { m_LicenseCode = value; }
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

    public bool LicenseActive
    {
      get { return m_LicenseActive; }
      set { m_LicenseActive = value; }
    }

    /// <summary>
    /// Holds the value computed in the constructor; setting LicenseInGrace or LicenseActive
    /// afterwards does not recompute it.
    /// </summary>
    public bool LicenseInUse
    {
      get { return m_LicenseInUse; }
      set { m_LicenseInUse = value; }
    }

    /// <summary>
    /// Read-only, unlike the other properties: it keeps the value ToolkitManager.UsingVrsServer had
    /// when the object was constructed.
    /// </summary>
    public bool LicensingVRSServer
    {
      get { return m_LicensingVRSServer; }
    }
    #endregion

    #region Private Fields
    private string m_UserName;
    private string m_Company;
    private string m_Email;
    private string m_PartNumber;
    private string m_SerialNumber;
    private string m_ProductCode;
    private string m_Version;
    private string m_VrsVersion;
    private string m_Scanner;
    private string m_MachineID;
    private string m_LicenseCode;
    private string m_OEMName;
    private string m_LicenseFile;

    private bool m_LicenseInGrace;
    private bool m_LicenseActive;
    private bool m_LicenseInUse;
    private bool m_LicensingVRSServer;
    #endregion
  }
}
