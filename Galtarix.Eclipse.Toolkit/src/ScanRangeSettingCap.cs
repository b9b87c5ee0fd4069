using System;

namespace Galtarix.Eclipse.Toolkit
{
    /// <summary>
    /// Represents a configurable scan setting that uses the range type.
    /// </summary>
    /// <seealso cref="Galtarix.Eclipse.Toolkit.ScanRangeSetting" />
    /// <seealso cref="Galtarix.Eclipse.Toolkit.IScanCapabilitiesSetting" />
    /// <seealso cref="Galtarix.Eclipse.Toolkit.IScanSetting" />
    public class ScanRangeSettingCap : ScanRangeSetting, IScanCapabilitiesSetting, IScanSetting
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ScanRangeSettingCap" /> class.
        /// </summary>
        /// <param name="defaultValue">The default value of this scan setting.</param>
        /// <param name="defaultRange">The default range of values this setting can support.</param>
        public ScanRangeSettingCap(int defaultValue, Range defaultRange) 
            : base(defaultValue, defaultRange)
        {
        }

        public void LoadValue(object value)
        {
            // Unboxing cast: value must be a boxed int exactly, since a boxed long or short throws
            // InvalidCastException, and null throws.
            Value = (int)value;
        }

        public void LoadCapabilities(object caps)
        {
            // Replaces the allowed range with the one the scanner reports; caps must be a Range or
            // the cast throws.
            Range = (Range)caps;
        }
    }
}
