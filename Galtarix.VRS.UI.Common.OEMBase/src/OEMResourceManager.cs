/*
 * Holds one process-wide instance of a subclass that must be stored through Instance's setter
 * before use. Reading Instance or calling GetInstance before then throws an Exception carrying a
 * resource message. Subclasses supply branding text, images, colours, a default theme name and
 * splash-screen setup.
 */
using System;
using System.Drawing;
using Galtarix.VRS.UI.OEMBase.Properties;

namespace Galtarix.VRS.UI.Common.OEMBase;

public abstract class OEMResourceManager
{
    /// <summary>
    /// Shared by the Instance getter, its setter and GetInstance; stays null until the setter runs.
    /// </summary>
    private static OEMResourceManager m_OEMResourceManager;

    public static OEMResourceManager Instance {
        get {
            if (m_OEMResourceManager == null)
            {
                throw new Exception(Galtarix.VRS.UI.OEMBase.Properties.Resources.Error_NotInitialized);
            }
            return m_OEMResourceManager;
        }

        set
        {
            // Assigning null is allowed, and makes later reads throw again.
            m_OEMResourceManager = value;
        }
    } 

    public abstract string ApplicationName { get; }

    public abstract string ProductVersion { get; }

    public abstract string ProductVersionShort { get; }

    public abstract string Copyright { get; }

    public abstract string FullCopyright { get; }

    public abstract Icon ApplicationIcon { get; }

    public abstract Image ApplicationMenuImage { get; }

    public abstract Image AboutImage { get; }

    public abstract Color AboutForeColor { get; }

    public abstract Color AboutBackColor { get; }

    public abstract Image SplashScreenImage { get; }

    public static OEMResourceManager GetInstance()
    {
        if (m_OEMResourceManager == null) 
        {
            throw new Exception(Galtarix.VRS.UI.OEMBase.Properties.Resources.Error_NotInitialized);
        }
        return m_OEMResourceManager;
    }
   
    /// <summary>
    /// Subclasses receive the form here and can use its three setter calls.
    /// </summary>
    public abstract void InitSplashScreen(ISplashForm splashScreen);
  
    public abstract string DefaultThemeName { get; }
}
