using System;
using System.Windows.Forms;

namespace Galtarix.Eclipse.Toolkit.Licensing
{
  /// <summary>
  /// Class representing a license for Galtarix Express product
  /// </summary>
  public class ExpressLicense : ISerialize
  {
    #region ExpressLicense properties

    // User properties
    public string UserName
    {
      get { return m_UserName; }
      set { m_UserName = value; }
    }

    // Company name
    public string CompanyName
    {
      get { return m_CompanyName; }
      set { m_CompanyName = value; }
    }

    // Email address
    public string Email
    {
      get{ return m_Email;}
      set{ m_Email = value;}
    }

    // Part Number property
    public string PartNumber
    {
      get{ return m_PartNumber;}
      set{ m_PartNumber = value;}
    }

    // Version part of the part number
    public int LicenseVersion
    {
      get{ return m_nLicenseVersion;}
    }

    // Serial Number property
    public string SerialNumber
    {
      get{ return m_SerialNumber;}
      set{ m_SerialNumber = value;}
    }

    // Product Code property
    public string ProductCode
    {
      get{ return m_ProductCode;}
      set{ m_ProductCode = value;}
    }

    // License Code property
    public string LicenseCode
    {
      get{ return m_LicenseCode;}
      set{ m_LicenseCode = value;}
    }

    // Deactivation code property
    public string DeactivationCode
    {
      get{ return m_DeactivationCode;}
    }

    // Calculated license level property
    public EclipseLicenseLevel LicenseLevel
    {
      get{ return m_LicenseLevel; }
    }

    // Calculated license state property
    public TheLicenseState LicenseState
    {
      get{ return m_LicenseState; }
    }

    // Calculated Machine ID property
    public string MachineID
    {
      get{ return m_MachineId; }
    }

    // Scanner property
    public string Scanner
    {
      get{ return m_Scanner; }
    }

    // Application product name property
    public string ProductName
    {
      get{ return m_ProductName; }
    }

    // Application version property
    public string ProductVersion
    {
      get{ return m_ProductVersion; }
    }

    // Vrs version property
    public string VrsVersion
    {
      get{ return m_VrsVersion; }
    }

    // Trial period end date property
    internal System.DateTime TrialPeriodEnd
    {
      get{ return m_TrialPeriodEnd; }
    } 

    // Grace period end date property
    internal System.DateTime GracePeriodEnd
    {
      get{ return m_GracePeriodEnd; }
    } 

    // Calculated time of last saving to file
    internal System.DateTime TimeLastSaved
    {
      get{ return m_TimeLastSaved; }
      set{ m_TimeLastSaved = value; }
    }

    // Flag set if detected attempt to turn clock back
    internal bool ClockSetBack
    {
      get 
      { 
        return m_bClockSetBack; 
      }
      set 
      { 
        m_bClockSetBack = value; 
      }
    }
    
    #endregion

    #region Member variables

    // General license information
    private string      m_UserName = String.Empty;
    private string      m_CompanyName = String.Empty;
    private string      m_Email = String.Empty;
    private string      m_PartNumber = String.Empty;
    private int         m_nLicenseVersion;
    private string      m_SerialNumber = String.Empty;
    private string      m_ProductCode = String.Empty;
    private string      m_LicenseCode = String.Empty;
    private string      m_DeactivationCode = String.Empty;
    private EclipseLicenseLevel    m_LicenseLevel = EclipseLicenseLevel.Demo;
    private TheLicenseState        m_LicenseState;
    
    private string      m_MachineId = String.Empty;
    private string      m_Scanner = String.Empty;
    private string      m_ProductName = String.Empty;
    private string      m_ProductVersion = String.Empty;
    private string      m_VrsVersion = String.Empty;
 
    // Date/time variables to track usage periods and violation of license terms
    private System.DateTime m_LastActivateReminder = System.DateTime.MinValue;
    private System.DateTime m_NextActivateReminder = System.DateTime.MinValue;
    private System.DateTime m_TrialPeriodStart = System.DateTime.MinValue;
    private System.DateTime m_TrialPeriodEnd = System.DateTime.MinValue;
    private System.DateTime m_GracePeriodStart = System.DateTime.MinValue;
    private System.DateTime m_GracePeriodEnd = System.DateTime.MinValue;
    private System.DateTime m_ActivationDate = System.DateTime.MinValue;
    private System.DateTime m_DeactivationDate = System.DateTime.MinValue;
    private System.DateTime m_TimeLastSaved = System.DateTime.MinValue;
    private bool m_bClockSetBack = false;

    #endregion

    #region Constructors

    // Default constructor
    public ExpressLicense()
    {}

    // Construct a new license based on License State
    internal ExpressLicense(TheLicenseState licenseState)
    {
      // Create the ExpressLicense based on the license type
      m_LicenseState = licenseState;
      
      // Under a VRS server the scanner ID and VRS version are left empty rather than queried.
      m_Scanner = ToolkitManager.UsingVrsServer ? String.Empty : KAdminServices.GetScannerID();

      m_ProductName = ToolkitManager.ApplicationName;
      m_ProductVersion = Application.ProductVersion;
      m_VrsVersion = ToolkitManager.UsingVrsServer ? String.Empty : Utils.GetVersionInfo();
      // This is a trial license
      if(m_LicenseState.Equals(TheLicenseState.TrialPeriod))
      {
        m_LicenseLevel = EclipseLicenseLevel.Evaluation;
        m_SerialNumber = "TrialLicense";

        // set the trial period start/end
        m_TrialPeriodStart = System.DateTime.Now;
        // The end date is informational. TrialPeriodRemaining works from the start date plus
        // ToolkitManager.ApplicationTrialPeriod.
        m_TrialPeriodEnd = m_TrialPeriodStart + TimeSpan.FromDays( ToolkitManager.ApplicationTrialPeriod );
        m_LastActivateReminder = System.DateTime.Now;

        // grab the Machine ID even if in Trial mode 
        m_MachineId = GaltarixLicenseManager.GetMachineId(true);
      }
      else if(m_LicenseState.Equals( TheLicenseState.New ) || m_LicenseState.Equals( TheLicenseState.Automatic ))
      {
        // Get the user information
        bool dummy;
        // The fourth output of GetUserIdent is discarded.
        KAdminServices.GetUserIdent( out m_UserName, out m_CompanyName, out m_Email, out dummy );

        m_MachineId = GaltarixLicenseManager.GetMachineId(true);

        if (m_LicenseState.Equals(TheLicenseState.Automatic))
        {
          ConvertLicenseToAutomatic();
        }
      }
    }

    #endregion

    /// <summary>
    /// Get the license level from the part number
    /// </summary>
    /// <param name="partNumber"></param>
    /// <returns></returns>
    private EclipseLicenseLevel GetLevelFromPartNumber(string partNumber)
    {
      EclipseLicenseLevel LicenseLevel = EclipseLicenseLevel.Demo;
      // Move over by one character to read level
      int nPos = partNumber.IndexOf('-') + 1;
      if (nPos > 0)
      {
        switch (partNumber.Substring(nPos, 1))
        {
          case "B":
            LicenseLevel = EclipseLicenseLevel.Basic;
            break;

          case "D":
            LicenseLevel = EclipseLicenseLevel.Desktop;
            break;

          case "W":
            LicenseLevel = EclipseLicenseLevel.Workgroup;
            break;

          case "K":
            LicenseLevel = EclipseLicenseLevel.Workstation;
            break;

          case "L":
            LicenseLevel = EclipseLicenseLevel.LV;
            break;

          case "M":
            LicenseLevel = EclipseLicenseLevel.MV;
            break;

          case "H":
            LicenseLevel = (ToolkitManager.UsingEvvoNor ? EclipseLicenseLevel.HighPerformance : EclipseLicenseLevel.HV);
            break;
            
          case "S":
            LicenseLevel = EclipseLicenseLevel.SHV;
            break;
        }
      }

      return LicenseLevel;
    }

    /// <summary>
    /// Shallow copy of this license.
    /// </summary>
    /// <returns></returns>
    internal ExpressLicense Clone()
    {
      // The clone is shallow. All fields are strings, value types or enums, so the copy shares no
      // mutable state.
      return (ExpressLicense)this.MemberwiseClone();
    }

    #region Methods to handle license state changes
    /// <summary>
    /// Get the version from the part number
    /// </summary>
    /// <param name="partNumber"></param>
    /// <returns></returns>
    internal int GetVersionFromPartNumber(string partNumber)
    {
      int nLicenseVersion = 0;

      // Locate the version number
      int nPos = partNumber.Length - 2;
      // The version is the last two characters. "KX-SS00-0001" yields 1. A non-numeric tail yields
      // 0, and so does a string shorter than two characters.
      if(nPos >= 0)
      {
        int.TryParse(partNumber.Substring(nPos, 2), out nLicenseVersion);
      }

      return nLicenseVersion;
    }

    /// <summary>
    /// Update the system information in case it has changed
    /// </summary>
    internal void UpdateSystemInformation()
    {
      if (ToolkitManager.UsingVrsServer)
      {
         m_Scanner = String.Empty;
      }
      else
      {
        m_Scanner = KAdminServices.GetScannerID();
      }
      m_ProductVersion = Application.ProductVersion;

      if (ToolkitManager.UsingVrsServer)
      {
        m_VrsVersion = String.Empty;
      }
      else
      {
        m_VrsVersion = Utils.GetVersionInfo();
      }
    }

    /// <summary>
    /// Convert an existing valid license to the Automatic license type
    /// </summary>
    internal void ConvertLicenseToAutomatic()
    {
      // Convert this license to an Automatic License
      m_PartNumber = "KX-SS00-0001";
      m_SerialNumber = "<AUTOMATIC_SERIAL_NUMBER>";
      m_ProductCode = "<AUTOMATIC_PRODUCT_CODE>";
      m_LicenseState = TheLicenseState.Automatic;
      m_DeactivationCode = string.Empty;
      m_LicenseCode = string.Empty;

      // Activate derives the version and level from the part number set above. The Automatic state
      // survives because Activate only moves non-Automatic licenses to Activated.
      Activate();
    }

    /// <summary>
    /// Mark the license as "In process" since we're awaiting the user response
    /// </summary>
    internal void MarkLicenseInProcess()
    {
      m_LicenseState = TheLicenseState.InProcess;
      if(string.IsNullOrEmpty(m_SerialNumber))
      {
        m_SerialNumber = "InProcessLicense";
      }
    }

    /// <summary>
    /// Perform any state changes related to the Activate command
    /// </summary>
    internal void Activate()
    {
      // Note the version for the license
      m_nLicenseVersion = GetVersionFromPartNumber(m_PartNumber);

      // Note the level for the license
      m_LicenseLevel = GetLevelFromPartNumber(m_PartNumber);

      // Clear the next activation reminder
      m_NextActivateReminder = System.DateTime.MinValue;

      // Update the activation date
      m_ActivationDate = System.DateTime.Now;

      // Clear the deactivation date
      m_DeactivationDate = System.DateTime.MinValue;

      // Update the grace time period
      m_GracePeriodEnd = System.DateTime.Now;
      // The grace end is stamped now and the start is cleared, so StartGracePeriod will begin a
      // fresh grace period next time.
      m_GracePeriodStart = System.DateTime.MinValue;

      // Mark the license as activated if it was not an Automatic license
      if(!m_LicenseState.Equals(TheLicenseState.Automatic))
      {
        // Mark the license as activated
        m_LicenseState = TheLicenseState.Activated;        
      }
    }

    /// <summary>
    /// Perform any state changes related to the Deactivate command
    /// </summary>
    internal void Deactivate( string deactivationCode )
    {
      m_DeactivationCode = deactivationCode;

      m_LicenseLevel = EclipseLicenseLevel.Demo;

      // Mark the date of the deactivation
      m_DeactivationDate = System.DateTime.Now;

      // Mark the license as deactivated
      m_LicenseState = TheLicenseState.Deactivated;

      // Mark the period in between reminders for no license at all
      UpdateActivateReminderDays(0);
    }

    // return number of days remaining in trial or -1 if expired
    internal int TrialPeriodRemaining()
    {
      // All of these conditions return 0 rather than -1, so callers can tell "not in a trial"
      // apart from "trial expired".
      if (m_bClockSetBack || m_LicenseState != TheLicenseState.TrialPeriod || m_TrialPeriodStart.Equals(System.DateTime.MinValue) || m_LicenseLevel != EclipseLicenseLevel.Evaluation )
        return 0;

      // A current time before the recorded start means the clock was set back. The flag sticks and
      // blocks any further remaining-day counts.
      if (System.DateTime.Now < m_TrialPeriodStart)
      {
        m_bClockSetBack = true;
        return 0;
      }

      TimeSpan timeForTrial = System.DateTime.Now - m_TrialPeriodStart;

      // TimeSpan.Days is whole days, rounded down. With a 30-day trial, 29.9 days elapsed gives 1
      // day left, and 30.0 days expires it.
      if (timeForTrial.Days >= ToolkitManager.ApplicationTrialPeriod)
      {
        m_LicenseLevel = EclipseLicenseLevel.Demo;
        EndTrialPeriod(TheLicenseState.ExpiredTrial);
        return -1;
      }
      return ToolkitManager.ApplicationTrialPeriod - timeForTrial.Days;
    }

    /// <summary>
    /// Mark the end to the trial period for this license
    /// </summary>
    internal void EndTrialPeriod(TheLicenseState newState)
    {
      m_LicenseLevel = EclipseLicenseLevel.Demo;
      m_LicenseState = newState;
      m_TrialPeriodEnd = System.DateTime.Now;
      UpdateActivateReminderDays(ToolkitManager.ApplicationReminderDays);
    }

    // mark the start to the grace period for this license
    internal void StartGracePeriod()
    {
      // Grace Period is only set on the first use case - not subsequent processes
      if ( m_GracePeriodStart.Equals( System.DateTime.MinValue ) )
      {
        m_nLicenseVersion = GetVersionFromPartNumber( m_PartNumber );
        m_LicenseLevel = GetLevelFromPartNumber( m_PartNumber );
        m_LicenseState = TheLicenseState.GracePeriod;
        m_GracePeriodStart = System.DateTime.Now;
        m_GracePeriodEnd = m_GracePeriodStart + TimeSpan.FromDays( ToolkitManager.ApplicationGracePeriod );
        UpdateActivateReminderDays( ToolkitManager.ApplicationReminderDays );
      }
    }

    /// <summary>
    /// Mark the end to the grace period for this license
    /// </summary>
    internal void EndGracePeriod(TheLicenseState newState)
    {
      m_LicenseLevel = EclipseLicenseLevel.Demo;
      m_LicenseState = newState;
      m_GracePeriodEnd = System.DateTime.Now;
      UpdateActivateReminderDays(ToolkitManager.ApplicationReminderDays);
    }

    // Grace Period Remaining - return number of days remaining in grace period, -1 if expired
    internal int GracePeriodRemaining()
    {
      // The Evaluation check keeps trial licenses out of grace counting.
      if (m_bClockSetBack || m_LicenseState != TheLicenseState.GracePeriod || m_GracePeriodStart.Equals( System.DateTime.MinValue ) || m_LicenseLevel == EclipseLicenseLevel.Evaluation)
        return 0;

      if (System.DateTime.Now < m_GracePeriodStart)
      {
        m_bClockSetBack = true;
        return 0;
      }

      TimeSpan timeForLicense = System.DateTime.Now - m_GracePeriodStart;

      // This uses the same whole-day rounding as the trial. Reaching the limit ends the grace
      // period and returns -1.
      if (timeForLicense.Days >= ToolkitManager.ApplicationGracePeriod)
      {
        EndGracePeriod(TheLicenseState.ExpiredGrace);
        return -1;
      }

      return ToolkitManager.ApplicationGracePeriod - timeForLicense.Days;
    }

    // update the activation reminder to nDays from now
    internal void UpdateActivateReminderDays(int nDays)
    {
      m_LastActivateReminder = System.DateTime.Now;
      m_NextActivateReminder = m_LastActivateReminder + TimeSpan.FromDays(nDays);
    }

    /// <summary>
    /// Determine if any reminders are needed
    /// </summary>
    /// <returns></returns>
    internal bool ActivateReminderNeeded()
    {
      // MinValue means no reminder is scheduled; Activate sets it this way.
      if (m_NextActivateReminder.Equals(System.DateTime.MinValue))
      {
        return false;
      }

      // A time earlier than the last reminder means the clock was set back. That forces a reminder
      // and sets the sticky flag.
      if (System.DateTime.Now < m_LastActivateReminder)
      {
        m_bClockSetBack = true;
        return true;
      }

      return System.DateTime.Now >= m_NextActivateReminder;
    }

    #endregion //Methods to handle license state changes 

    #region //ISerialize

    public int ClassVersion
    {
      get
      {
        return 1;
      }
    }

    public void Serialize(Serializer serializer)
    {
      serializer.Write("UserName", m_UserName);
      serializer.Write("CompanyName", m_CompanyName);
      serializer.Write("Email", m_Email);

      serializer.Write("PartNumber", m_PartNumber);
      serializer.Write("SerialNumber", m_SerialNumber);
      serializer.Write("ProductCode", m_ProductCode);
      serializer.Write("LicenseCode", m_LicenseCode);
      serializer.Write("DeactivationCode", m_DeactivationCode);
      serializer.Write("LicenseVersion", m_nLicenseVersion);
      serializer.Write("LicenseLevel", m_LicenseLevel);
      serializer.Write("LicenseState", m_LicenseState);
      serializer.Write("MachineID", m_MachineId);
      serializer.Write("ProductName", m_ProductName);
      serializer.Write("ProductVersion", m_ProductVersion);
      serializer.Write("VrsVersion", m_VrsVersion);
      serializer.Write("Scanner", m_Scanner);

      // The following information is keyed for time tampering
      serializer.Write("TimeLastSaved", m_TimeLastSaved);
      serializer.Write("LastActivateReminder", m_LastActivateReminder);
      serializer.Write("NextActivateReminder", m_NextActivateReminder);
      serializer.Write("TrialPeriodStart", m_TrialPeriodStart);
      serializer.Write("TrialPeriodEnd", m_TrialPeriodEnd);
      serializer.Write("GracePeriodStart", m_GracePeriodStart);
      serializer.Write("GracePeriodEnd", m_GracePeriodEnd);
      serializer.Write("ActivationDate", m_ActivationDate);
      serializer.Write("DeactivationDate", m_DeactivationDate);
    }

    /// <summary>
    /// The version number is not consulted; every field is read unconditionally.
    /// </summary>
    public void Deserialize(Deserializer deserializer, int classVersion)
    {
      m_UserName = deserializer.Read<string>("UserName");
      m_CompanyName = deserializer.Read<string>("CompanyName");
      m_Email = deserializer.Read<string>("Email");

      m_PartNumber = deserializer.Read<string>("PartNumber");
      m_SerialNumber = deserializer.Read<string>("SerialNumber");
      m_ProductCode = deserializer.Read<string>("ProductCode");
      m_LicenseCode = deserializer.Read<string>("LicenseCode");
      m_DeactivationCode = deserializer.Read<string>("DeactivationCode");
      m_nLicenseVersion = deserializer.Read<int>("LicenseVersion");
      m_LicenseLevel = deserializer.Read<EclipseLicenseLevel>("LicenseLevel");
      m_LicenseState = deserializer.Read<TheLicenseState>("LicenseState");
      m_MachineId = deserializer.Read<string>("MachineID");
      m_ProductName = deserializer.Read<string>("ProductName");
      m_ProductVersion = deserializer.Read<string>("ProductVersion");
      m_VrsVersion = deserializer.Read<string>("VrsVersion");
      m_Scanner = deserializer.Read<string>("Scanner");

      // The following information is keyed for time tampering
      m_TimeLastSaved = deserializer.Read<DateTime>("TimeLastSaved");
      m_LastActivateReminder = deserializer.Read<DateTime>("LastActivateReminder");
      m_NextActivateReminder = deserializer.Read<DateTime>("NextActivateReminder") ;
      m_TrialPeriodStart = deserializer.Read<DateTime>("TrialPeriodStart");
      m_TrialPeriodEnd = deserializer.Read<DateTime>("TrialPeriodEnd");
      m_GracePeriodStart = deserializer.Read<DateTime>("GracePeriodStart");
      m_GracePeriodEnd = deserializer.Read<DateTime>("GracePeriodEnd");
      m_ActivationDate = deserializer.Read<DateTime>("ActivationDate");
      m_DeactivationDate = deserializer.Read<DateTime>("DeactivationDate"); 
          }

    #endregion ISerialize
 } // class ExpressLicense
} // namespace Galtarix.Eclipse.Toolkit.Licensing
