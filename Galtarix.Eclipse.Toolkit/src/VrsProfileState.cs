using System.Collections.Generic;

namespace Galtarix.Eclipse.Toolkit
{
  /// <summary>
  /// Profile information that is maintained across the application.
  /// </summary>
  public class VrsProfileState
  {
    /// <summary>
    /// Gets the set of managed profiles. A profile cannot be added or removed
    /// without going through the VrsProfileList.
    /// </summary>
    public List<string> Profiles;

    /// <summary>
    /// Gets a value indicating whether the settings being used in VrsCmd
    /// match those of the active profile. VrsCmd may be unaware of the
    /// settings and still return processing results as if they were. The expectation
    /// is that all managed profile changes will result in an update to VrsCmd.
    /// </summary>
    public bool SettingsMatchActive;

    /// <summary>
    /// Gets the index of the active profile. An index of -1 means there is
    /// no active profile because the current settings are being used.
    /// </summary>
    public int ActiveIndex = -1;
  }
}
