/*
 * Keeps the application's theme state in one shared manager: fixed maps from UI item IDs to icon
 * file names, the list of DevExpress skin names, the global skin, and a ThemeSettings object fed
 * from a look-and-feel property grid. Callers get the shared object from GetInstance, then call
 * the six-argument Initialize, which stores the grid control and its properties object and hooks
 * the grid's PropertyValueChanged event. Each edit in the grid then runs the handler, which calls
 * UpdateCurrentTheme to read the grid's selected object and copy its colours and fonts into
 * CurrentTheme, refreshes the grid and raises ThemeChanged. LoadTheme works apart from the grid:
 * it starts a fresh ThemeSettings and sets the skin on UserLookAndFeel.Default. The icon maps are
 * filled once in the constructor, and no theme call touches them.
 */
using DevExpress.LookAndFeel;
using DevExpress.Skins;
using Galtarix.VRS.UI.Common.OEMBase;
using Galtarix.VRS.UI.Common.Tools;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace Galtarix.Eclipse.EclipseTools
{
    /// <summary>
    /// The constructor is public, so code can also create separate instances with new. Each such
    /// instance has its own icon maps, CurrentTheme and ThemeChanged event, and only GetInstance
    /// and CreateInstance hand out the shared one held in m_ThemesManager.
    /// </summary>
    public class ThemesManager
    {
        #region Class Variables and Properties

        /// <summary>
        /// Maps each item to an icon file name. The same shape is used for all the icon maps below;
        /// these are public fields, so callers can also change them.
        /// </summary>
        public Dictionary<EclipseBatchesListItemID, string> BatchesList_Items_Icons =
            new Dictionary<EclipseBatchesListItemID, string>();

        /// <summary>
        /// Holds a single entry after construction, for btnPerformanceTitle. Reading any other
        /// EclipsePerformanceItemID through the indexer throws KeyNotFoundException, while
        /// TryGetValue returns false, and the same holds for every map here.
        /// </summary>
        public Dictionary<EclipsePerformanceItemID, string> Performance_Items_Icons =
            new Dictionary<EclipsePerformanceItemID, string>();

        /// <summary>
        /// Eleven entries after construction, one per single-viewer page mini-toolbar button, and
        /// every value is a fixed 16x16 name with no {0} placeholder.
        /// </summary>
        public Dictionary<EclipseSingleViewerPageMinitoolbarItemID, string> SingleViewerPageMinitoolbar_Items_Icons =
            new Dictionary<EclipseSingleViewerPageMinitoolbarItemID, string>();

        /// <summary>
        /// Eighteen entries after construction, all fixed 16x16 names. Several strings, such as the
        /// rotate and save icons, are the same ones the single-viewer map stores.
        /// </summary>
        public Dictionary<EclipseBatchViewerPageMinitoolbarItemID, string> BatchViewerPageMinitoolbar_Items_Icons =
            new Dictionary<EclipseBatchViewerPageMinitoolbarItemID, string>();

        /// <summary>
        /// Eleven entries after construction, all fixed names. Two of them spell the size as 16X16
        /// with a capital X.
        /// </summary>
        public Dictionary<EclipseBatchViewerDocumentMinitoolbarItemID, string> BatchViewerDocumentMinitoolbar_Items_Icons =
            new Dictionary<EclipseBatchViewerDocumentMinitoolbarItemID, string>();

        /// <summary>
        /// The largest map, and the only one whose values mix {0} size templates with fixed file
        /// names. A value can only be used as a file name once string.Format has filled in any {0}
        /// it contains. Dictionary enumeration order is not defined, so code should look entries up
        /// by key rather than rely on the order in which they were added.
        /// </summary>
        public Dictionary<EclipseRibbonItemID, string> Ribbonbar_Items_Icons =
            new Dictionary<EclipseRibbonItemID, string>();

        /// <summary>
        /// Two entries after construction: the options and exit buttons of the application menu.
        /// </summary>
        public Dictionary<EclipseMainFormItemID, string> MainForm_Items_Icons =
            new Dictionary<EclipseMainFormItemID, string>();

        /// <summary>
        /// Replaced as a whole by Initialize and by LoadTheme. Anyone holding the old reference
        /// therefore keeps stale settings after either call.
        /// </summary>
        public ThemeSettings CurrentTheme = new ThemeSettings();

        /// <summary>
        /// Rebuilt on every read from the skins registered with SkinManager.Default, so skins
        /// registered later show up and callers get a new list each time. The order is the
        /// registry's own.
        /// </summary>
        public List<string> ThemesList
        {
            get
            {
                // LoadThemesList walks SkinManager.Default.Skins again on each call, so reading
                // ThemesList inside a loop repeats that work on every pass. A caller that needs
                // the names several times can keep the returned list.
                List<string> list =
                    LoadThemesList();
                // The manager keeps no reference to the list it returns, so a caller may sort or
                // change it without affecting later reads or other callers.
                return list;
            }
        }

        #endregion

        #region Class Variables
        /// <summary>
        /// Backing field for the process-wide instance that CreateInstance and GetInstance create
        /// lazily.
        /// </summary>
        private static ThemesManager m_ThemesManager;

        /// <summary>
        /// Set by both Initialize overloads, and null on an instance until one of them runs.
        /// </summary>
        private LogManager m_LogManager;

        /// <summary>
        /// Also set by both Initialize overloads. A second Initialize call replaces it.
        /// </summary>
        private OEMResourceManager m_OEMResourceManager;

        /// <summary>
        /// Set only by the six-argument Initialize, and may be null. UpdateSelectedObject, the
        /// public UpdateCurrentTheme and the grid handler all dereference it, so each of them needs
        /// that overload to have run with a non-null control.
        /// </summary>
        private LookAndFeelControl m_LookAndFeelControl;

        /// <summary>
        /// The properties object last handed in, either by the six-argument Initialize or by
        /// UpdateSelectedObject.
        /// </summary>
        private EclipseTools.LookAndFeelProperties m_LookAndFeelProperties;

        #endregion

        /// <summary>
        /// Raised after each property grid edit, and by any code that calls the public
        /// RaiseThemeChanged directly. LoadTheme and UpdateSelectedObject do not raise it, so
        /// subscribers are not told when either of those changes the theme or the grid's object.
        /// </summary>
        public event EventHandler<EventArgs> ThemeChanged;

        #region  Events

        /// <summary>
        /// strThemeName is not forwarded; subscribers receive an empty EventArgs and the sender is
        /// this manager.
        /// </summary>
        public void RaiseThemeChanged(string strThemeName)
        {
            // The null test covers the case of no subscribers. The field is read twice, so a
            // handler removed on another thread between the test and the call could still lead to
            // a null invocation; the class is otherwise used from the UI thread.
            if (ThemeChanged != null)
                ThemeChanged(this, new EventArgs());
        }

        #endregion

        /// <summary>
        /// The icon maps hold the same names whatever the theme, so they are filled once here.
        /// </summary>
        public ThemesManager()
        {
            // If a builder adds the same key twice, Dictionary.Add throws and construction fails.
            // GetInstance assigns the static field only after the constructor returns, so
            // m_ThemesManager then stays null, and every later GetInstance call tries again and
            // throws again.
            BuildUpAllItemsIcons();
        }

        #region CreateInstance

        /// <summary>
        /// Gets the ThemesManager instance object.
        /// </summary>
        [System.Obsolete("CreateInstance() is now obsoleted.")]
        public static ThemesManager CreateInstance()
        {
            // Same lazy creation as GetInstance and the same shared field, kept for callers of the
            // obsolete name.
            if (m_ThemesManager == null)
                m_ThemesManager = new ThemesManager();
            return m_ThemesManager;
        }

        /// <summary>
        /// Gets ThemesManager instance object.
        /// </summary>
        public static ThemesManager GetInstance()
        {
            // Lazy singleton without locking: two threads hitting this at the same moment could
            // each create an instance. Both this and CreateInstance share the same static field,
            // so they return the same object.
            if (m_ThemesManager == null)
                m_ThemesManager = new ThemesManager();
            return m_ThemesManager;
        }

        /// <summary>
        /// Initializes the ThemesManager instance object.
        /// </summary>
        public void Initialize(OEMResourceManager OEMResourceManager, LogManager logManager,
            string themesRootPath, ThemeSettings theme)
        {
            // This overload stores only the resource manager, the log manager and the theme.
            // m_LookAndFeelControl and m_LookAndFeelProperties keep their previous values, which
            // are null on a fresh instance, so UpdateSelectedObject and UpdateCurrentTheme throw
            // NullReferenceException until the six-argument overload has run.
            m_OEMResourceManager = OEMResourceManager;
            m_LogManager = logManager;
            // theme is stored as given, with no check. CurrentTheme keeps it until LoadTheme,
            // either Initialize overload or a direct assignment to the public field replaces it.
            CurrentTheme = theme;
        }
        #endregion

        #region Initialize
        /// <summary>
        /// Initializes the ThemesManager instance object.
        /// </summary>
        public void Initialize(OEMResourceManager OEMResourceManager, LogManager logManager,
            string themesRootPath, ThemeSettings theme, LookAndFeelControl lookAndFeelControl, EclipseTools.LookAndFeelProperties obj)
        {
            // Unlike the shorter overload, this one also wires up the property grid, so it is the
            // one that has to run before UpdateSelectedObject or UpdateCurrentTheme.
            m_OEMResourceManager = OEMResourceManager;
            m_LogManager = logManager;
            CurrentTheme = theme;
            // The control is stored even when it is null or has no grid. The test below therefore
            // decides only whether the handler is attached, not whether this field is set, and
            // UpdateSelectedObject still throws later if the control is null.
            m_LookAndFeelControl = lookAndFeelControl;
            m_LookAndFeelProperties = obj;

            // The grid handler is attached and the control initialised only when both the control
            // and its grid exist. Calling this overload more than once on the singleton attaches
            // the handler again each time, so one edit then runs UpdateCurrentTheme and fires
            // ThemeChanged once per attachment.
            if (m_LookAndFeelControl != null && m_LookAndFeelControl.propertyGridLookAndFeel != null)
            {
                // No code in this class removes this handler, so the grid keeps a reference to the
                // manager and goes on calling it for as long as the grid raises the event.
                m_LookAndFeelControl.propertyGridLookAndFeel.PropertyValueChanged +=
                    new PropertyValueChangedEventHandler(propertyGridLookAndFeel_PropertyValueChanged);

                // Runs only inside the guard. When the control exists but its grid is null, the
                // properties object is stored in the field but is not passed to the control here,
                // whereas UpdateSelectedObject passes it without any check.
                m_LookAndFeelControl.Initialize(m_LookAndFeelProperties);
            }
        }
        #endregion

        #region LoadThemesList
        /// <summary>
        /// Collects skin names in the order in which SkinManager enumerates them. Duplicate names
        /// are not filtered.
        /// </summary>
        private List<string> LoadThemesList()
        {
            // When no skins are registered the loop body never runs, and an empty list is returned
            // rather than null.
            List<string> msThemesList = new List<string>();
            // Only SkinName is kept from each SkinContainer. That is the kind of name LoadTheme
            // hands to SetSkinStyle, so an item of ThemesList can be passed straight to LoadTheme.
            foreach (SkinContainer sc in SkinManager.Default.Skins)
            {
                msThemesList.Add(sc.SkinName);
            }

            return msThemesList;
        }
        #endregion

        /// <summary>
        /// Loads the selected theme.
        /// </summary>        
        public void LoadTheme(string strThemeName)
        {
            // Starting from a new ThemeSettings discards every colour and font that
            // UpdateCurrentTheme copied in earlier, so after this call CurrentTheme holds
            // ThemeSettings defaults apart from Name. The property grid is not touched, so it can
            // go on showing values that no longer match CurrentTheme. The next grid edit copies
            // all of the grid's values back in, because UpdateCurrentTheme writes every property.
            CurrentTheme = new ThemeSettings();

            // An empty name leaves Name at the ThemeSettings default. A null name passes this
            // test, because null is not equal to String.Empty, and so Name becomes null.
            if (String.Empty != strThemeName)
            {
                CurrentTheme.Name = strThemeName;
            }

            // The skin is applied even when the name is empty, and is applied globally to
            // UserLookAndFeel.Default, so every control that follows the default look and feel
            // changes with it.
            DevExpress.LookAndFeel.UserLookAndFeel.Default.SetSkinStyle(strThemeName);
        }

        #region UpdateSelectedObject
        /// <summary>
        /// Replaces the object shown in the grid. It requires the six-argument Initialize to have
        /// run, because m_LookAndFeelControl is dereferenced without a check.
        /// </summary>
        public void UpdateSelectedObject(EclipseTools.LookAndFeelProperties obj)
        {
            // Only the field is replaced and the object is passed to the control. CurrentTheme
            // keeps its old values and ThemeChanged is not raised. CurrentTheme catches up when
            // the next grid edit fires the handler, or when a caller invokes UpdateCurrentTheme
            // itself.
            m_LookAndFeelProperties = obj;
            m_LookAndFeelControl.Initialize(m_LookAndFeelProperties);
        }
        #endregion

        #region UpdateCurrentTheme
        /// <summary>
        /// Reads the object currently shown in the property grid rather than
        /// m_LookAndFeelProperties, so edits made in the grid are what reach CurrentTheme.
        /// </summary>
        public void UpdateCurrentTheme()
        {
            // The explicit cast throws InvalidCastException if the grid's SelectedObject is some
            // other type, and passes null on if nothing is selected. It also requires
            // m_LookAndFeelControl to be set, which only the six-argument Initialize does.
            EclipseTools.LookAndFeelProperties lookAndFeelProperties = (EclipseTools.LookAndFeelProperties)m_LookAndFeelControl.propertyGridLookAndFeel.SelectedObject;

            // This overload neither refreshes the grid nor raises ThemeChanged; only the grid
            // handler adds those steps. A caller that invokes UpdateCurrentTheme directly has to
            // raise the event itself if subscribers should react.
            UpdateCurrentTheme(lookAndFeelProperties);
        }
        #endregion

        #region UpdateCurrentTheme
        /// <summary>
        /// Copies every colour, font and gradient mode from the grid object into CurrentTheme,
        /// overwriting the values already there. The properties are read without null checks, so a
        /// null argument or a null colour entry throws NullReferenceException before CurrentTheme
        /// is fully updated, leaving it partly changed.
        /// </summary>
        private void UpdateCurrentTheme(EclipseTools.LookAndFeelProperties lookAndFeelProperties)
        {
            //=================================================================

            if (EclipseColor.Skin != lookAndFeelProperties.ActiveDocumentBackColor.DevExColors)
            {
                // Every colour below follows the same two-way rule. When DevExColors is any value
                // other than EclipseColor.Skin, the value comes from CurrentTheme.GetColor and the
                // property's own Color is ignored. When it is Skin, Color is copied unchanged. For
                // example, with DevExColors set to Skin and a colour picked in the grid, that
                // picked Color becomes ActiveDocumentBackColor.
                CurrentTheme.ActiveDocumentBackColor =
                    CurrentTheme.GetColor(lookAndFeelProperties.ActiveDocumentBackColor.DevExColors);
            }
            else
            {
                // GetColor is not called in this branch, so whatever Color holds is taken as the
                // final colour without any lookup.
                CurrentTheme.ActiveDocumentBackColor =
                    lookAndFeelProperties.ActiveDocumentBackColor.Color;
            }

            //=================================================================
            if (EclipseColor.Skin != lookAndFeelProperties.DocumentBackColor.DevExColors)
            {
                // Each colour property carries its own DevExColors choice, so one property can go
                // through GetColor while the next keeps its picked Color. Nothing here makes them
                // agree.
                CurrentTheme.DocumentBackColor =
                    CurrentTheme.GetColor(lookAndFeelProperties.DocumentBackColor.DevExColors);
            }
            else
            {
                CurrentTheme.DocumentBackColor =
                    lookAndFeelProperties.DocumentBackColor.Color;
            }

            //=================================================================
            CurrentTheme.DocumentCaptionFont =
                lookAndFeelProperties.DocumentCaptionFont;

            //=================================================================
            if (EclipseColor.Skin != lookAndFeelProperties.DocumentCaptionForeColor.DevExColors)
            {
                // DocumentCaptionFont, just above, is a plain assignment with no Skin test, so
                // whatever the grid object holds for it, null included, replaces the current font.
                CurrentTheme.DocumentCaptionForeColor =
                    CurrentTheme.GetColor(lookAndFeelProperties.DocumentCaptionForeColor.DevExColors);
            }
            else
            {
                CurrentTheme.DocumentCaptionForeColor =
                    lookAndFeelProperties.DocumentCaptionForeColor.Color;
            }

            //=================================================================
            if (EclipseColor.Skin != lookAndFeelProperties.DocumentTitleBackColor.DevExColors)
            {
                // The title background and its gradient partner below are resolved separately, so
                // one end of the gradient can come from GetColor and the other from a picked
                // Color.
                CurrentTheme.DocumentTitleBackColor =
                    CurrentTheme.GetColor(lookAndFeelProperties.DocumentTitleBackColor.DevExColors);
            }
            else
            {
                CurrentTheme.DocumentTitleBackColor =
                    lookAndFeelProperties.DocumentTitleBackColor.Color;
            }

            //=================================================================
            if (EclipseColor.Skin != lookAndFeelProperties.DocumentTitleBackColorGradient.DevExColors)
            {
                // Decided only by its own DevExColors value. It does not fall back to
                // DocumentTitleBackColor when left at Skin.
                CurrentTheme.DocumentTitleBackColorGradient =
                    CurrentTheme.GetColor(lookAndFeelProperties.DocumentTitleBackColorGradient.DevExColors);
            }
            else
            {
                CurrentTheme.DocumentTitleBackColorGradient =
                    lookAndFeelProperties.DocumentTitleBackColorGradient.Color;
            }

            //=================================================================
            if (EclipseColor.Skin != lookAndFeelProperties.LassoColor.DevExColors)
            {
                CurrentTheme.LassoColor =
                    CurrentTheme.GetColor(lookAndFeelProperties.LassoColor.DevExColors);
            }
            else
            {
                CurrentTheme.LassoColor =
                    lookAndFeelProperties.LassoColor.Color;
            }

            //=================================================================
            CurrentTheme.PageNumberCaptionFont =
                lookAndFeelProperties.PageNumberCaptionFont;

            //=================================================================            
            if (EclipseColor.Skin != lookAndFeelProperties.PageBoundaryColor.DevExColors)
            {
                // The copies run from top to bottom in a fixed order. When a null entry throws
                // partway through, every property above the failing one already holds its new
                // value and every one below keeps its old value.
                CurrentTheme.PageBoundaryColor =
                    CurrentTheme.GetColor(lookAndFeelProperties.PageBoundaryColor.DevExColors);
            }
            else
            {
                CurrentTheme.PageBoundaryColor =
                    lookAndFeelProperties.PageBoundaryColor.Color;
            }


            //=================================================================            
            if (EclipseColor.Skin != lookAndFeelProperties.PageShadowColor.DevExColors)
            {
                // Each grid edit reruns this whole method, so changing only PageBoundaryColor in
                // the grid still recopies PageShadowColor and every other property from the grid
                // object.
                CurrentTheme.PageShadowColor =
                    CurrentTheme.GetColor(lookAndFeelProperties.PageShadowColor.DevExColors);
            }
            else
            {
                CurrentTheme.PageShadowColor =
                    lookAndFeelProperties.PageShadowColor.Color;
            }

            //=================================================================
            if (EclipseColor.Skin != lookAndFeelProperties.PageNumberCaptionForeColor.DevExColors)
            {
                // There are two page-number caption colours, this one and the InActiveDoc one
                // below. Each is resolved on its own, so setting one in the grid does not affect
                // the other.
                CurrentTheme.PageNumberCaptionForeColor =
                    CurrentTheme.GetColor(lookAndFeelProperties.PageNumberCaptionForeColor.DevExColors);
            }
            else
            {
                CurrentTheme.PageNumberCaptionForeColor =
                    lookAndFeelProperties.PageNumberCaptionForeColor.Color;
            }

            //=================================================================
            if (EclipseColor.Skin != lookAndFeelProperties.PageNumberCaptionForeColorInActiveDoc.DevExColors)
            {
                CurrentTheme.PageNumberCaptionForeColorInActiveDoc =
                    CurrentTheme.GetColor(lookAndFeelProperties.PageNumberCaptionForeColorInActiveDoc.DevExColors);
            }
            else
            {
                CurrentTheme.PageNumberCaptionForeColorInActiveDoc =
                    lookAndFeelProperties.PageNumberCaptionForeColorInActiveDoc.Color;
            }

            //=================================================================
            CurrentTheme.PreviewDescriptionFont =
                lookAndFeelProperties.PreviewDescriptionFont;

            //=================================================================
            CurrentTheme.PreviewPageNumberFont =
                lookAndFeelProperties.PreviewPageNumberFont;

            //=================================================================
            CurrentTheme.PreviewTextFont =
                lookAndFeelProperties.PreviewTextFont;

            //=================================================================
            if (EclipseColor.Skin != lookAndFeelProperties.PreviewDescriptionForeColor.DevExColors)
            {
                // The three preview fonts just above are straight assignments, so they take effect
                // whatever the colour settings say. Only colour properties pass through the Skin
                // test.
                CurrentTheme.PreviewDescriptionForeColor =
                    CurrentTheme.GetColor(lookAndFeelProperties.PreviewDescriptionForeColor.DevExColors);
            }
            else
            {
                CurrentTheme.PreviewDescriptionForeColor =
                    lookAndFeelProperties.PreviewDescriptionForeColor.Color;
            }

            //=================================================================
            if (EclipseColor.Skin != lookAndFeelProperties.PreviewPageNumberForeColor.DevExColors)
            {
                CurrentTheme.PreviewPageNumberForeColor =
                    CurrentTheme.GetColor(lookAndFeelProperties.PreviewPageNumberForeColor.DevExColors);
            }
            else
            {
                CurrentTheme.PreviewPageNumberForeColor =
                    lookAndFeelProperties.PreviewPageNumberForeColor.Color;
            }

            //=================================================================
            if (EclipseColor.Skin != lookAndFeelProperties.PreviewTextForeColor.DevExColors)
            {
                CurrentTheme.PreviewTextForeColor =
                    CurrentTheme.GetColor(lookAndFeelProperties.PreviewTextForeColor.DevExColors);
            }
            else
            {
                CurrentTheme.PreviewTextForeColor =
                    lookAndFeelProperties.PreviewTextForeColor.Color;
            }

            //=================================================================
            if (EclipseColor.Skin != lookAndFeelProperties.PreviewTitleBackColor.DevExColors)
            {
                // The preview title colours come as four entries, plain and active, each with a
                // gradient partner, and all four are resolved independently by the same rule.
                CurrentTheme.PreviewTitleBackColor =
                    CurrentTheme.GetColor(lookAndFeelProperties.PreviewTitleBackColor.DevExColors);
            }
            else
            {
                CurrentTheme.PreviewTitleBackColor =
                    lookAndFeelProperties.PreviewTitleBackColor.Color;
            }

            //=================================================================
            if (EclipseColor.Skin != lookAndFeelProperties.PreviewTitleBackColorGradient.DevExColors)
            {
                CurrentTheme.PreviewTitleBackColorGradient =
                    CurrentTheme.GetColor(lookAndFeelProperties.PreviewTitleBackColorGradient.DevExColors);
            }
            else
            {
                CurrentTheme.PreviewTitleBackColorGradient =
                    lookAndFeelProperties.PreviewTitleBackColorGradient.Color;
            }

            //=================================================================
            if (EclipseColor.Skin != lookAndFeelProperties.PreviewActiveTitleBackColor.DevExColors)
            {
                CurrentTheme.PreviewActiveTitleBackColor =
                    CurrentTheme.GetColor(lookAndFeelProperties.PreviewActiveTitleBackColor.DevExColors);
            }
            else
            {
                CurrentTheme.PreviewActiveTitleBackColor =
                    lookAndFeelProperties.PreviewActiveTitleBackColor.Color;
            }

            //=================================================================
            if (EclipseColor.Skin != lookAndFeelProperties.PreviewActiveTitleBackColorGradient.DevExColors)
            {
                CurrentTheme.PreviewActiveTitleBackColorGradient =
                    CurrentTheme.GetColor(lookAndFeelProperties.PreviewActiveTitleBackColorGradient.DevExColors);
            }
            else
            {
                CurrentTheme.PreviewActiveTitleBackColorGradient =
                    lookAndFeelProperties.PreviewActiveTitleBackColorGradient.Color;
            }

            //=================================================================
            if (EclipseColor.Skin != lookAndFeelProperties.SelectedDocumentCaptionForeColor.DevExColors)
            {
                // The SelectedDocument colours are separate properties from
                // DocumentCaptionForeColor and DocumentTitleBackColor above, so a selected
                // document can be given different colours from the others.
                CurrentTheme.SelectedDocumentCaptionForeColor =
                    CurrentTheme.GetColor(lookAndFeelProperties.SelectedDocumentCaptionForeColor.DevExColors);
            }
            else
            {
                CurrentTheme.SelectedDocumentCaptionForeColor =
                    lookAndFeelProperties.SelectedDocumentCaptionForeColor.Color;
            }

            //=================================================================
            if (EclipseColor.Skin != lookAndFeelProperties.SelectedDocumentTitleBackColor.DevExColors)
            {
                CurrentTheme.SelectedDocumentTitleBackColor =
                    CurrentTheme.GetColor(lookAndFeelProperties.SelectedDocumentTitleBackColor.DevExColors);
            }
            else
            {
                CurrentTheme.SelectedDocumentTitleBackColor =
                    lookAndFeelProperties.SelectedDocumentTitleBackColor.Color;
            }

            //=================================================================
            if (EclipseColor.Skin != lookAndFeelProperties.SelectedDocumentTitleBackColorGradient.DevExColors)
            {
                CurrentTheme.SelectedDocumentTitleBackColorGradient =
                    CurrentTheme.GetColor(lookAndFeelProperties.SelectedDocumentTitleBackColorGradient.DevExColors);
            }
            else
            {
                CurrentTheme.SelectedDocumentTitleBackColorGradient =
                    lookAndFeelProperties.SelectedDocumentTitleBackColorGradient.Color;
            }

            //=================================================================
            if (EclipseColor.Skin != lookAndFeelProperties.SelectionColor.DevExColors)
            {
                CurrentTheme.SelectionColor =
                    CurrentTheme.GetColor(lookAndFeelProperties.SelectionColor.DevExColors);
            }
            else
            {
                CurrentTheme.SelectionColor =
                    lookAndFeelProperties.SelectionColor.Color;
            }

            //=================================================================
            if (EclipseColor.Skin != lookAndFeelProperties.SingleViewerBackColor.DevExColors)
            {
                // The SingleViewer group that starts here has a back colour, a caption font and
                // fore colour, a gradient mode, and plain and active title colours, each with a
                // gradient partner.
                CurrentTheme.SingleViewerBackColor =
                    CurrentTheme.GetColor(lookAndFeelProperties.SingleViewerBackColor.DevExColors);
            }
            else
            {
                CurrentTheme.SingleViewerBackColor =
                    lookAndFeelProperties.SingleViewerBackColor.Color;
            }

            //=================================================================
            CurrentTheme.SingleViewerCaptionFont =
                lookAndFeelProperties.SingleViewerCaptionFont;

            //=================================================================
            if (EclipseColor.Skin != lookAndFeelProperties.SingleViewerCaptionForeColor.DevExColors)
            {
                CurrentTheme.SingleViewerCaptionForeColor =
                    CurrentTheme.GetColor(lookAndFeelProperties.SingleViewerCaptionForeColor.DevExColors);
            }
            else
            {
                CurrentTheme.SingleViewerCaptionForeColor =
                    lookAndFeelProperties.SingleViewerCaptionForeColor.Color;
            }

            //=================================================================
            CurrentTheme.SingleViewerGradientMode =
                lookAndFeelProperties.SingleViewerGradientMode;

            //=================================================================
            if (EclipseColor.Skin != lookAndFeelProperties.SingleViewerTitleBackColor.DevExColors)
            {
                // SingleViewerGradientMode, just above, is copied directly with no Skin test, like
                // the fonts, so it applies whichever way the title colours below are resolved.
                CurrentTheme.SingleViewerTitleBackColor =
                    CurrentTheme.GetColor(lookAndFeelProperties.SingleViewerTitleBackColor.DevExColors);
            }
            else
            {
                CurrentTheme.SingleViewerTitleBackColor =
                    lookAndFeelProperties.SingleViewerTitleBackColor.Color;
            }

            //=================================================================
            if (EclipseColor.Skin != lookAndFeelProperties.SingleViewerTitleBackColorGradient.DevExColors)
            {
                CurrentTheme.SingleViewerTitleBackColorGradient =
                    CurrentTheme.GetColor(lookAndFeelProperties.SingleViewerTitleBackColorGradient.DevExColors);
            }
            else
            {
                CurrentTheme.SingleViewerTitleBackColorGradient =
                    lookAndFeelProperties.SingleViewerTitleBackColorGradient.Color;
            }

            //=================================================================
            if (EclipseColor.Skin != lookAndFeelProperties.SingleViewerActiveTitleBackColor.DevExColors)
            {
                CurrentTheme.SingleViewerActiveTitleBackColor =
                    CurrentTheme.GetColor(lookAndFeelProperties.SingleViewerActiveTitleBackColor.DevExColors);
            }
            else
            {
                CurrentTheme.SingleViewerActiveTitleBackColor =
                    lookAndFeelProperties.SingleViewerActiveTitleBackColor.Color;
            }

            //=================================================================
            if (EclipseColor.Skin != lookAndFeelProperties.SingleViewerActiveTitleBackColorGradient.DevExColors)
            {
                CurrentTheme.SingleViewerActiveTitleBackColorGradient =
                    CurrentTheme.GetColor(lookAndFeelProperties.SingleViewerActiveTitleBackColorGradient.DevExColors);
            }
            else
            {
                CurrentTheme.SingleViewerActiveTitleBackColorGradient =
                    lookAndFeelProperties.SingleViewerActiveTitleBackColorGradient.Color;
            }

            //=================================================================
            if (EclipseColor.Skin != lookAndFeelProperties.ThumbnailViewerBackColor.DevExColors)
            {
                // ThumbnailViewerBackColor is the only thumbnail setting this method copies.
                CurrentTheme.ThumbnailViewerBackColor =
                    CurrentTheme.GetColor(lookAndFeelProperties.ThumbnailViewerBackColor.DevExColors);
            }
            else
            {
                CurrentTheme.ThumbnailViewerBackColor =
                    lookAndFeelProperties.ThumbnailViewerBackColor.Color;
            }

            //=================================================================
            CurrentTheme.ViewerScrollBarBackColor = lookAndFeelProperties.ViewerScrollBarBackColor.Color;
            // ViewerScrollBarBackColor is assigned twice: the unconditional copy just above is
            // always overwritten by this if/else, so the final value follows the same rule as
            // every other colour.
            if (EclipseColor.Skin != lookAndFeelProperties.ViewerScrollBarBackColor.DevExColors)
            {
                // Without this if/else the property would keep the raw Color even when DevExColors
                // names something other than Skin, unlike every other colour in this method.
                CurrentTheme.ViewerScrollBarBackColor =
                    CurrentTheme.GetColor(lookAndFeelProperties.ViewerScrollBarBackColor.DevExColors);
            }
            else
            {
                CurrentTheme.ViewerScrollBarBackColor =
                    lookAndFeelProperties.ViewerScrollBarBackColor.Color;
            }
        }
        #endregion

        #region propertyGridLookAndFeel_PropertyValueChanged
        /// <summary>
        /// Runs on every single property edit in the grid. Order matters: CurrentTheme is updated
        /// first, then the grid is redrawn, and only then are listeners told, so ThemeChanged
        /// handlers always see the new values.
        /// </summary>
        private void propertyGridLookAndFeel_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            // The whole theme is recopied on each edit, not just the property that changed, so one
            // change in the grid costs a full pass over every colour and font. The handler never
            // reads s or e.
            UpdateCurrentTheme();            
            m_LookAndFeelControl.propertyGridLookAndFeel.Refresh();

            // The theme name is passed, but RaiseThemeChanged sends plain EventArgs, so handlers
            // cannot read the name from the event and must read CurrentTheme instead.
            RaiseThemeChanged(CurrentTheme.Name);
        }
        #endregion

        /// <summary>
        /// Refills every icon map. Each builder clears its map before adding, so a repeat call
        /// rebuilds the maps instead of throwing on duplicate keys.
        /// </summary>
        private void BuildUpAllItemsIcons()
        {
            // The seven builders each fill a different map, so their order does not affect the
            // result. An exception in one skips those after it, and because this runs from the
            // constructor, the instance is never handed out.
            BuildUpBatchesList_Items_Icons();
            BuildUpBatchViewerDocumentMinitoolbar_Items_Icons();
            BuildUpBatchViewerPageMinitoolbar_Items_Icons();
            BuildUpPerformance_Items_Icons();
            BuildUpSingleViewerPageMinitoolbar_Items_Icons();
            BuildUpRibbonbar_Items_Icons();
            BuildUpMainForm_Items_Icons();
        }

        /// <summary>
        /// Clears the map and fills the two application-menu entries, both fixed 16x16 names.
        /// </summary>
        private void BuildUpMainForm_Items_Icons()
        {
            // Clear must come before the Add calls, because Dictionary.Add throws
            // ArgumentException for a key that is already present.
            MainForm_Items_Icons.Clear();
            MainForm_Items_Icons.Add(EclipseMainFormItemID.buttonApplicationMenuOptions, "setup_16x16.png");
            MainForm_Items_Icons.Add(EclipseMainFormItemID.buttonApplicationMenuExit, "exit_16x16.png");
        }

        /// <summary>
        /// The title button and the tree view share one icon name. Their keys stay separate, so
        /// either can be given its own file by editing one line.
        /// </summary>
        private void BuildUpBatchesList_Items_Icons()
        {
            BatchesList_Items_Icons.Clear();
            BatchesList_Items_Icons.Add(EclipseBatchesListItemID.btnBatchesListTitle, "batch_16x16.png");
            BatchesList_Items_Icons.Add(EclipseBatchesListItemID.imagesTreeView, "batch_16x16.png");
        }

        /// <summary>
        /// Clears and refills a map that holds one entry.
        /// </summary>
        private void BuildUpPerformance_Items_Icons()
        {
            Performance_Items_Icons.Clear();
            Performance_Items_Icons.Add(EclipsePerformanceItemID.btnPerformanceTitle, "performance_16x16.png");
        }

        /// <summary>
        /// Covers the single-viewer page mini-toolbar: VRS, three rotations, rescan, three colour
        /// modes, save, and drawing and removing a zone.
        /// </summary>
        private void BuildUpSingleViewerPageMinitoolbar_Items_Icons()
        {
            SingleViewerPageMinitoolbar_Items_Icons.Clear();
            SingleViewerPageMinitoolbar_Items_Icons.Add(EclipseSingleViewerPageMinitoolbarItemID.MiniToolbarVRS, "vrs_16x16.png");
            // Left pairs with the rotate_270 file and right with rotate_90. The batch-viewer and
            // ribbon maps repeat the same pairing, so a change here should be matched there.
            SingleViewerPageMinitoolbar_Items_Icons.Add(EclipseSingleViewerPageMinitoolbarItemID.MiniToolbarRotateLeft, "rotate_270_16x16.png");
            SingleViewerPageMinitoolbar_Items_Icons.Add(EclipseSingleViewerPageMinitoolbarItemID.MiniToolbarRotateRight, "rotate_90_16x16.png");
            SingleViewerPageMinitoolbar_Items_Icons.Add(EclipseSingleViewerPageMinitoolbarItemID.MiniToolbarRotate180, "rotate_180_16x16.png");
            SingleViewerPageMinitoolbar_Items_Icons.Add(EclipseSingleViewerPageMinitoolbarItemID.MiniToolbarRescanPage, "rescan_single_page_16x16.png");
            SingleViewerPageMinitoolbar_Items_Icons.Add(EclipseSingleViewerPageMinitoolbarItemID.MiniToolbarBW, "color_mode_bw_16x16.png");
            SingleViewerPageMinitoolbar_Items_Icons.Add(EclipseSingleViewerPageMinitoolbarItemID.MiniToolbarGray, "color_mode_gray_16x16.png");
            SingleViewerPageMinitoolbar_Items_Icons.Add(EclipseSingleViewerPageMinitoolbarItemID.MiniToolbarColor, "color_mode_color_16x16.png");
            SingleViewerPageMinitoolbar_Items_Icons.Add(EclipseSingleViewerPageMinitoolbarItemID.MiniToolbarSave, "save_16x16.png");
            SingleViewerPageMinitoolbar_Items_Icons.Add(EclipseSingleViewerPageMinitoolbarItemID.MiniToolbarRemoveCurrentZone, "remove_rubber_band_ocr_16x16.png");
            SingleViewerPageMinitoolbar_Items_Icons.Add(EclipseSingleViewerPageMinitoolbarItemID.MiniToolbarDrawZone, "rubber_band_ocr_16x16.png");
        }

        /// <summary>
        /// With eighteen entries this is the largest mini-toolbar map. Its enum names drop the
        /// MiniToolbar prefix that the single-viewer keys carry.
        /// </summary>
        private void BuildUpBatchViewerPageMinitoolbar_Items_Icons()
        {
            BatchViewerPageMinitoolbar_Items_Icons.Clear();
            BatchViewerPageMinitoolbar_Items_Icons.Add(EclipseBatchViewerPageMinitoolbarItemID.VRS, "vrs_16x16.png");
            BatchViewerPageMinitoolbar_Items_Icons.Add(EclipseBatchViewerPageMinitoolbarItemID.RotateLeft, "rotate_270_16x16.png");
            BatchViewerPageMinitoolbar_Items_Icons.Add(EclipseBatchViewerPageMinitoolbarItemID.RotateRight, "rotate_90_16x16.png");
            BatchViewerPageMinitoolbar_Items_Icons.Add(EclipseBatchViewerPageMinitoolbarItemID.RotateUpsideDown, "rotate_180_16x16.png");
            // AutoRotate has no counterpart in the single-viewer map. auto_rotate_16x16.png is
            // also what the ribbon's auto_rotate_{0}x{0}.png template gives for size 16.
            BatchViewerPageMinitoolbar_Items_Icons.Add(EclipseBatchViewerPageMinitoolbarItemID.AutoRotate, "auto_rotate_16x16.png");
            BatchViewerPageMinitoolbar_Items_Icons.Add(EclipseBatchViewerPageMinitoolbarItemID.Swap, "swap_front_back_16x16.png");
            BatchViewerPageMinitoolbar_Items_Icons.Add(EclipseBatchViewerPageMinitoolbarItemID.Copy, "copy_16x16.png");
            BatchViewerPageMinitoolbar_Items_Icons.Add(EclipseBatchViewerPageMinitoolbarItemID.Cut, "cut_16x16.png");
            BatchViewerPageMinitoolbar_Items_Icons.Add(EclipseBatchViewerPageMinitoolbarItemID.Delete, "delete_16x16.png");
            // Rescan here uses the multi-page file, while RescanPage in the single-viewer map uses
            // rescan_single_page.
            BatchViewerPageMinitoolbar_Items_Icons.Add(EclipseBatchViewerPageMinitoolbarItemID.Rescan, "rescan_multi_page_16x16.png");
            BatchViewerPageMinitoolbar_Items_Icons.Add(EclipseBatchViewerPageMinitoolbarItemID.RescanMultifeed, "rescan_multi_feed_16x16.png");
            BatchViewerPageMinitoolbar_Items_Icons.Add(EclipseBatchViewerPageMinitoolbarItemID.Insert, "insert_scan_multi_16x16.png");
            BatchViewerPageMinitoolbar_Items_Icons.Add(EclipseBatchViewerPageMinitoolbarItemID.SwitchToBW, "switch_to_bw_16x16.png");
            BatchViewerPageMinitoolbar_Items_Icons.Add(EclipseBatchViewerPageMinitoolbarItemID.SwitchToGrayscale, "switch_to_gray_16x16.png");
            BatchViewerPageMinitoolbar_Items_Icons.Add(EclipseBatchViewerPageMinitoolbarItemID.SwitchToColor, "switch_to_color_16x16.png");
            BatchViewerPageMinitoolbar_Items_Icons.Add(EclipseBatchViewerPageMinitoolbarItemID.SplitDocument, "split_document_16x16.png");
            BatchViewerPageMinitoolbar_Items_Icons.Add(EclipseBatchViewerPageMinitoolbarItemID.DeleteEndOfDoc, "delete_end_of_document_16x16.png");
            BatchViewerPageMinitoolbar_Items_Icons.Add(EclipseBatchViewerPageMinitoolbarItemID.Save, "save_16x16.png");
        }

        /// <summary>
        /// The document-level mini-toolbar shares its Insert, Save, Delete, Copy and Cut file names
        /// with the page-level map, and adds Paste, key-from-image, new-document and merge icons.
        /// </summary>
        private void BuildUpBatchViewerDocumentMinitoolbar_Items_Icons()
        {
            BatchViewerDocumentMinitoolbar_Items_Icons.Clear();
            BatchViewerDocumentMinitoolbar_Items_Icons.Add(EclipseBatchViewerDocumentMinitoolbarItemID.KFI, "key_from_image_16x16.png");
            BatchViewerDocumentMinitoolbar_Items_Icons.Add(EclipseBatchViewerDocumentMinitoolbarItemID.NewDocBefore, "new_document_16x16.png");
            // This name and the next spell the size with a capital X. The ribbon template
            // merge_with_previous_{0}x{0}.png, given 16, yields merge_with_previous_16x16.png,
            // which differs from this string in case.
            BatchViewerDocumentMinitoolbar_Items_Icons.Add(EclipseBatchViewerDocumentMinitoolbarItemID.MergeWithPrev, "merge_with_previous_16X16.png");
            BatchViewerDocumentMinitoolbar_Items_Icons.Add(EclipseBatchViewerDocumentMinitoolbarItemID.MergeWithNext, "merge_with_next_16X16.png");
            BatchViewerDocumentMinitoolbar_Items_Icons.Add(EclipseBatchViewerDocumentMinitoolbarItemID.MergeSelected, "merge_documents_16x16.png");
            BatchViewerDocumentMinitoolbar_Items_Icons.Add(EclipseBatchViewerDocumentMinitoolbarItemID.Insert, "insert_scan_multi_16x16.png");
            BatchViewerDocumentMinitoolbar_Items_Icons.Add(EclipseBatchViewerDocumentMinitoolbarItemID.Save, "save_16x16.png");
            BatchViewerDocumentMinitoolbar_Items_Icons.Add(EclipseBatchViewerDocumentMinitoolbarItemID.Delete, "delete_16x16.png");
            BatchViewerDocumentMinitoolbar_Items_Icons.Add(EclipseBatchViewerDocumentMinitoolbarItemID.Copy, "copy_16x16.png");
            BatchViewerDocumentMinitoolbar_Items_Icons.Add(EclipseBatchViewerDocumentMinitoolbarItemID.Cut, "cut_16x16.png");
            BatchViewerDocumentMinitoolbar_Items_Icons.Add(EclipseBatchViewerDocumentMinitoolbarItemID.Paste, "paste_16x16.png");
        }

        /// <summary>
        /// Rebuilds the ribbon map from scratch on each call. Entries are grouped by ribbon area
        /// with blank lines between groups, and the grouping has no effect at run time.
        /// </summary>
        private void BuildUpRibbonbar_Items_Icons()
        {
            Ribbonbar_Items_Icons.Clear();
            // Entries with {0} are format templates that have to go through string.Format with a
            // size. For example, "scan_page_{0}x{0}.png" with 32 gives "scan_page_32x32.png".
            // Entries without {0} are fixed 16x16 files and come back unchanged whatever size is
            // passed.
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemScanOne, "scan_page_{0}x{0}.png");
            // scan_batch_{0}x{0}.png with 16 gives scan_batch_16x16.png. Both {0} markers refer to
            // the one argument, so width and height in a formatted name always match.
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemScanAll, "scan_batch_{0}x{0}.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemStopScan, "stop_scanner_{0}x{0}.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemNewBatch, "new_batch_{0}x{0}.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemNewDocument, "new_document_{0}x{0}.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemIndexKeyfromImage, "key_from_image_{0}x{0}.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemReleaseBatch, "Batch_Release_{0}x{0}.png");

            // setup_{0}x{0}.png is shared by several keys: scan settings, imprinting string setup,
            // release script setup and index type setup. Fixed setup_16x16.png entries also appear
            // for the barcode format, default setup and field format sub-items.
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemScanSettings, "setup_{0}x{0}.png");
            
            // Several different items share one file here, which is allowed because only the keys
            // must be unique. A second Add with an existing key would throw.
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemVRSScanSettings, "VRS_{0}x{0}.png");            
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemVRSScanColorSettings, "VRS_{0}x{0}.png");
            
            // These three colour-mode templates are reused further down by the colour-correction
            // switch buttons, and Color_Mode_Color also by the master image colour mode sub-item.
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemScanSettingsColorModeBW, "Color_Mode_BW_{0}x{0}.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemScanSettingsColorModeGrayscale, "Color_Mode_Gray_{0}x{0}.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemScanSettingsColorModeColor, "Color_Mode_Color_{0}x{0}.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemScanSettingsColorModeInvert, "invert_{0}x{0}.png");

            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemScanSettingsFlatbed, "Flatbed_{0}x{0}.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemScanSettingsADF, "ADF_{0}x{0}.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemScanSettingsOneSide, "simplex_sheet_{0}x{0}.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemScanSettingsBothSides, "Duplex_{0}x{0}.png");
            // Portrait, Landscape, long paper and continuous paper are the fixed names in this
            // group. The other scan-settings entries around them take a size.
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemScanSettingsPortrait, "Portrait_16x16.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemScanSettingsLandscape, "Landscape_16x16.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemScanSettingsLongPaper, "long_paper_16x16.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemScanSettingsContinuousPaper, "continuous_paper_16x16.png");

            // With 32 this template gives Portrait_Orientation_Portrait_Text_0_Degrees_32x32.png.
            // The 0 in the name is literal text, and only {0} is replaced.
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barSubItemScanSettingsTextOrientation, "Portrait_Orientation_Portrait_Text_0_Degrees_{0}x{0}.png");

            // SelectScanner reuses the ADF template, the same string as
            // barButtonItemScanSettingsADF above and the rescan ADF entry further down.
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemScanSettingsSelectScanner, "ADF_{0}x{0}.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barSubItemScanSettingsMaintenance, "screw_tool_{0}x{0}.png");
           
            // These VRS scan entries and the VRS corrections entries further down use the same
            // templates for deskew, auto crop, edge cleanup and hole punch removal, under separate
            // keys.
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemVRSScanDeskew, "deskew_{0}x{0}.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemVRSScanAutoCrop, "auto_crop_{0}x{0}.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemVRSScanEdgeCleanup, "edge_cleanup_{0}x{0}.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemVRSScanHolePunchRemoval, "hole_punch_removal_{0}x{0}.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemScanSettingsAutoDeleteBlankPages, "delete_blank_sides_{0}x{0}.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemScanSettingsAutoRotate, "auto_rotate_{0}x{0}.png");

            // The track bars and static labels in this group are fixed 16x16 names. The
            // brightness, contrast, gamma, thickness and despeckle files are shared with the
            // corrections group below.
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barEditItemTrackBarVRSScanBrightness, "brightness_16x16.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barEditItemTrackBarVRSScanContrast, "contrast_16x16.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barEditItemTrackBarVRSScanGamma, "gamma_16x16.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barEditItemTrackBarVRSScanThickness, "thin_16x16.png");
            // The despeckle track bar and its static label point at two different sensitivity
            // files. Both are fixed names, not templates.
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barEditItemTrackBarVRSScanDeSpeckle, "blank_sensitivity4_16x16.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barStaticItemVRSScanThick, "thick_16x16.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barStaticItemVRSScanDeSpeckle, "blank_sensitivity1_16x16.png");

            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemVRSScanReset, "reset_VRS_{0}x{0}.png");

            // The color detection entries mix both forms. The two detect buttons and the colour
            // sensitivity bar take a size, while the small-colour bar and the two static labels
            // are fixed 16x16 names.
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemVRSColorScanDetectColor, "color_lots_{0}x{0}.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemVRSColorScanDetectSmallColorObjects, "color_very_small_{0}x{0}.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barEditItemTrackBarVRSColorScanColorSensitivity, "color_some_{0}x{0}.png");
            // color_very_small_16x16.png is also what the DetectSmallColorObjects template gives
            // for size 16.
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barEditItemTrackBarVRSColorScanSmallColorSensitivity, "color_very_small_16x16.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barStaticItemVRSColorScanLotsClr, "color_lots_16x16.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barStaticItemVRSColorScanSmallColor, "color_small_16x16.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemVRSColorScanSmoothing, "smoothing_{0}x{0}.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barEditItemTrackBarVRSColorScanSmoothingLevel, "smoothing_low_16x16.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barStaticItemVRSColorScanSmoothingHigh, "smoothing_high_16x16.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemVRSColorScanSnaptoWhite, "snap_to_white_{0}x{0}.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemVRSColorScanBackgroundtoWhite, "color_background_to_white_{0}x{0}.png");

            // This small new-document button uses the fixed 16x16 file, whereas
            // barButtonItemNewDocument above takes a size. With 16 both give
            // new_document_16x16.png.
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemNewDocumentSmallButton, "new_document_16x16.png");

            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemDocumentEditingDeleteDocument, "delete_document_{0}x{0}.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemDocumentEditingDeleteEndOfDocument, "delete_end_of_document_{0}x{0}.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemDocumentEditingSplitDocument, "split_document_{0}x{0}.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemDocumentEditingMergeWithPreviousDocument, "merge_with_previous_{0}x{0}.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemDocumentEditingMergeWithNextDocument, "merge_with_next_{0}x{0}.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemDocumentEditingMergeDocuments, "merge_documents_{0}x{0}.png");

            // Rescan_Multi_Page with 16 gives Rescan_Multi_Page_16x16.png, which differs in case
            // from rescan_multi_page_16x16.png in the batch-viewer page map.
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemRescan, "Rescan_Multi_Page_{0}x{0}.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemRescanMultifeed, "rescan_multi_feed_{0}x{0}.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemRescanInsert, "insert_scan_multi_{0}x{0}.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemRescanSettingsFlatbed, "Flatbed_{0}x{0}.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemRescanSettingsADF, "ADF_{0}x{0}.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemRescanSettingsFastFeeding, "fast_{0}x{0}.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemRescanSettingsSlowFeeding, "slow_{0}x{0}.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemRescanSettingsMultifeedDetect, "multifeed_detect_{0}x{0}.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemRescanSettingsImprinterOnOff, "imprinter_{0}x{0}.png");

            // Both corrections settings buttons use VRS_{0}x{0}.png, as the scan settings pair
            // above does, so four keys share this template.
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemVRSCorrectionsSettings, "VRS_{0}x{0}.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemVRSCorrectionsColorSettings, "VRS_{0}x{0}.png");
            
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemVRSColorCorrectionsSwitchToBW, "Color_Mode_BW_{0}x{0}.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemVRSColorCorrectionsSwitchToGray, "Color_Mode_Gray_{0}x{0}.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemVRSColorCorrectionsSwitchToColor, "Color_Mode_Color_{0}x{0}.png");

            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemVRSCorrectionsDeskew, "deskew_{0}x{0}.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemVRSCorrectionsAutoCrop, "auto_crop_{0}x{0}.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemVRSCorrectionsEdgeCleanup, "edge_cleanup_{0}x{0}.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemVRSCorrectionsHolePunchRemoval, "hole_punch_removal_{0}x{0}.png");

            // The page editing rotations follow the same left-270, right-90 pairing as the
            // mini-toolbar maps, but as templates.
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemPageEditingRotateLeft, "rotate_270_{0}x{0}.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemPageEditingRotateRight, "rotate_90_{0}x{0}.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemPageEditingRotate180, "rotate_180_{0}x{0}.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemPageEditingCrop, "crop_{0}x{0}.png");

            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barEditItemTrackBarVRSCorrectionsBrightness, "brightness_16x16.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barEditItemTrackBarVRSCorrectionsContrast, "contrast_16x16.png");
            // Halftone density has an icon only in this corrections group. The scan group above
            // has no halftone entry.
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barEditItemTrackBarVRSCorrectionsHalftoneDensity, "halftone_16x16.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barEditItemTrackBarVRSCorrectionsGamma, "gamma_16x16.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barEditItemTrackBarVRSCorrectionsThickness, "thin_16x16.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barEditItemTrackBarVRSCorrectionsDeSpeckle, "blank_sensitivity4_16x16.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barStaticItemVRSCorrectionsThick, "thick_16x16.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barStaticItemVRSCorrectionsDeSpeckle, "blank_sensitivity1_16x16.png");

            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemVRSCorrectionsReset, "reset_VRS_{0}x{0}.png");

            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemVRSColorCorrectionsSmoothing, "smoothing_{0}x{0}.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barEditItemTrackBarVRSColorCorrectionsSmoothingLevel, "smoothing_low_16x16.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barStaticItemVRSColorCorrectionsSmoothingHigh, "smoothing_high_16x16.png");

            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemVRSColorCorrectionsBackgroundtoWhite, "color_background_to_white_{0}x{0}.png");

            // The job entries start here. rename_{0}x{0}.png is shared with the scan profile
            // rename button further down.
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemNewJob, "new_job_{0}x{0}.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemRenameJob, "rename_{0}x{0}.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemDeleteJob, "delete_job_{0}x{0}.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemJobSettingsBrowBatchPath, "browse_16x16.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barSubItemMasterImageColorMode, "Color_Mode_Color_{0}x{0}.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemDocumentSeparationSetup, "patch_code_II_{0}x{0}.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barSubItemImprintingStringSetup, "setup_{0}x{0}.png");
            // With 32 this gives Help32x32.png, because the template has no separator before {0}.
            // barButtonItemHelp further down uses the same string.
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemImprintingHelp, "Help{0}x{0}.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barSubItemImprintingCounterSetup, "counter_{0}x{0}.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemImprinting, "imprinter_{0}x{0}.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemImprintingAnnotation, "annotate_{0}x{0}.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemReleaseScriptSetup, "setup_{0}x{0}.png");
            // ReadMe uses the fixed properties_16x16.png, while barButtonItemProperties below
            // takes a size. With 16 both give the same name.
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemReleaseScriptReadMe, "properties_16x16.png");

            // The four barcode orientation entries are fixed names whose files carry three-digit
            // angles, 000, 090, 180 and 270. The key for 90 has no leading zero, while its file
            // name has one.
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemIndexSetupBarcodeOrientation000, "bar_code_orientation_000_16x16.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemIndexSetupBarcodeOrientation90, "bar_code_orientation_090_16x16.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemIndexSetupBarcodeOrientation180, "bar_code_orientation_180_16x16.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemIndexSetupBarcodeOrientation270, "bar_code_orientation_270_16x16.png");

            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barSubItemIndexSetupBarCodeFormat, "setup_16x16.png");

            // New index field takes a size, while delete index field is a fixed 16x16 name, so
            // only the first of these two buttons changes with the size argument.
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemIndexSetupNewIndexField, "index_new_{0}x{0}.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemIndexSetupDeleteIndexField, "index_delete_16x16.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barEditItemIndexSetupFields, "Index_{0}x{0}.png");

            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barSubItemIndexSetupDefaultSetup, "setup_16x16.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemIndexSetupStickyValue, "sticky_value_16x16.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemIndexSetupTypeSetup, "setup_{0}x{0}.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barSubItemIndexFieldFormatSetup, "setup_16x16.png");

            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemHelp, "Help{0}x{0}.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemHelpIndex, "help_index_16x16.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemHelpSearch, "help_search_16x16.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemAbout, "about_16x16.png");

            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemCut, "cut_{0}x{0}.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemCopy, "copy_{0}x{0}.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemPaste, "paste_{0}x{0}.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemUndo, "undo_{0}x{0}.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemRedo, "Redo_{0}x{0}.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemPrint, "print_{0}x{0}.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemProperties, "properties_{0}x{0}.png");

            // The view, zoom and viewer mode entries are all fixed 16x16 names.
            // 100%_display_16x16.png comes through string.Format unchanged, because only braces
            // are special in a format string, not %.
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemViewModeZoomOnRectangle, "zoom_on_rectangle_16x16.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemViewModePan, "Pan_Hand_16x16.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemViewModeMagnifier, "magnifier_16x16.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemZoomModePageFit, "fit_page_16x16.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemZoomModeHorizontalFit, "fit_horizontal_16x16.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemZoomModeVerticalFit, "fit_vertical_16x16.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemZoomModeFullSize, "100%_display_16x16.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemViewerModeCompactThumbnail, "compact_view_16x16.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemViewerModeThumbnail, "View_Thumbnails_16x16.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemViewerModeSingleImage, "View_One_Image_16x16.png");
            // VRS_16x16.png is the size-16 result of the VRS template that four other keys use.
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemViewerModeVRS, "VRS_16x16.png");

            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemNewScanProfile, "new_scan_profile_{0}x{0}.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemRenameScanProfile, "rename_{0}x{0}.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemDeleteScanProfile, "delete_object_{0}x{0}.png");
            // The KFI navigation buttons, first, previous, next, next incomplete and last, are all
            // fixed 16x16 names.
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemKFILastDocument, "last_16x16.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemKFINextIncompleteIndexField, "next_incomplete_16x16.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemKFINextDocument, "next_16x16.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemKFIPreviousDocument, "previous_16x16.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemKFIFirstDocument, "first_16x16.png");

            // These are the application menu entries. save_{0}x{0}.png with 16 gives
            // save_16x16.png, the same string the mini-toolbar maps store for their save buttons.
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barSubItemApplicationMenuNew, "new_{0}x{0}.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barSubItemApplicationMenuOpen, "open_{0}x{0}.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barSubItemApplicationMenuSave, "save_{0}x{0}.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barSubItemApplicationMenuPublish, "publishjob_{0}x{0}.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemCloseJob, "close_{0}x{0}.png");
            // This delete entry shares delete_object with the scan profile delete button.
            // barButtonItemApplicationMenuDelete a few lines down uses delete_document, under a
            // different key.
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barSubItemApplicationMenuDelete, "delete_object_{0}x{0}.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barSubItemApplicationMenuExport, "export_{0}x{0}.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barSubItemApplicationMenuImport, "import_{0}x{0}.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemOpenJob, "job_{0}x{0}.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemSaveJobAs, "save_job_as_{0}x{0}.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemSaveJobAsTemplate, "save_job_as_template_{0}x{0}.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemSaveScanProfile, "save_scan_profile_{0}x{0}.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemSaveScanProfileAs, "save_scan_profile_as_{0}x{0}.png");
            // File names are used exactly as written, including their spaces and letter case, so
            // the files on disk must match these strings.
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemDeleteBatch, "Delete_Batch_ {0}x{0}.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemApplicationMenuDelete, "delete_document_{0}x{0}.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemExportJob, "export_job_{0}x{0}.png");
            // From here on many names use spaces instead of underscores. With 24, export scanner
            // profiles {0}x{0}.png gives export scanner profiles 24x24.png, and string.Format
            // leaves the spaces as they are.
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemExportScannerProfiles, "export scanner profiles {0}x{0}.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemImportJob, "import job {0}x{0}.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemImportScannerProfiles, "import scanner profiles {0}x{0}.png");
            // This template is separate from MainForm_Items_Icons, which stores exit_16x16.png.
            // With 16 this one gives exit 16x16.png, with a space, so the two maps name different
            // files.
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemApplicationMenuExit, "exit {0}x{0}.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemDeleteJobTemplate, "delete job template {0}x{0}.png");
            // The zone drawing and removal entries reuse the same fixed files as the single-viewer
            // mini-toolbar map.
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemViewModeDrawZone, "rubber_band_ocr_16x16.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemKFIRemoveZone, "remove_rubber_band_ocr_16x16.png");

            // The four colour drop-out entries are fixed names with spaces, keyed by one button
            // and three check items.
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemColorDropOutOffForBW, "drop out off 16x16.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barCheckItemRedColorDropOutForBW, "drop out red 16x16.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barCheckItemGreenColorDropOutForBW, "drop out green 16x16.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barCheckItemBlueColorDropOutForBW, "drop out blue 16x16.png");

            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barEditItemGrayCompressionLevel, "compress gray 16x16.png");

            // The multifeed action, feeder speed and feed mode sub-items reuse the file of one of
            // their own buttons below: stop multifeed, fast and scan page.
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barSubItemScanSettingsMultifeedAction, "stop multifeed 16x16.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barSubItemScanSettingsFeederSpeed, "fast 16x16.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barSubItemScanSettingsFeedMode, "scan page 16x16.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemScanSettingsMultifeedActionBeep, "beep 16x16.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemScanSettingsMultifeedActionStop, "stop multifeed 16x16.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemScanSettingsFastFeeding, "fast 16x16.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemScanSettingsSlowFeeding, "slow 16x16.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemScanSettingsFeedModeUseSoftwareScanButtons, "scan page 16x16.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemScanSettingsFeedModeSheetbySheet, "single sheet 16x16.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemScanSettingsFeedModeUseScannerButton, "scanner button 16x16.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemScanSettingsFeedModeStartWhenFeedingPaper, "Batch 16x16.png");
            // The feed-mode time-out spin editor is the one template among these fixed names. With
            // 16 it gives time out 16x16.png.
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barEditItemSpinScanSettingsFeedModeTimeOut, "time out {0}x{0}.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barStaticItemScanSettingsNoiseLevelLabel, "blank sensitivity5 16x16.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemScanSettingsIgnoreHolePunches, "hole punches {0}x{0}.png");
            // The front and back side rotation keys share the four rotate templates pairwise. With
            // 32, rotate 00 {0}x{0}.png gives rotate 00 32x32.png, and the digits before the size
            // are literal text.
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemScanSettingsFrontSideRotate000, "rotate 00 {0}x{0}.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemScanSettingsFrontSideRotate090, "rotate 90 {0}x{0}.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemScanSettingsFrontSideRotate180, "rotate 180 {0}x{0}.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemScanSettingsFrontSideRotate270, "rotate 270 {0}x{0}.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemScanSettingsBackSideRotate000, "rotate 00 {0}x{0}.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemScanSettingsBackSideRotate090, "rotate 90 {0}x{0}.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemScanSettingsBackSideRotate180, "rotate 180 {0}x{0}.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemScanSettingsBackSideRotate270, "rotate 270 {0}x{0}.png");

            // The master image colour mode buttons use the spaced templates Color Mode Gray and
            // Color Mode Color. The sub-item above and the scan settings buttons use the
            // underscored Color_Mode_ forms, so these are different file names.
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemMasterImageColorModeOff, "master off {0}x{0}.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemMasterImageColorModeGrayscale, "Color Mode Gray {0}x{0}.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemMasterImageColorModeColor, "Color Mode Color {0}x{0}.png");
            // Patch code II here matches barSubItemDocumentSeparationPatchCode further down.
            // barButtonItemDocumentSeparationSetup above uses the underscored patch_code_II
            // template, a different string.
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemDocumentSeparationPatchII, "patch code II {0}x{0}.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemDocumentSeparationPatchT, "patch code T {0}x{0}.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemDocumentSeparationPatchIII, "patch code III {0}x{0}.png");

            // Each barcode type has its own key and template. With 16, bar code aztec {0}x{0}.png
            // gives bar code aztec 16x16.png.
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemBarCodeAztec, "bar code aztec {0}x{0}.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemBarCodeCodabar, "bar code codabar {0}x{0}.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemBarCodeCode128, "bar code 128 {0}x{0}.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemBarCode39, "bar code 39 {0}x{0}.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemBarCode93, "bar code 93 {0}x{0}.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemBarCodeDataMatrix, "bar code data matrix {0}x{0}.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemBarCodeEAN, "bar code ean {0}x{0}.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemBarCodeInterleaved25, "bar code i25 {0}x{0}.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemBarCodeMaxiCode, "bar code maxi code {0}x{0}.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemBarCodePDF417, "bar code pdf 417 {0}x{0}.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemBarCodePostNet, "bar code postnet {0}x{0}.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemBarCodeQR, "bar code QR {0}x{0}.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemBarCodeUPCA, "bar code upc {0}x{0}.png");
            // UPCA and UPCE deliberately map to the same file.
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemBarCodeUPCE, "bar code upc {0}x{0}.png");


            // The DS entries reuse the same files as the bar-code entries above but have their own
            // keys, so the two sets of icons can be changed independently.
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemBarCodeAztecDS, "bar code aztec {0}x{0}.png");
            // The DS list has the same fourteen types in the same order as the list above, so each
            // DS key and its plain partner format to the same name for any given size.
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemBarCodeCodabarDS, "bar code codabar {0}x{0}.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemBarCodeCode128DS, "bar code 128 {0}x{0}.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemBarCode39DS, "bar code 39 {0}x{0}.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemBarCode93DS, "bar code 93 {0}x{0}.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemBarCodeDataMatrixDS, "bar code data matrix {0}x{0}.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemBarCodeEANDS, "bar code ean {0}x{0}.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemBarCodeInterleaved25DS, "bar code i25 {0}x{0}.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemBarCodeMaxiCodeDS, "bar code maxi code {0}x{0}.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemBarCodePDF417DS, "bar code pdf 417 {0}x{0}.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemBarCodePostNetDS, "bar code postnet {0}x{0}.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemBarCodeQRDS, "bar code QR {0}x{0}.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemBarCodeUPCADS, "bar code upc {0}x{0}.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemBarCodeUPCEDS, "bar code upc {0}x{0}.png");

            // These are the last separation entries: blank sheet and page count templates, the
            // patch-code sub-item, and the generic barcode button, whose template bar code
            // {0}x{0}.png has no type word.
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemDocumentSeparationBlankSheet, "blank sheet separation {0}x{0}.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemDocumentSeparationEveryNSheets, "page count separation {0}x{0}.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barSubItemDocumentSeparationPatchCode, "patch code II {0}x{0}.png");
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barButtonItemDocumentSeparationBarCode, "bar code {0}x{0}.png");
            // The warning label is the last entry and a fixed 16x16 name. After this line the map
            // stays as built until the builder runs again or a caller edits the public field.
            Ribbonbar_Items_Icons.Add(EclipseRibbonItemID.barStaticItemBarCodeSeparationOnWarningLine1, "warning 16x16.png");
        }
    }
}
