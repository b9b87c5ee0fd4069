/*
 * Restricts a setting to a known set of values using two lists: capable values, which the
 * configuration supports, and enabled values, which can be chosen now. Both lists feed into
 * Enabled and Capable, so an empty list disables the whole setting or makes it incapable.
 * Per-value dictionaries hold names, tooltips, shortcuts and messages. ValueTooltip combines them
 * and asks ValueEnabled, ValueDisabledMessage and ValueIncapableMessage why a value is
 * unavailable. For an owned setting, the list and NullCapable setters must run inside an action,
 * because they call InternalCheck.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
namespace Galtarix.Eclipse.Toolkit.Controllers
{
  public class DiscreteSetting<TValue> : Setting<TValue>
  {
    /// <summary>
    /// Lets null count as capable without storing it in m_CapableValues; ValueCapable and
    /// CheckValue both read it.
    /// </summary>
    protected bool m_NullCapable;
    protected List<TValue> m_EnabledValues = new List<TValue>();
    protected List<TValue> m_CapableValues = new List<TValue>();
    /// <summary>
    /// In this class it is filled only by SetValueTooltip and read only by ValueTooltip.
    /// </summary>
    protected Dictionary<TValue, string> m_ValueTooltips = new Dictionary<TValue, string>();
    protected Dictionary<TValue, string> m_ValueNames = new Dictionary<TValue, string>();
    protected Dictionary<TValue, string> m_ValueShortcuts = new Dictionary<TValue, string>();
    protected Dictionary<TValue, string> m_ValueDisabledMessages = new Dictionary<TValue, string>();
    protected Dictionary<TValue, string> m_ValueIncapableMessages = new Dictionary<TValue, string>();
    public DiscreteSetting()
    {}
    public DiscreteSetting(TValue defaultValue) : base(defaultValue)
    {}
    /// <summary>
    /// EnabledValues is set from CapableValues, and SetListAction copies the elements, so the two
    /// lists stay separate.
    /// </summary>
    public DiscreteSetting(TValue defaultValue, List<TValue> capableValues)
      : this(defaultValue)
    {
      this.CapableValues = new List<TValue>((IEnumerable<TValue>) capableValues);
      // Every capable value starts out enabled; the two lists are then changed independently.
      this.EnabledValues = this.CapableValues;
    }
    /// <summary>
    /// A discrete setting with no enabled values is treated as disabled.
    /// </summary>
    public override bool Enabled
    {
      get
      {
        // base.Enabled calls the overridden Capable below, so an empty CapableValues list disables
        // the setting as well as an empty EnabledValues list.
        if (base.Enabled)
          return this.m_EnabledValues.Count > 0;
        return false;
      }
      set
      {
        base.Enabled = value;
      }
    }
    public override bool Capable
    {
      get
      {
        // Both the owner chain and this setting's own flag must be capable, and at least one
        // capable value must exist. For example, enum values [None] give false, while [None, Fast]
        // give true.
        if (!base.Capable || this.m_CapableValues.Count <= 0)
          return false;
        // An enum setting whose only capable value is named "None" counts as incapable.
        if (this.CapableValues.Count == 1 && (object) this.CapableValues[0] is Enum)
          return this.CapableValues[0].ToString() != "None";
        return true;
      }
      set
      {
        base.Capable = value;
      }
    }
    public bool NullCapable
    {
      get
      {
        return this.m_NullCapable;
      }
      set
      {
        this.InternalCheck();
        this.m_NullCapable = value;
      }
    }
    public List<TValue> EnabledValues
    {
      get
      {
        return this.m_EnabledValues;
      }
      set
      {
        this.InternalCheck();
        // The Enabled flag is recorded only when an element differs, so assigning a list equal to
        // the current one reports no change.
        this.SetListAction<TValue>(this.m_EnabledValues, value, ChangeFlags.Enabled);
      }
    }
    public List<TValue> CapableValues
    {
      get
      {
        return this.m_CapableValues;
      }
      set
      {
        this.InternalCheck();
        // The Capable flag is recorded under the same element-by-element rule as EnabledValues.
        this.SetListAction<TValue>(this.m_CapableValues, value, ChangeFlags.Capable);
      }
    }
    public Dictionary<TValue, string> ValueNames
    {
      get
      {
        return this.m_ValueNames;
      }
      set
      {
        // Replacing a dictionary here or in the three setters below records no change flag, so
        // attached controls are not notified.
        this.m_ValueNames = value;
      }
    }
    public Dictionary<TValue, string> ValueShortcuts
    {
      get
      {
        return this.m_ValueShortcuts;
      }
      set
      {
        this.m_ValueShortcuts = value;
      }
    }
    public Dictionary<TValue, string> ValueDisabledMessages
    {
      get
      {
        return this.m_ValueDisabledMessages;
      }
      set
      {
        this.m_ValueDisabledMessages = value;
      }
    }
    public Dictionary<TValue, string> ValueIncapableMessages
    {
      get
      {
        return this.m_ValueIncapableMessages;
      }
      set
      {
        this.m_ValueIncapableMessages = value;
      }
    }

    public bool ValueEnabled(TValue value)
    {
      // A value must be both enabled and capable. For example, a value that is in EnabledValues
      // but missing from CapableValues returns false.
      if (this.Enabled && this.EnabledValues.Contains(value))
        return this.ValueCapable(value);
      return false;
    }
    public virtual bool ValueCapable(TValue value)
    {
      // Null is capable only when NullCapable is set, whatever CapableValues holds.
      if (this.Capable)
        return (object) value == null && this.NullCapable || this.CapableValues.Contains(value);
      return false;
    }
    public virtual string ValueTooltip(TValue value)
    {
      StringBuilder StringBuilder = new StringBuilder();
      if ((this.TooltipType & TooltipType.Name) != TooltipType.None)
        StringBuilder.Append(this.Name);
      if ((this.TooltipType & TooltipType.Description) != TooltipType.None)
      {
        if (StringBuilder.Length > 0)
          StringBuilder.Append(": ");
        // A tooltip set per value replaces both the description and the value name.
        if ((object) value != null && this.m_ValueTooltips.ContainsKey(value))
        {
          StringBuilder.Append(this.m_ValueTooltips[value]);
        }
        else
        {
          StringBuilder.Append(this.m_Description);
          // Null values skip ValueName, because its dictionary lookup would throw
          // ArgumentNullException on a null key.
          string str = (object) value != null ? this.ValueName(value) : null;
          if (!string.IsNullOrEmpty(str))
          {
            StringBuilder.Append(" - ");
            StringBuilder.Append(str);
          }
        }
      }
      if ((this.TooltipType & TooltipType.Shortcut) != TooltipType.None)
      {
        string shortcut = null;
        // A per-value shortcut takes precedence over ShortcutText. For example, with ShortcutText
        // "Ctrl+K" and a per-value entry "K", the tooltip shows "(K)".
        if ((object) value != null && this.ValueShortcuts.ContainsKey(value))
          shortcut = this.ValueShortcuts[value];
        else if (this.m_ShortcutText != null && this.m_ShortcutText.Length > 0)
          shortcut = this.m_ShortcutText;
        if (!string.IsNullOrEmpty(shortcut))
        {
          if (StringBuilder.Length > 0)
            StringBuilder.Append(' ');
          StringBuilder.Append('(');
          StringBuilder.Append(shortcut);
          StringBuilder.Append(')');
        }
      }
      // The disabled text is appended only when the value itself is unavailable and the message is
      // not empty.
      if (!this.ValueEnabled(value))
      {
        string str = this.ValueDisabledMessage(value);
        if (!string.IsNullOrEmpty(str))
        {
          if (StringBuilder.Length > 0)
            StringBuilder.Append("\n\n");
          StringBuilder.Append(str);
        }
      }
      return StringBuilder.ToString();
    }
    public virtual void SetValueTooltip(TValue value, string tooltip)
    {
      this.m_ValueTooltips[value] = tooltip;
    }
    /// <summary>
    /// The reason is picked in a fixed order: whole setting disabled, value not capable, per-value
    /// message, default message, then a generic text built from the value name.
    /// </summary>
    public virtual string ValueDisabledMessage(TValue value)
    {
      if (!this.Enabled)
        return this.DisabledMessage;
      // Capability is checked before enablement. A value missing from CapableValues therefore gets
      // its incapable reason even if it is listed in EnabledValues.
      if (!this.CapableValues.Contains(value))
        return this.ValueIncapableMessage(value);
      if (this.EnabledValues.Contains(value))
        return string.Empty;
      if (this.ValueDisabledMessages.ContainsKey(value))
        return this.ValueDisabledMessages[value];
      if (!string.IsNullOrEmpty(this.DefaultValueDisabledMessage))
        return this.DefaultValueDisabledMessage;
      // The resource string is formatted with the value name as its only argument.
      return string.Format(Resources.ValueNotAvailable, this.ValueName(value));
    }
    protected virtual string ValueIncapableMessage(TValue value)
    {
      if (!this.Capable)
        return this.IncapableMessage;
      // Returns null rather than an empty string; callers that use IsNullOrEmpty treat both the
      // same way. This case is reached, for example, for a null value while NullCapable is set.
      if (this.ValueCapable(value))
        return (string) null;
      if (this.ValueIncapableMessages.ContainsKey(value))
        return this.ValueIncapableMessages[value];
      if (!string.IsNullOrEmpty(this.DefaultValueIncapableMessage))
        return this.DefaultValueIncapableMessage;
      return string.Format(Resources.ValueNotCabable, this.ValueName(value));
    }
    public virtual string ValueName(TValue value)
    {
      // An explicit entry in ValueNames overrides both the enum lookup and ToString.
      if (this.ValueNames.ContainsKey(value))
        return this.ValueNames[value];
      // Enum values without an explicit name go through the toolkit's enum string lookup.
      if ((object) value is Enum)
        return ToolkitManager.GetEnumString((Enum) (object) value);
      return value.ToString();
    }
    protected override bool CheckValue(TValue value)
    {
      // A value that is not capable is rejected only when the value change is flagged as external.
      // Changes made by internal code pass.
      if (this.m_PendingChanges.IsExternal(ChangeFlags.Value) && !this.CapableValues.Contains(value) && ((object) value != null || !this.NullCapable))
        throw new ToolkitException((Controller) this, Resources.DiscreteSettingNotCapableException, (object) value, (object) this.GetType().ToString());
      return base.CheckValue(value);
    }
  }
}
