using System;
using Galtarix.Eclipse.Toolkit.Controllers;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Galtarix.Eclipse.Toolkit
{
	/// <summary>
	///   <para>Discrete setting that emcompasses various cases relevant to VRS.</para>
	/// </summary>
	public class VrsDiscreteSetting<TValue> : DiscreteSetting<TValue>, IVrsSetting
	{
		protected VrsCmdSettingInfo m_SettingInfo;

		/// <summary>
		///   <para>Constructor</para>
		/// </summary>
		/// <param name="defaultValue">intal value.</param>
		public VrsDiscreteSetting(TValue defaultValue)
			: base(defaultValue)
		{
		}
		public VrsDiscreteSetting(TValue defaultValue, List<TValue> capableValues)
			: base(defaultValue, capableValues)
		{
		}

		/// <summary>
		///   <para>Licensing is done at the controller level; the setter is ignored.</para>
		/// </summary>
		public override bool Licensed
		{
			get
			{
				// Owner must be a VrsSettingsManager, or the cast throws; the answer depends on
				// m_SettingInfo, which may still be null if SettingInfo was never assigned.
				return ((VrsSettingsManager)Owner).ControllerLicensed(m_SettingInfo);
			}
			// Assignments are dropped because licensing is decided by the controller, not stored
			// per setting.
			set
			{
			}
		}

		/// <summary>
		///   <para>Setting info.</para>
		/// </summary>
		public VrsCmdSettingInfo SettingInfo
		{
			get
			{
				return m_SettingInfo;
			}
			set
			{
				m_SettingInfo = value;
			}
		}

		/// <summary>
		/// LoadSetting loads appropriate value into the object
		/// </summary>
		/// <remarks>This is used to avoid putting all setting types into a type-safe setting
		/// so that too many classes don't need to be added to the .NET library.  For instance
		/// this way in instances where a VrsBoolSetting is derived from BoolSetting,
		/// the Value can be pulled out and matched against strings accordingly</remarks>
		/// <param name="value">Object to load</param>
		public virtual void LoadSetting(object value)
		{
			// Goes through ValueObject so the base class handles the untyped value; subclasses
			// override this when the stored form differs from TValue.
			ValueObject = value;
		}
	}
}
