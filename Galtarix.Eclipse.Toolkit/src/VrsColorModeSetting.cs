using System;
using System.Collections.Generic;
using Galtarix.Eclipse.Toolkit.Controllers;

namespace Galtarix.Eclipse.Toolkit
{
	/// <summary>
	///   <para>Parameters used to configure color mode.</para>
	/// </summary>
	public class VrsColorModeSetting : VrsDiscreteSetting<ColorMode>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="VrsColorModeSetting"/> class.
		/// </summary>
		/// <param name="defaultColor">initial value of the setting.</param>
		public VrsColorModeSetting(ColorMode defaultColor)
			: base(defaultColor)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="VrsColorModeSetting"/> class
		/// </summary>
		/// <param name="defaultValue">Initial value of the setting</param>
		/// <param name="capableValues">List of capable settings</param>
		public VrsColorModeSetting(ColorMode defaultValue, List<ColorMode> capableValues)
			: base(defaultValue, capableValues)
		{
		}

		/// <summary>
		///   <para>Sets the current value for the setting and, if it changed, updates the device state.</para>
		/// </summary>
		/// <param name="value">value to assign.  Must be capable.</param>
		/// <returns>changes that this routine introduced to the device.</returns>
		protected override Changes SetValue(ColorMode value)
		{
			// The base call runs first so the device is only updated when the value actually
			// changed; an unchanged value sends nothing.
			Changes ReturnedValue = base.SetValue(value);
			// A setting without setting info has no device state to update, so the change stays
			// local to this object.
			if((ReturnedValue.ValueChanged) && (null != this.SettingInfo))
				((VrsSettingsManager)Owner).SetStateSetting(this.SettingInfo, VrsCmdSettings.ColorModeToInt(value));
			return(ReturnedValue);
		}

		/// <summary>
		/// LoadSetting loads appropriate value into the object
		/// </summary>
		/// <remarks>This is used to avoid putting all setting types into a type-safe setting
		/// so that too many classes don't need to be added to the .NET library.  For instance
		/// this way in instances where a VrsBoolSetting is derived from BoolSetting,
		/// the Value can be pulled out and matched against strings accordingly</remarks>
		/// <param name="value">Object to load</param>
		public override void LoadSetting(object value)
		{
			// The stored value must be a boxed int; any other type makes the unboxing cast throw.
			Value = VrsCmdSettings.IntToColorMode((int)value);
		}
	}
}
