/*
 * Keeps one shared instance that ties the application shell to common UI tools. It holds the main
 * form, and optionally a ribbon form, set by Initialize; EclipseMessageBox reads that form to pick
 * a dialog owner. It raises events on init-status and view-mode changes and on exit requests.
 * Static helpers build and edit DevExpress super tooltips. ToolTipItemEx tags each item as
 * Contents or Tail, ChecktoConvertFromToolTipItemtoToolTipItemEx rewrites plain tooltips into
 * tagged form, and SetSupertip and GetSupertip write and read the two roles on bar items. A final
 * helper strips a leading error number from message text.
 */
using System;
using System.Windows.Forms;
using System.Resources;

using Galtarix.VRS.UI.Common.OEMBase;
using Galtarix.VRS.UI.OEMBase;

using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraBars;
using Galtarix.VRS.UI.Common.Tools.Properties;

namespace Galtarix.VRS.UI.Common.Tools
{
    /// <summary>
    /// The constructor is public, but GetInstance returns the object that other code, such as
    /// EclipseMessageBox, reads.
    /// </summary>
    public class EclipseToolsManager
    {
        /// <summary>
        /// Besides resetting the viewers' working mode, clears both form references, so MainForm
        /// stays null until Initialize runs.
        /// </summary>
        public EclipseToolsManager()
        {
            //default
            // Putting the shared viewers manager into NoJob mode means every new instance resets
            // its working mode.
            m_ViewersManager = ViewersManager.GetInstance();
            m_ViewersManager.WorkingMode = WorkingMode.NoJob;
            MainForm = null;
            m_ribbonForm = null;

        }

        /// <summary>
        /// Read from the OEM resource manager on every access; nothing is cached here.
        /// </summary>
        public string ApplicationName
        {
            get { return OEMResourceManager.Instance.ApplicationName; }
        }

        //<< SVN16628 To use a shared/global instance of application
        private static EclipseToolsManager m_eclipseToolsManager;
        /// <summary> Create a new instance </summary>
        [Obsolete("CreateInstance() method is obsoleted.")]
        public static EclipseToolsManager  CreateInstance()
        {
            // Shares its field with GetInstance, so both return the same object.
            if (m_eclipseToolsManager == null)
            {
                m_eclipseToolsManager = new EclipseToolsManager();
            }

            return m_eclipseToolsManager;
        }

        /// <summary>
        /// Returns an instance of EclipseToolsManager class, if the instance is not available creates a new one.
        /// </summary>
        public static EclipseToolsManager GetInstance(  )
        {
            // The first call creates the instance; later calls return that same object.
            if (m_eclipseToolsManager == null)
            {
                m_eclipseToolsManager = new EclipseToolsManager();
            }
            return m_eclipseToolsManager;
        }
        //<< SVN16628 To use a shared/global instance of application

        private ViewersManager m_ViewersManager;

        /// <summary>
        /// Static, so it exists apart from any instance; starts as None.
        /// </summary>
        private static InitStatus m_applicationInitStatus = InitStatus.None;
        /// <summary>
        /// Reserved communication mechanism between the OEM and eclipse application
        /// </summary>
        public static InitStatus ApplicationInitStatus
        {
            get
            {
                return m_applicationInitStatus;
            }
            set
            {
                // Only a real change raises ApplicationStatusChange. The sender is GetInstance(),
                // which creates the shared instance if none exists yet, and that creation resets
                // the viewers' working mode.
                if (m_applicationInitStatus != value)
                {
                    m_applicationInitStatus = value;
                    if (null != ApplicationStatusChange)
                    {
                        ApplicationStatusChange(GetInstance(), new EventArgs());
                    }
                }
            }
        }

        /// <summary>
        /// Static, so subscribers attach to the class rather than to an instance.
        /// </summary>
        public static event EventHandler<EventArgs> ApplicationStatusChange;

        private IRibbonFormBase m_ribbonForm;
        /// <summary>
        /// Null until Initialize is called with a ribbon form.
        /// </summary>
        public IRibbonFormBase RibbonForm
        {
            get
            {
                if (m_ribbonForm != null)
                    return m_ribbonForm;
                else
                    return null;
            }
        }

        private IMainForm m_mainForm;
        /// <summary>
        /// EclipseMessageBox takes its dialog owner from here. While this is null, dialogs have no
        /// owner and run on the caller's thread.
        /// </summary>
        public IMainForm MainForm
        {
            get
            {
                return m_mainForm;
            }
            set
            {
                m_mainForm = value;
            }
        }

        private VrsViewMode m_vrsViewMode;
        /// <summary>
        /// VrsViewModeChanged lets other classes subscribe to changes of VrsViewMode
        /// </summary>
        public event EventHandler VrsViewModeChanged;

        /// <summary>
        /// Get/set current view mode and notify subscribed clients as necessary
        /// </summary>
        public VrsViewMode VrsViewMode
        {
            get
            {
                return m_vrsViewMode;
            }
            set
            {
                // Assigning the current value raises no event.
                if (VrsViewMode != value)
                {
                    m_vrsViewMode = value;
                    if (this.VrsViewModeChanged != null)
                    {
                        this.VrsViewModeChanged(this, new System.EventArgs());
                    }

                }
            }
        }

        /// <summary>
        /// The ribbon form also serves as MainForm, so message boxes get it as their owner.
        /// </summary>
        public void Initialize(IRibbonFormBase mainForm)
        {
            m_ribbonForm = mainForm;
            MainForm = mainForm;
        }

        /// <summary>
        /// Leaves any ribbon form set earlier in place.
        /// </summary>
        public void Initialize(IMainForm mainForm)
        {
            MainForm = mainForm;
        }

        public void Exit()
        {

        }

        public event EventHandler<EventArgs> RequestExitEvent;
        /// <summary>
        /// Only raises RequestExitEvent; with no subscribers, nothing happens.
        /// </summary>
        public void RequestExit()
        {
            if (RequestExitEvent != null)
                RequestExitEvent(this, new EventArgs());
        }

        private struct LocalizedJobName
        {
            public LocalizedJobName(string englishName, string localizedName)
            {
                this.EnglishName = englishName;
                this.LocalizedName = localizedName;
            }
            public readonly string EnglishName;
            public readonly string LocalizedName;
        }

        /// <summary>
        /// Get localized name for job
        /// </summary>
        /// <param name="jobName">The Job Name.</param>
        /// <returns>The localized Job Name.</returns>
        public static string GetLocalizedJobName(string jobName)
        {
            return jobName;
        }

        /// <summary>
        /// Goes through the five-argument ShowMessage, so the call is marshaled to the main form's
        /// thread and captioned with the application name.
        /// </summary>
        public static void FeatureNotAvailable()
        {
            EclipseMessageBox.ShowMessage(Resources.EclipseToolsManager_FeatureNotAvailable, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
        }

        /// <summary>
        /// Adds an item only for an argument that differs from string.Empty, so a null argument
        /// still adds its item with null text. A footer adds a separator before its title item, so
        /// ("", "Save file", "Ctrl+S") yields content, separator, footer.
        /// </summary>
        public static SuperToolTip CreateSuperTip(string title, string content, string footer)
        {
            SuperToolTip superTip = new SuperToolTip();
            ToolTipTitleItem titleItem = new ToolTipTitleItem();
            titleItem.Text = title;
            ToolTipItem contentItem = new ToolTipItem();
            contentItem.Text = content;
            ToolTipSeparatorItem footerSeparator = new ToolTipSeparatorItem();
            ToolTipTitleItem footerItem = new ToolTipTitleItem();
            footerItem.Text = footer;
            if (string.Empty != title)
            {
                superTip.Items.Add(titleItem);
            }
            if (string.Empty != content)
            {
                superTip.Items.Add(contentItem);
            }
            if (string.Empty != footer)
            {
                superTip.Items.Add(footerSeparator);
                superTip.Items.Add(footerItem);
            }

            return superTip;
        }

        /// <summary>
        /// Writes one role of a bar item's tooltip: Contents is the first item and Tail the item
        /// after it. strTooltip must not be null, because it is trimmed.
        /// </summary>
        public static void SetSupertip(BarItem barItem, SupertipType supertipType, string strTooltip)
        {
            if (null == barItem)
            {
                return;
            }

            strTooltip = strTooltip.Trim();

            // A tooltip that holds untagged title or separator items is left untouched.
            if (ChecktoConvertFromToolTipItemtoToolTipItemEx(barItem) == false)
            {
                return;
            }

            // With no tooltip, or an empty one, the bar item gets a single item with the requested
            // role.
            if (null == barItem.SuperTip || barItem.SuperTip.Items.Count <= 0)
            {
                barItem.SuperTip = new SuperToolTip();
                barItem.SuperTip.Items.Add(new ToolTipItemEx(supertipType, strTooltip));
            }
            else
            {
                switch (supertipType)
                {
                    case SupertipType.Contents:
                        // Contents is already first, so only its text changes.
                        if (true == ((barItem.SuperTip.Items[0] as ToolTipItemEx).SupertipType == SupertipType.Contents))
                        {
                            (barItem.SuperTip.Items[0] as ToolTipItemEx).Text = strTooltip;
                        }
                        else
                        {
                            // The first item has another role, so the tooltip is rebuilt with the
                            // new Contents first and the old first text kept as Tail. For example,
                            // [Tail "b"] set to Contents "a" becomes [Contents "a", Tail "b"].
                            string strTitle = (barItem.SuperTip.Items[0] as ToolTipItemEx).Text;
                            barItem.SuperTip = new SuperToolTip();
                            barItem.SuperTip.Items.Add(new ToolTipItemEx(SupertipType.Contents, strTooltip));
                            barItem.SuperTip.Items.Add(new ToolTipItemEx(SupertipType.Tail, strTitle));
                        }
                        break;
                    case SupertipType.Tail:
                        // If the first item is already Tail, its text is replaced. A lone non-Tail
                        // item gets a Tail appended. Otherwise the second item is treated as the
                        // Tail.
                        if (true == ((barItem.SuperTip.Items[0] as ToolTipItemEx).SupertipType == SupertipType.Tail))
                        {
                            (barItem.SuperTip.Items[0] as ToolTipItemEx).Text = strTooltip;
                        }
                        else if (1 == barItem.SuperTip.Items.Count)
                        {
                            barItem.SuperTip.Items.Add(new ToolTipItemEx(SupertipType.Tail, strTooltip));
                        }
                        else
                        {
                            (barItem.SuperTip.Items[1] as ToolTipItemEx).Text = strTooltip;
                        }
                        break;
                    default:
                        break;
                }
            }

            string getStrTooltip;
            GetSupertip(barItem, supertipType, out getStrTooltip);
            // Removes items left with empty text, back to front, so the indexes still to be
            // visited don't shift. Setting Contents to "" on [Contents "a", Tail "b"] leaves [Tail
            // "b"], and a later Contents call rebuilds it in front.
            for (int i = barItem.SuperTip.Items.Count - 1; i >= 0; i--)
            {
                if ((barItem.SuperTip.Items[i] as ToolTipItemEx).Text == string.Empty)
                {
                    barItem.SuperTip.Items.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// Writes the trimmed text into the control's first tooltip item. tooltip must not be null,
        /// and an existing first item must be a ToolTipItem, or the cast throws.
        /// </summary>
        public static void SetSuperTip(BaseControl button, string tooltip)
        {
            ToolTipItem toolTip;
            // If the tooltip exists but holds no items, a new item is created.
            if (button.SuperTip == null || button.SuperTip.Items.Count == 0 || button.SuperTip.Items[0] == null)
            {
                SuperToolTip superToolTip = new SuperToolTip();
                ToolTipItem toolItem = new ToolTipItem();
                superToolTip.Items.Add(toolItem);
                button.SuperTip = superToolTip;
            }
            toolTip = (ToolTipItem)button.SuperTip.Items[0];

            tooltip = tooltip.Trim();

            toolTip.Text = tooltip;
        }

        /// <summary>
        /// Same as the control overload, for bar buttons.
        /// </summary>
        public static void SetSuperTip(BarButtonItem button, string tooltip)
        {
            ToolTipItem toolTip;
            if (button.SuperTip == null || button.SuperTip.Items.Count == 0 || button.SuperTip.Items[0] == null)
            {
                SuperToolTip superToolTip = new SuperToolTip();
                ToolTipItem toolItem = new ToolTipItem();
                superToolTip.Items.Add(toolItem);
                button.SuperTip = superToolTip;
            }
            toolTip = (ToolTipItem)button.SuperTip.Items[0];

            tooltip = tooltip.Trim();

            toolTip.Text = tooltip;
        }

        /// <summary>
        /// Tags a tooltip item with its role, so SetSupertip and GetSupertip can tell Contents from
        /// Tail.
        /// </summary>
        public class ToolTipItemEx : ToolTipItem
        {
            private SupertipType m_supertipType;
            public SupertipType SupertipType
            {
                get
                {
                    return m_supertipType;
                }
                set
                {
                    m_supertipType = value;
                }
            }

            public ToolTipItemEx(SupertipType supertipType, string strText)
            {
                m_supertipType = supertipType;
                Text = strText;
            }
        }

        /// <summary>
        /// Returns true for a null bar item or a missing tooltip. Returns false at the first
        /// untagged item that is a title or separator. At the first other untagged item, the whole
        /// tooltip is replaced by one Contents item holding the first item's text, and any further
        /// items are dropped. A true result therefore means no tooltip, or one made only of
        /// ToolTipItemEx items.
        /// </summary>
        public static bool ChecktoConvertFromToolTipItemtoToolTipItemEx(BarItem barItem)
        {
            if (null == barItem || null == barItem.SuperTip)
            {
                return true;
            }

            for (int nindex = 0; nindex < barItem.SuperTip.Items.Count; nindex++)
            {
                if (false == (barItem.SuperTip.Items[nindex] is ToolTipItemEx))
                {
                    if (barItem.SuperTip.Items[nindex] is ToolTipTitleItem || barItem.SuperTip.Items[nindex] is ToolTipSeparatorItem)
                    {
                        return false;
                    }
                    else
                    {
                        string strTooltip = (barItem.SuperTip.Items[0] as ToolTipItem).Text;
                        barItem.SuperTip = new SuperToolTip();
                        barItem.SuperTip.Items.Add(new ToolTipItemEx(SupertipType.Contents, strTooltip));
                    }
                    break;
                }
            }
            return true;
        }

        /// <summary>
        /// Returns true with the text of the first item tagged with the requested role; otherwise
        /// returns false with an empty string. Reading can rewrite the tooltip through the
        /// conversion helper.
        /// </summary>
        public static bool GetSupertip(BarItem barItem, SupertipType type, out string tooltip)
        {
            tooltip = string.Empty;
            if (null == barItem || null == barItem.SuperTip)
            {
                return false;
            }

            ChecktoConvertFromToolTipItemtoToolTipItemEx(barItem);

            foreach (object obj in barItem.SuperTip.Items)
            {
                if (obj is ToolTipItemEx)
                {
                    ToolTipItemEx toolTipItemEx = (ToolTipItemEx)obj;
                    if (toolTipItemEx.SupertipType != type)
                    {
                        continue;
                    }
                    tooltip = toolTipItemEx.Text;
                    return true;
                }

                // Untagged items remain only when the conversion refused, that is, when titles or
                // separators are present. Position then decides: Contents is the first item's
                // text, and Tail is the second item's text when there are exactly two items.
                switch (type)
                {
                    case SupertipType.Contents:
                        tooltip = (barItem.SuperTip.Items[0] as ToolTipItem).Text;
                        return true;
                    case SupertipType.Tail:
                        if (2 == barItem.SuperTip.Items.Count)
                        {
                            tooltip = (barItem.SuperTip.Items[1] as ToolTipItem).Text;
                            return true;
                        }
                        break;
                    default: break;
                }
            }
            return false;
        }

        /// <summary>
        /// Removes a leading run of digits and the whitespace around it. "  404 Not found " returns
        /// "Not found", and "123" returns an empty string. message must not be null.
        /// </summary>
        public string BuildMessageWithoutErrorNumber(string message)
        {
            int intIndex = 0;

            string strMessage = message.Trim();

            if (string.Empty != strMessage)
            {
                foreach (char chr in strMessage)
                {
                    if ('0' > chr || chr > '9')
                    {
                        break;
                    }
                    intIndex++;
                }

                strMessage = strMessage.Substring(intIndex).Trim();
            }

            return strMessage;
        }
    }
}
