using Galtarix.Eclipse.Toolkit.Controllers;

namespace Galtarix.Eclipse.Toolkit
{
   /// <summary>
   /// Setting whose license state and value changes are forwarded to the owning VrsSettingsManager,
   /// so Owner must be one.
   /// </summary>
   public class VrsSetting<TValue> : Setting<TValue>, IVrsSetting
   {


      /// <summary>
      /// Constructs a new instance of the <see cref="VrsSetting{TValue}"/> class.
      /// </summary>
      /// <param name="defaultValue">The default value for the setting.</param>
      public VrsSetting(TValue defaultValue)
          : base(defaultValue)
      {
      }



      #region Properties

      /// <summary>
      /// Determines whether a setting is licensed.
      /// </summary>
      public override bool Licensed
      {
         // Comes from the manager on every read. Assigning a value has no effect.
         get { return ((VrsSettingsManager)Owner).ControllerLicensed(m_SettingInfo); }
         set { }
      }

      #endregion

      #region Protected Methods

      /// <summary>
      /// Set the value of the setting. This method also triggers an event
      /// that indicates that the value has changed.
      /// </summary>
      /// 
      /// <param name="value">The value for the setting.</param>
      /// <returns>Changes that occurred as a result of setting the value for the setting.</returns>
      protected override Changes SetValue(TValue value)
      {
         // need additional test for seetting info, because there are some pseudosettings inside controllers -- not all are in the SettingsManager
         Changes changes = base.SetValue(value);
         // SettingInfo is null for settings that are not registered with the manager, so those
         // settings only change locally.
         if (changes.ValueChanged && SettingInfo != null)
         {
            ((VrsSettingsManager)Owner).SetStateSetting(m_SettingInfo, value);
         }
         return changes;
      }


      #endregion



      #region IVrsSetting Members

      public VrsCmdSettingInfo SettingInfo
      {
         get 
         { 
            return m_SettingInfo; }
         set 
         { m_SettingInfo = value; 
         }
      }

      /// <summary>
      /// Goes through the Value setter, so loading a different value also reaches SetStateSetting.
      /// The cast throws if the object is not a TValue.
      /// </summary>
      public void LoadSetting(object value)
      {
         Value = (TValue)value;
      }

      #endregion



      #region Fields

      protected VrsCmdSettingInfo m_SettingInfo;

      #endregion
   }
}
