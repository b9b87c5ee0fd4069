using System;

using TRAPSETTINGSLib;

namespace Galtarix.Eclipse.Toolkit
{
  /// <summary>
  /// Settings for one scanner error trap: action, threshold and how it can be configured.
  /// </summary>
  public class ErrorTrap
  {
    /// <summary>
    /// The <see cref="T:eCondor_TrapAction"/> to perform when the error associated with the trap occurs.
    /// </summary>
    public eCondor_TrapAction Action
    {
      get
      {
        return m_Action;
      }

      set
      {
        m_Action = value;
      }
    }

    /// <summary>
    /// The actions that may be triggered when the error associated with the trap occurs.
    /// </summary>
    /// 
    /// <remarks>
    /// The Value is the numerical value of the sum of one or more of the 
    /// <see cref="T:eCondor_TrapAction"/> enums that are supported by the 
    /// trap.
    /// </remarks>
    public int ActionCapabilities
    {
      get
      {
        return m_ActionCapabilities;
      }

      set
      {
        m_ActionCapabilities = value;
      }
    }

    /// <summary>
    /// Whether or not the trap can be configured.
    /// </summary>
    public int Configurable
    {
      get
      {
        return m_Configurable;
      }

      set
      {
        m_Configurable = value;
      }
    }

    /// <summary>
    /// <see cref="T:eCondor_Tab"/>
    /// </summary>
    public eCondor_Tab CorrectionTab
    {
      get
      {
        return m_CorrectionTab;
      }

      set
      {
        m_CorrectionTab = value;
      }
    }

    public eCondor_SettingID ErrorID
    {
      get
      {
        return m_ErrorID;
      }

      set
      {
        m_ErrorID = value;
      }
    }

    public string ErrorName
    {
      get
      {
        return m_ErrorName;
      }

      set
      {
        m_ErrorName = value;
      }
    }

    public string ErrorResolveMsg
    {
      get
      {
        return m_ErrorResolveMsg;
      }

      set
      {
        m_ErrorResolveMsg = value;
      }
    }

    /// <summary>
    /// Whether or not the error has error threshold configuration available.
    /// </summary>
    public bool HasThreshold
    {
      get
      {
        return m_HasThreshold;
      }

      set
      {
        m_HasThreshold = value;
      }
    }

    /// <summary>
    /// The error threshold configuration.
    /// </summary>
    public int Threshold
    {
      get
      {
        return m_Threshold;
      }

      set
      {
        m_Threshold = value;
      }
    }

    public string Units
    {
      get
      {
        return m_Units;
      }

      set
      {
        m_Units = value;
      }
    }

    /// <summary>
    /// The defaults from init apply to both constructors; ErrorID keeps its enum default unless it
    /// is given.
    /// </summary>
    public ErrorTrap()
    {
      init();
    }

    public ErrorTrap(eCondor_SettingID id)
    {
      init();
      m_ErrorID = id;
    }

    private void init()
    {
      // Defaults: threshold 25, action value 1, not configurable. CorrectionTab,
      // ActionCapabilities, Units and the resolve message keep their type defaults.
      this.m_ErrorName = "Unintialized";
      this.m_Threshold = 25;
      this.m_Action = (eCondor_TrapAction)1;
      this.m_Configurable = 0;
    }

    private eCondor_TrapAction m_Action;
    private int m_ActionCapabilities;
    private int m_Configurable;
    private eCondor_Tab m_CorrectionTab;
    private eCondor_SettingID m_ErrorID;
    private string m_ErrorName;
    private string m_ErrorResolveMsg;
    private bool m_HasThreshold;
    private int m_Threshold;
    private string m_Units;
  }
}
