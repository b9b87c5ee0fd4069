using Galtarix.Eclipse.Toolkit.Controllers;

namespace Galtarix.Eclipse.Toolkit
{
  /// <summary>
  /// Exposes VrsImageManager, including read-only members of Images.
  /// </summary>
  public class VrsImageManagerAccessor : VrsImageManager
  {
    /// <summary>
    /// Initializes a new instance of the VrsImageManagerAccessor class.
    /// </summary>
    /// <param name="settingsMode">Which settings mode to use.</param>
    public VrsImageManagerAccessor(SettingsMode settingsMode)
      : base(settingsMode)
    {
      // The accessor is built once per manager and handed out through the property named _, so
      // every caller shares the same instance.
      m_ControllerAccessor = new ControllerAccessor<VrsImageManager, MyEnumType>(this);
    }

    /// <summary>
    /// Gets the ControllerAccessor for hiding and disabling.
    /// </summary>
    public ControllerAccessor<VrsImageManager, MyEnumType> _
    {
      // This is the instance created in the constructor. It is never replaced, so callers may
      // cache it.
      get { return m_ControllerAccessor; }
    }

    ControllerAccessor<VrsImageManager, MyEnumType> m_ControllerAccessor;
  }
}
