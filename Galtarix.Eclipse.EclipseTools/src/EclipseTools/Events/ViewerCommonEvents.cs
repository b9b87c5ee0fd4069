using System;
using System.Drawing;

// application tools common namespace
namespace Galtarix.Eclipse.EclipseTools.Events
{
    #region Third party require following classes

    /// <summary>Eclipse Theme changed event arguments class.</summary>
    public class ThemeChangedEventArgs : System.EventArgs
    {
        /// <summary>New theme color for the left panel.</summary>
        public readonly System.Drawing.Color DiskPage;
        /// <summary>Class constructor.</summary>
        /// <param name="page">The new theme color.</param>
        public ThemeChangedEventArgs(Color page)
        {
            // The field is readonly, so each theme change needs a new instance.
            DiskPage = page;
        }
    }

    /// <summary>Eclipse view parameters changed event arguments class.</summary>
    public class ViewParameterChangedEventArgs : System.EventArgs
    {
        /// <summary>New view parameter.</summary>
        public readonly EclipseViewParameters ViewParameter;
        /// <summary>Class constructor.</summary>
        /// <param name="viewParameter">The new view parameter.</param>
        public ViewParameterChangedEventArgs(EclipseViewParameters viewParameter)
        {
            // ViewParameter is readonly; handlers get the value fixed when the event was created.
            ViewParameter = viewParameter;
        }
    }

    /// <summary>Eclipse current image view area event arguments class.</summary>
    public class CurrentZoneChangedEventArgs : System.EventArgs
    {
        /// <summary>New zone.</summary>
        public readonly System.Drawing.Rectangle NewZone;
        /// <summary>Can be used to set the clip area.</summary>
        public readonly bool Clip;
        /// <summary>Class constructor.</summary>
        /// <param name="newZone">The new current viewing area.</param>
        /// <param name="clip">Clip information (meaning depends of viewer).</param>
        public CurrentZoneChangedEventArgs(Rectangle newZone, bool clip)
        {
            NewZone = newZone;
            // The clip flag has no meaning here; each viewer decides how to read it.
            Clip = clip;
        }
    }
    #endregion
}
