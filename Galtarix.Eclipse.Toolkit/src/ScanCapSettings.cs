/*
 * Adapts the generic controller settings (flags, range, plain value, toggle and discrete) so they
 * stay in step with a scanner. Each holds a ScannerSettingInfo. Its SetValue override calls the
 * base first, and only when the base reports a changed value and SettingInfo is set does it pass
 * the new value to the owner's SetStateSetting. Owner is cast to ScannerSettingsManager, so these
 * settings only work when that manager owns them. LoadValue and LoadCapabilities take untyped
 * objects and cast them into the setting's value or its list of allowed values.
 */
using System;
using System.Collections.Generic;
using Galtarix.Eclipse.Toolkit.Controllers;

namespace Galtarix.Eclipse.Toolkit
{
    public class ScanFlagsSetting<TFlagsEnum> : FlagsSetting<TFlagsEnum>, IScanCapabilitiesSetting, IScanSetting
    {
        protected ScannerSettingInfo m_SettingInfo;

        /// <summary>
        /// The named entry is read from ScannerSettingInfo.Dictionary twice: once to cast its
        /// DefaultValue to TFlagsEnum for the base constructor, and once to keep the info. A name
        /// missing from the dictionary throws KeyNotFoundException, and a DefaultValue of another
        /// type throws InvalidCastException.
        /// </summary>
        public ScanFlagsSetting(string scannerSettingName) : base((TFlagsEnum)ScannerSettingInfo.Dictionary[scannerSettingName].DefaultValue)
        {
            m_SettingInfo = ScannerSettingInfo.Dictionary[scannerSettingName];
        }

        public ScannerSettingInfo SettingInfo
        {
            get { return m_SettingInfo; }
            set { m_SettingInfo = value; }
        }
        /// <summary>
        /// Setting the same value again reports no change, so nothing is sent to the manager. A
        /// SettingInfo that has been set to null turns off the scanner update but still lets the
        /// local value change.
        /// </summary>
        protected override Changes SetValue(TFlagsEnum value)
        {
            Changes changes = base.SetValue(value);

            if (SettingInfo != null && changes.ValueChanged)
            {
                ((ScannerSettingsManager)Owner).SetStateSetting(SettingInfo, value);
            }

            return changes;
        }
        /// <summary>
        /// Used to populate only the value of the range setting. 
        /// </summary>
        /// <param name="value"></param>
        public void LoadValue(object value)
        {
            ValueObject = value;
        }

        /// <summary>
        /// Used to populate the capabilities values of the setting. 
        /// </summary>
        /// <param name="capableValues"></param>
        public void LoadCapabilities(object capableValues)
        {
            // The argument must be a List<TFlagsEnum>; any other object makes the cast throw
            // InvalidCastException.
            CapableValues = (List<TFlagsEnum>)capableValues;
        }
    }

    public class ScanRangeSetting : RangeSetting, IScanSetting
    {
        protected ScannerSettingInfo m_SettingInfo;

        /// <summary>
        /// This constructor leaves SettingInfo null, so SetValue only updates the local value until
        /// SettingInfo is assigned.
        /// </summary>
        public ScanRangeSetting(int defaultValue, Range defaultRange) : base(defaultValue, defaultRange){}
        protected override Changes SetValue(int value)
        {
            Changes changes = base.SetValue(value);

            // The controller's Range and the scanner's SettingRange can differ. The value is
            // therefore mapped from this.Range into the scanner's range before it is handed to the
            // manager.
            if (changes.ValueChanged && SettingInfo != null)
            {
                ((ScannerSettingsManager)Owner).SetStateSetting(SettingInfo, SettingInfo.SettingRange.Value.MapToRange(value, this.Range));
            }
            
            return changes;
        }

        public ScannerSettingInfo SettingInfo
        {
            get { return m_SettingInfo; }
            set { m_SettingInfo = value; }
        }
        
        /// <summary>
        /// Used to populate only the value of the range setting. 
        /// </summary>
        /// <param name="value"></param>
        public void LoadValue(object value)
        {
             // This maps in the opposite direction to SetValue, from the scanner's range into
             // this.Range. SettingInfo is used without a null check, so it must be assigned before
             // loading, and the value must be a boxed int for the unboxing cast to succeed.
             Value = Range.MapToRange((int)value,  SettingInfo.SettingRange.Value);
        }
    }

    public class ScanSetting<TValue> : Setting<TValue>, IScanSetting
    {
        protected ScannerSettingInfo m_SettingInfo;

        /// <summary>
        /// As with the range setting, SettingInfo starts null here, so scanner updates only begin
        /// once it is assigned.
        /// </summary>
        public ScanSetting(TValue defaultValue) : base(defaultValue){}
        protected override Changes SetValue(TValue value)
        {
            Changes changes = base.SetValue(value);

            if (changes.ValueChanged && SettingInfo != null)
            {
                ((ScannerSettingsManager)Owner).SetStateSetting(m_SettingInfo, value);
            }

            return changes;
        }

        public ScannerSettingInfo SettingInfo
        {
            get { return m_SettingInfo; }
            set { m_SettingInfo = value; }
        }

        /// <summary>
        /// Used to populate only the value of the setting. 
        /// </summary>
        /// <param name="value"></param>
        public void LoadValue(object value)
        {
            // The cast unboxes the value, so a value type has to arrive boxed as exactly TValue.
            // For example, a boxed int cast to long throws InvalidCastException.
            Value = (TValue)value;
        }
    }

    public class ScanSettingCap<TValue> : Setting<TValue>, IScanCapabilitiesSetting, IScanSetting
    {
        protected ScannerSettingInfo m_SettingInfo;

        public ScanSettingCap(TValue defaultValue) : base(defaultValue){}
        protected override Changes SetValue(TValue value)
        {
            Changes changes = base.SetValue(value);

            if (changes.ValueChanged && SettingInfo != null)
            {
                ((ScannerSettingsManager)Owner).SetStateSetting(m_SettingInfo, value);
            }

            return changes;
        }

        public ScannerSettingInfo SettingInfo
        {
            get { return m_SettingInfo; }
            set { m_SettingInfo = value; }
        }

        /// <summary>
        /// Used to populate only the value of the setting. 
        /// </summary>
        /// <param name="value"></param>
        public void LoadValue(object value)
        {
            Value = (TValue)value;
        }


        /// <summary>
        /// Used to populate the capabilities values of the setting. 
        /// </summary>
        /// <param name="caps"></param>
        public void LoadCapabilities(object caps)
        {
            Value = (TValue)caps;
        }
    }

    public class ScanToggleSetting : ToggleSetting, IScanCapabilitiesSetting, IScanSetting
    {
        protected ScannerSettingInfo m_SettingInfo;

        /// <summary>
        /// The setting is built from the named dictionary entry, whose DefaultValue must be a bool.
        /// SettingInfo is set at once, so changes reach the scanner from the first SetValue.
        /// </summary>
        public ScanToggleSetting(string scannerSettingName) : base((bool)ScannerSettingInfo.Dictionary[scannerSettingName].DefaultValue)
        {
            m_SettingInfo = ScannerSettingInfo.Dictionary[scannerSettingName];
        }

        /// <summary>
        /// This constructor leaves SettingInfo null; scanner updates are skipped until it is
        /// assigned.
        /// </summary>
        public ScanToggleSetting(bool defaultValue) : base(defaultValue){}

        protected override Changes SetValue(bool value)
        {
            Changes changes = base.SetValue(value);

            if (changes.ValueChanged && SettingInfo != null)
            {
                ((ScannerSettingsManager)Owner).SetStateSetting(m_SettingInfo, value);
            }

            return changes;
        }

        public ScannerSettingInfo SettingInfo
        {
            get { return m_SettingInfo; }
            set { m_SettingInfo = value; }
        }

            /// <summary>
        /// Used to popule the Value state of the object. 
        /// </summary>
        /// <param name="value"></param>
        public void LoadValue(object value)
        {
            ValueObject = value;
        }

        /// <summary>
        /// Used to populate the capabilities values of the setting. 
        /// </summary>
        /// <param name="caps"></param>
        public void LoadCapabilities(object caps)
        {
            // Sets only whether the toggle is available on the scanner. The current value, which
            // LoadValue sets, is left unchanged.
            Capable = (bool)caps;
        }
    }

    public class ScanDiscreteSetting<TValue> : DiscreteSetting<TValue>, IScanCapabilitiesSetting, IScanSetting
    {
        protected ScannerSettingInfo m_SettingInfo;

        /// <summary>
        /// Like the flags setting, this looks up settingName twice and throws if the name is
        /// missing or its DefaultValue is not a TValue.
        /// </summary>
        public ScanDiscreteSetting(string settingName) : base((TValue)ScannerSettingInfo.Dictionary[settingName].DefaultValue)
        {
            m_SettingInfo = ScannerSettingInfo.Dictionary[settingName];
        }

        protected override Changes SetValue(TValue value)
        {
            Changes changes = base.SetValue(value);

            if (SettingInfo != null && changes.ValueChanged)
            {
                ((ScannerSettingsManager)Owner).SetStateSetting(SettingInfo, value);
            }

            return changes;
        }

        public ScannerSettingInfo SettingInfo
        {
            get { return m_SettingInfo; }
            set { m_SettingInfo = value; }
        }
        /// <summary>
        /// Used to popule the Value state of the object. 
        /// </summary>
        /// <param name="value"></param>
        public void LoadValue(object value)
        {
                ValueObject = value;
        }

        /// <summary>
        /// Used to populate the capabilities values of the setting. 
        /// </summary>
        /// <param name="capableValues"></param>
        public void LoadCapabilities(object capableValues)
        {
            // The caps object must be a List<TValue>. It becomes the set of values this discrete
            // setting may take.
            CapableValues = (List<TValue>)capableValues;
        }
    }
}
