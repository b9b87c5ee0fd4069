using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using CONDORCENTRALLib;

namespace Galtarix.Eclipse.Toolkit
{
  /// <summary>
  /// Represents the list of profiles available for image processing.
  /// </summary>
  public class VrsProfileList
  {
    /// <summary>
    /// Initializes a new instance of the VrsProfileList class with the specified
    /// settings instance.
    /// </summary>
    /// <param name="condorSettings">The settings to use for processing information.</param>
    public VrsProfileList(ICondorAll condorSettings)
    {
      m_CondorSettings = condorSettings;
    }

    /// <summary>
    /// Gets the list of profile names. This is a multilayer string with a layer of
    /// a number if it exists followed by the actual profile name.
    /// </summary>
    public List<string> Profiles 
    {
      get { return m_Profiles; }
    }

    /// <summary>
    /// Gets whether the profile list is empty ignoring the default profile if it is there.
    /// </summary>
    public bool Empty
    {
      get
      {
        // Only index 0 is checked for the default profile. A list holding just "Default settings"
        // counts as empty, and any second entry makes it non-empty.
        return m_Profiles.Count == 0 || (m_Profiles.Count == 1 && ProfileIsDefault(0));
      }
    }

    /// <summary>
    /// Gets or sets the index of the currently active profile. An index of -1 means
    /// there is no active profile.
    /// </summary>
    public int ActiveIndex
    {
      // No range check is made here. Callers may store any index, including -1 or one past the
      // end, and Refresh overwrites it.
      set { m_ActiveIndex = value; }
      get { return m_ActiveIndex; }
    }

    /// <summary>
    /// Refresh the profile list and active profile index.
    /// </summary>
    public void Refresh()
    {
      // The list must be re-read before the active name is looked up, because GetActiveProfile
      // resolves the name against m_Profiles.
      GetProfiles();
      GetActiveProfile();
    }

    /// <summary>
    /// Returns whether the index references the default profile name.
    /// </summary>
    /// <param name="index">The index of the current profile.</param>
    /// <returns>True if the index points to the default profile.</returns>
    public bool ProfileIsDefault(int index)
    {
      // Out-of-range indexes, including -1, return false instead of throwing. The function key and
      // shared suffix are stripped before the exact, case-sensitive match.
      return index >= 0 && index < m_Profiles.Count &&
          Strip(m_Profiles[index]) == c_DefaultSettings;
    }

    /// <summary>
    /// Find the index of the profle with the specified function key.
    /// </summary>
    /// <param name="functionKey">The function key of the profile.</param>
    public int FindProfileByKey(string functionKey)
    {
      // The key matches only as a prefix followed by " -". For example, "F3" finds "F3 - Letters",
      // and this match is case-sensitive.
      string key = functionKey + " -";
      for (int i = 0; i < m_Profiles.Count; i++)
      {
        if (m_Profiles[i].StartsWith(key))
          return i;
      }
      return -1;
    }

    /// <summary>
    /// Determined whether the specified profile exists in the profile list.
    /// </summary>
    /// <param name="profile">The profile name.</param>
    /// <returns>Zero-based index of the profile or -1 if not found.</returns>
    public int FindProfile(string profile)
    {
      // Both sides are stripped of function key and shared suffix, and compared case-insensitively
      // in the current culture. So "letters" finds "F3 - Letters<S>". The first match wins.
      profile = Strip(profile);
      for (int index = 0; index < m_Profiles.Count; index++)
      {
        if (0 == String.Compare(profile, Strip(m_Profiles[index]), true, CultureInfo.CurrentCulture))
          return index;
      }
      return -1;
    }

    /// <summary>
    /// Load the profile specified by the index into memory, sets it as the active
    /// profile, and serializes the settings. This will dump any settings that are
    /// in memory.
    /// </summary>
    /// <param name="index">The index of the profile being loaded.</param>
    /// <returns>Whether the load was successful.</returns>
    public bool LoadProfile(int index)
    {
      // The active name is set before the load so that Serialize works against the newly chosen
      // profile. An out-of-range index leaves both the settings and ActiveIndex untouched.
      if (SetActiveProfile(index))
      {
        m_CondorSettings.Serialize((short)Serialization.Load);
        return true;
      }
      return false;
    }

    /// <summary>
    /// For the active profile, saves it to the serialized database.
    /// </summary>
    public void Save()
    {
      m_CondorSettings.Serialize((short)Serialization.Save);
      // The list and active index are re-read after the save so that they reflect what the
      // settings store now holds.
      this.Refresh();
    }

    /// <summary>
    /// Save the current settings to the specified profile and makes it the active profile.
    /// Profiles with the same name are first removed.
    /// </summary>
    /// <param name="profile">The profile name.</param>
    public bool SaveAs(string profile)
    {
      // If no profile has this name, -1 is passed, and Delete does nothing.
      Delete(FindProfile(profile));
      object profileName = profile;
      m_CondorSettings.SetSetting(eCondor_SettingID.Setting_Profile_Name_A, 
          ref profileName, c_AddProfile, 0);
      m_CondorSettings.SetSetting(eCondor_SettingID.Setting_Profile_ActiveName, 
          ref profileName, c_DeleteProfile, 0);
      // The new profile is added and made active before the save, so the save writes the current
      // settings under the new name.
      m_CondorSettings.Serialize((short)Serialization.Save);
      // After this refresh, indexes held by callers may point at different profiles.
      this.Refresh();
      return true;
    }

    /// <summary>
    /// Deletes the profile with the specified index.
    /// </summary>
    /// <param name="index">The index of the profile to be deleted.</param>
    public bool Delete(int index)
    {
      if (index >= 0 && index < m_Profiles.Count)
      {
        // The default profile is never deleted, and false is returned for it.
        if (Strip(m_Profiles[index]) == c_DefaultSettings) // Don't delete default profile
          return false;

        // When the active profile is deleted, the default becomes active first. If there is no
        // default, SetActiveProfile fails and ActiveIndex keeps pointing at the deleted entry
        // until Refresh.
        if (index == m_ActiveIndex)
          this.SetActiveProfile(this.FindProfile(c_DefaultSettings)); // Use default profile

        // The settings store is addressed by the bare name, without the function key or the "<S>"
        // marker.
        object profileName = Strip(m_Profiles[index]);
        m_CondorSettings.SetSetting(eCondor_SettingID.Setting_Profile_Name_A, 
            ref profileName, c_DeleteProfile, 0);
        // The list is rebuilt, so every later index shifts down by one.
        this.Refresh();
        return true;
      }
      return false;
    }

    /// <summary>
    /// Gets all the profiles.
    /// </summary>
    private void GetProfiles()
    {
      // A new list is built instead of clearing the old one, so a list obtained earlier from
      // Profiles keeps its old contents.
      m_Profiles = new List<string>();
      string profile = null;
      int i = 0;
      // The loop reads names by position until it gets null or an empty string, which marks the
      // end of the list.
      while (null != (profile = (string)m_CondorSettings.GetSetting(
          eCondor_SettingID.Setting_Profile_Name_N, (int)(i), 0)))
      {
        if (String.IsNullOrEmpty(profile))
          break;
        // The "<S>" marker exists only in memory. Strip removes it again before any name goes back
        // to the settings store.
        if (IsSharedProfile(profile))
          profile += c_SharedSuffix;
        m_Profiles.Add(profile);
        ++i;
      }
    }

    /// <summary>
    /// Determines whether the specified profile is shared An empty or null
    /// string value indicates the end of the list.
    /// </summary>
    /// <param name="profile">The profile name.</param>
    /// <returns>True if the profile is a shared profile, false otherwise.</returns>
    private bool IsSharedProfile(string profile)
    {
      string profileName = Strip(profile);
      string directory = (string)m_CondorSettings.GetSetting(
          eCondor_SettingID.Setting_UseCmDir, 0, 0);
      // A profile counts as shared when a file named "<name>.shared" exists in the UseCmDir
      // directory. For example, "Letters" is shared if that directory holds "Letters.shared".
      return File.Exists(Path.Combine(directory, profileName + c_SharedExtension));
    }

    /// <summary>
    /// Gets the active profile.
    /// </summary>
    private void GetActiveProfile()
    {
      object profileName = m_CondorSettings.GetSetting(
          eCondor_SettingID.Setting_Profile_ActiveName, 0, 0);
      // If the active name is not in the list, ActiveIndex becomes -1.
      m_ActiveIndex = FindProfile((string)profileName);
    }

    /// <summary>
    /// Sets the active profile.
    /// </summary>
    /// <param name="index">The index of the profile being loaded.</param>
    /// <returns>Whether the profile could be loaded.</returns>
    private bool SetActiveProfile(int index)
    {
      if (index >= 0 && index < m_Profiles.Count)
      {
        // The store holds bare names, so the key and suffix are removed before setting the active
        // name.
        object profileName = Strip(m_Profiles[index]);
        m_CondorSettings.SetSetting(eCondor_SettingID.Setting_Profile_ActiveName,
            ref profileName, c_DeleteProfile, 0);
        m_ActiveIndex = index;
        return true;
      }
      return false;
    }

    /// <summary>
    /// Gets the profile name without the function key, if it exists.
    /// </summary>
    /// <param name="profile">The profile name.</param>
    /// <returns>The name without the preceding function key.</returns>
    public static string Strip(string profile)
    {
      // For example, "F3 - Letters<S>" becomes "Letters". A name that is exactly "<S>" is returned
      // unchanged, because the suffix must be strictly shorter than the name. A null profile
      // throws.
      string name = profile.Substring(FindNameStart(profile));
      if (name.Length > c_SharedSuffix.Length &&
          name.Substring(name.Length - c_SharedSuffix.Length, c_SharedSuffix.Length)
            == c_SharedSuffix)
      {
        return name.Remove(name.Length - c_SharedSuffix.Length, c_SharedSuffix.Length);
      }
      return name;
    }

    /// <summary>
    /// Finds the start of the profile name. The profile name may begin with
    /// function keys which are characters F1, F2, ..., F11 and then a separator " - ".
    /// </summary>
    /// <param name="profile">The profile name that may have a function key.</param>
    /// <returns>The index of the beginning of the profile name.</returns>
    private static int FindNameStart(string profile)
    {
      // The name must be longer than 5 characters. A bare "F3 - " has no name after the separator,
      // so it is kept whole.
      if (profile.Length > 5 &&
        profile[0] == 'F' && Char.IsDigit(profile[1]) && profile[1] > 5 &&
        profile.Substring(2, 3) == " - ")
      {
        return 5;
      }
      if (profile.Length > 6 &&
        profile[0] == 'F' && Char.IsDigit(profile[1]) && Char.IsDigit(profile[2]) &&
        profile.Substring(3, 3) == " - ")
      {
        return 6;
      }
      return 0;
    }

    private ICondorAll m_CondorSettings;
    private List<string> m_Profiles = new List<string>();
    private List<string> m_DisplayProfiles = new List<string>();
    private int m_ActiveIndex = -1;
    // Default Name - not translated
    private const string c_DefaultSettings = "Default settings";
    private const string c_SharedExtension = ".shared";
    private const string c_SharedSuffix = "<S>";
    private const int c_AddProfile = 3; // ICondorAll.SettingOperation_AddValue
    private const int c_DeleteProfile = 0; // ICondorAll.SettingOperation_DeleteValue
  }
}
