using System;
using System.Collections.Generic;
using System.IO;
using System.Diagnostics;
using Galtarix.VRS.UI.Common.Tools;
using Galtarix.Eclipse.CommonException;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.Utils;
using Galtarix.VRS.UI.Common.OCR;
using Galtarix.Eclipse.EclipseTools.Properties;

namespace Galtarix.Eclipse.EclipseTools
{
    /// <summary>
    /// Describes the top-level Eden scan configuration 6.0 application manager that controls the overall state of
    /// the Eden scan configuration 6.0 user interface
    /// </summary>
    public class EclipseToolsManager
    {
        /// <summary>
        /// Information container about names of localized job.
        /// </summary>
        private struct LocalizedJobName
        {
            #region Public properties

            /// <summary>
            /// Gets English Name of job
            /// </summary>
            public readonly string EnglishName;

            /// <summary>
            /// Gets localized job name;
            /// </summary>
            public readonly string LocalizedName;

            #endregion

            public LocalizedJobName(string englishName, string localizedName)
            {
                EnglishName = englishName;
                LocalizedName = localizedName;
            }
        }

        #region Private data members

        // singleton
        private static EclipseToolsManager m_eclipseToolsManager;

        // All viewers manager
        private EclipseViewersManager m_ViewersManager;

        /// <summary>
        /// Describes the overall status of the Galtarix Eden scan configuration 6.0 application.
        /// </summary>
        private static InitStatus m_applicationInitStatus;
        
        /// <summary> Reference to the ribbon form we represent.</summary>
        private IRibbonForm m_ribbonForm;

        /// <summary> Reference to the main form we represent.</summary>
        private IMainForm m_mainForm;
        
        // Vrs View Mode (Single or Multiple)
        private EclipseVrsViewMode m_vrsViewMode;

        #endregion

        #region Events
        /// <summary> Each time that the status of Eclipse initialization change</summary>
        public static event EventHandler<EventArgs> ApplicationStatusChange;

        /// <summary> Each time that an exit is requested</summary>
        public event EventHandler<EventArgs> RequestExitEvent;


        /// <summary> Each time that VrsViewMode of Eclipse have been changed</summary>
        public event EventHandler VrsViewModeChanged;
        #endregion

        #region Properties

        /// <summary>
        /// Gets application name.
        /// </summary>
        public string ApplicationName
        {
            // The name comes from the OEM resource manager, not from this class.
            get { return Galtarix.VRS.UI.Common.OEMBase.OEMResourceManager.Instance.ApplicationName; }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Creates an instance of the application manager object, if it does not already exist.
        /// </summary>
        /// <return>Reference to the application manager object.</return>
        /// <remarks>Obsolete method.</remarks>
        /// <seealso cref="GetInstance"/>
        [Obsolete("CreateInstance() is now obsoleted.")]
        public static EclipseToolsManager CreateInstance()
        {
            // Not thread safe. Two threads that enter at the same time can each create an
            // instance.
            if (m_eclipseToolsManager == null)
            {
                m_eclipseToolsManager = new EclipseToolsManager();
            }

            return m_eclipseToolsManager;
        }

        /// <summary>
        /// Creates an instance of the application manager object, if it does not already exist.
        /// </summary>
        /// <return>Reference to the application manager object.</return>
        public static EclipseToolsManager GetInstance()
        {
            // Lazy singleton with no locking. The first call also sets the viewers manager to
            // NoJob through the constructor.
            if (m_eclipseToolsManager == null)
            {
                m_eclipseToolsManager = new EclipseToolsManager();
            }

            return m_eclipseToolsManager;
        }

        /// <summary>
        /// Gets or sets a value containing the current initialization status of Galtarix Eden scan configuration 6.0.
        /// </summary>
        public static InitStatus ApplicationInitStatus
        {
            get
            {
                return m_applicationInitStatus;
            } 
            set
            {
                // The event is raised only when the value actually changes. Setting the same
                // status again stays silent.
                if (m_applicationInitStatus != value)
                {
                    m_applicationInitStatus = value;

                    if (ApplicationStatusChange != null)
                        ApplicationStatusChange(GetInstance(), new EventArgs());
                }
            }
        } 
        
        /// <summary>
        /// Get the reference to the ribbon form which was supposed to be parent of eclipse scan configuration OEM project.
        /// </summary>
        public IRibbonForm RibbonForm
        {
            get 
            {
                if (m_ribbonForm != null)
                    return m_ribbonForm;
                return null;
            }
        }
        /// <summary>
        /// Gets or sets the reference to the main form which was supposed to be parent of eclipse scan configuration OEM project.
        /// </summary>
        public IMainForm MainForm
        {
            get { return m_mainForm; }
            set { m_mainForm = value; }
        }

        public EclipseVrsViewMode VrsViewMode
        {
            get{return m_vrsViewMode;}

            set
            {
                // VrsViewModeChanged fires only on a real change.
                if (VrsViewMode != value)
                {
                    m_vrsViewMode = value;

                    if (VrsViewModeChanged != null)
                        VrsViewModeChanged(this, new EventArgs());
                }
            }
        }
        
        /// <summary>
        /// Default constructor
        /// </summary>
        public EclipseToolsManager()
        {
            // Resets the static status that every instance shares. Handlers receive GetInstance()
            // as the sender.
            ApplicationInitStatus = InitStatus.None;
            
            m_ViewersManager = EclipseViewersManager.GetInstance();

            m_ViewersManager.WorkingMode = EclipseWorkingMode.NoJob;

            MainForm = null;

            m_ribbonForm = null;
        }

        /// <summary>
        /// Initialize the OEM ribbon particular, Valid reference to the main form that own the Eclipse Scan Configuration OEM project.
        /// This method must be called first before the eclipse ribbon specific initialize process
        /// </summary>
        /// <param name="mainForm"></param>
        public void Initialize(IRibbonForm mainForm)
        {
            // The ribbon form is stored both as RibbonForm and as MainForm. The IMainForm overload
            // leaves RibbonForm null.
            m_ribbonForm = mainForm;
            MainForm = mainForm;
        }

        /// <summary>
        /// Initialize for non-ribbon form. Valid reference to the main form that own the Eclipse Scan Configuration OEM project.
        /// This method must be called first before the eclipse specific initialize process
        /// </summary>
        /// <param name="mainForm"></param>
        public void Initialize(IMainForm mainForm)
        {
            MainForm = mainForm;
        }

        /// <summary>
        /// Requests the Eden scan configuration OEM application to shutdown and exit
        /// </summary>
        public void Exit()
        {}

        /// <summary>
        /// Terminating the Application deliberately when any un recoverable error occur.
        /// </summary>
        public void TerminateApplication()
        {
            // Logs first, because Kill ends the current process and nothing after it can be relied
            // on.
            LogManager.GetInstance().Log(this, "Application terminated", LogLevel2.CriticalError);

            Process process = Process.GetCurrentProcess();

            if (process != null)
            {
                if (!process.HasExited)
                {
                    process.Kill();
                    // The Kill targets this very process, so the wait and the Dispose below may
                    // never run.
                    process.WaitForExit();
                }
                process.Dispose();
                process = null;
            }
        }

        /// <summary>
        /// Raises the request to exit the application.
        /// </summary>
        public void RequestExit()
        {
            if (RequestExitEvent != null)
                RequestExitEvent(this, new EventArgs());
        }

        public List<string> GetPredefinedJobNames()
        {
            string predefinedJobs = Utilities.GetSpecialFolderPath(Utilities.SpecialFolder.CommonPredefinedJobs);

            // From CommonPredefinedJobs folder to get all job names
            Directory.CreateDirectory(predefinedJobs);

            List<string> predefinedJobNames = new List<string>();

            foreach (string dir in Directory.GetDirectories(predefinedJobs))
            {
                predefinedJobNames.Add(Path.GetFileName(dir));
            }

            return predefinedJobNames;
        }

        /// <summary>
        /// Replaces each user job and its batches with the shared predefined copy. It deletes
        /// everything first and then copies. When firstLaunch is true, failures are swallowed;
        /// otherwise they are thrown as ECL_FailureDeleteDirectory.
        /// </summary>
        public static void RestorePredefinedJobs(bool firstLaunch)
        {
            //get all Predefined JobNames From Common PredefinedJob
            string predefinedJobsPath = Utilities.GetSpecialFolderPath(Utilities.SpecialFolder.CommonPredefinedJobs);

            //get Predefined Batches path
            string predefinedBatchesPath = Utilities.GetSpecialFolderPath(Utilities.SpecialFolder.CommonPredefinedBatches);

            #region remove the jobs or batches if they exists

            try
            {
                Directory.CreateDirectory(predefinedJobsPath);

                // The deletion is driven by the predefined job folder names. User jobs with other
                // names are never touched.
                foreach (string dir in Directory.GetDirectories(predefinedJobsPath))
                {
                    string pJobName = Path.GetFileName(dir);

                    // Localization
                    string localizedJobName = GetLocalizedJobName(pJobName);
                    // Both the job folder and the batch folder of the same name are removed, so no
                    // stale batches remain after the restore.
                    Utilities.DeleteDirectory(GetJobPath(localizedJobName));
                    Utilities.DeleteDirectory(GetBatchesPath(localizedJobName));
                }
            }
            catch (Exception ex)
            {
                if (firstLaunch)
                    return;

                throw ExceptionFactory.CreateException(PredefinedExceptionEnum.ECL_FailureDeleteDirectory,
                    new Dictionary<PredefinedExceptionParamEnum, object> { { PredefinedExceptionParamEnum.Message, ex.Message } });
            }

            #endregion

            #region copy the jobs and batches

            try
            {
                foreach (string dir in Directory.GetDirectories(predefinedJobsPath))
                {
                    string pVirtualJobName = Path.GetFileName(dir);

                    // Localization
                    string localizedJobName = GetLocalizedJobName(pVirtualJobName);
                    Utilities.CopyDirectory(Path.Combine(predefinedJobsPath, pVirtualJobName), GetJobPath(localizedJobName)); 
                }

                //get all Predefined JobNames From Common PredefinedBatches
                foreach (string dir in Directory.GetDirectories(predefinedBatchesPath))
                {
                    string pVirtBatchName = Path.GetFileName(dir);

                    // Localization
                    string localizedBatchName = GetLocalizedJobName(pVirtBatchName);
                    Utilities.CopyDirectory(Path.Combine(predefinedBatchesPath, pVirtBatchName), GetBatchesPath(localizedBatchName)); 
                }
            }
            catch (Exception ex)
            {
                // when any fail then removed all the folders that copied.
                foreach (string dir in Directory.GetDirectories(predefinedJobsPath))
                {
                    string pJobName = Path.GetFileName(dir);

                    // Localization
                    string localizedJobName = GetLocalizedJobName(pJobName);
                    Utilities.DeleteDirectory(GetJobPath(localizedJobName));
                    Utilities.DeleteDirectory(GetBatchesPath(localizedJobName));
                }

                if (firstLaunch)
                    return;

                throw ExceptionFactory.CreateException(PredefinedExceptionEnum.ECL_FailureDeleteDirectory,
                    new Dictionary<PredefinedExceptionParamEnum, object> { { PredefinedExceptionParamEnum.Message, ex.Message } });
            }
            
            #endregion
        }


        /// <summary>
        /// The name is returned unchanged. Paths built from it use the folder name as it is.
        /// </summary>
        public static string GetLocalizedJobName(string jobName)
        {
            return jobName;
        }

        public static string GetJobTemplatePath(string jobName)
        {
            return Path.Combine(AppSettingsManager.GetInstance().JobTemplatesPath, jobName);
        }

        public static string GetJobPath(string jobName)
        {
            return Path.Combine(AppSettingsManager.GetInstance().JobsPath, jobName);
        }


        public static string GetBatchesPath(string jobName)
        {
            return Path.Combine(AppSettingsManager.GetInstance().BatchesPath, jobName);
        }

        public List<string> GetPredefinedJobTemplateNames()
        {
            string jobTemplates = Utilities.GetSpecialFolderPath(Utilities.SpecialFolder.CommonPredefinedJobTemplates);

            // From CommonPredefinedJobTemplates folder to get all job names
            Directory.CreateDirectory(jobTemplates);

            List<string> predefinedJobTemplateNames = new List<string>();

            foreach (string dir in Directory.GetDirectories(jobTemplates))
            {
                predefinedJobTemplateNames.Add(Path.GetFileName(dir));
            }

            return predefinedJobTemplateNames;
        }

        /// <summary>
        /// Restore the Predefined Job Templates into Job template folder from common predefined folder.
        /// </summary>
        /// <param name="firstLaunch">
        /// true if this method called when eclipse open first time, otherwise false.
        /// </param>
        public static void RestorePredefinedJobTemplates(bool firstLaunch)
        {
            //get all Predefined JobTemplateNames From Common PredefinedJobTemplates
            string predefinedJobTemplatesPath = Utilities.GetSpecialFolderPath(Utilities.SpecialFolder.CommonPredefinedJobTemplates);
            
            // Stays true when the predefined folder has no subfolders. In that case the copy step
            // is skipped.
            bool no_job = true;

            #region remove the job templates if they exists

            try
            {
                Directory.CreateDirectory(predefinedJobTemplatesPath);

                foreach (string dir in Directory.GetDirectories(predefinedJobTemplatesPath))
                {
                    no_job = false;

                    string pJobTemplateName = Path.GetFileName(dir);

                    // Localization
                    string localizedJobName = GetLocalizedJobName(pJobTemplateName);
                    Utilities.DeleteDirectory(GetJobTemplatePath(localizedJobName));
                }
            }
            catch (Exception ex)
            {
                if (firstLaunch)
                    return;

                throw ExceptionFactory.CreateException(PredefinedExceptionEnum.ECL_FailureDeleteODirectory,
                    new Dictionary<PredefinedExceptionParamEnum, object> { { PredefinedExceptionParamEnum.Message, ex.Message } });
            }

            #endregion

            #region copy the job templates

            if (!no_job)
            {
                try
                {
                    foreach (string dir in Directory.GetDirectories(predefinedJobTemplatesPath))
                    {
                        string pUnlocalizedJobName = Path.GetFileName(dir);

                        // Localization
                        string localizedJobName = GetLocalizedJobName(pUnlocalizedJobName);
                        Utilities.CopyDirectory(Path.Combine(predefinedJobTemplatesPath, pUnlocalizedJobName), GetJobTemplatePath(localizedJobName));
                    }

                }
                catch (Exception ex)
                {
                    // when any fail then removed all the folders
                    foreach (string dir in Directory.GetDirectories(predefinedJobTemplatesPath))
                    {
                        string pJobTemplateName = Path.GetFileName(dir);

                        // Localization
                        string localizedJobName = GetLocalizedJobName(pJobTemplateName);
                        Utilities.DeleteDirectory(GetJobTemplatePath(localizedJobName));
                    }

                    if (firstLaunch)
                        return;

                    throw ExceptionFactory.CreateException(PredefinedExceptionEnum.ECL_FailureDeleteODirectory,
                        new Dictionary<PredefinedExceptionParamEnum, object> { { PredefinedExceptionParamEnum.Message, ex.Message } });
                }
            }

            #endregion
        }

        /// <summary>
        /// Shows a message that the feature is not available.
        /// </summary>
        public void FeatureNotAvailable()
        {
            EclipseMessageBox.ShowMessage(Resources.EclipseToolsManager_FeatureNotAvailable,
                System.Windows.Forms.MessageBoxButtons.OK,
                System.Windows.Forms.MessageBoxIcon.Exclamation,
                System.Windows.Forms.MessageBoxDefaultButton.Button1);
        }

        /// <summary>
        /// Create the SuperTip with the specific definition.
        /// </summary>
        /// <param name="title">the content of the Supertip title, null or String.empty for no title</param>
        /// <param name="content">the content of the Supertip content, null or String.empty for no content</param>
        /// <param name="footer">the content of the Supertip additional information, null or String.empty for no description</param>
        /// <returns>the Superttip controll</returns>
        public static SuperToolTip CreateSuperTip(string title, string content, string footer)
        {
            SuperToolTip pstuptip = new SuperToolTip();

            ToolTipTitleItem titleItem = new ToolTipTitleItem();
            titleItem.Text = title;

            ToolTipItem contentItem = new ToolTipItem();
            contentItem.Text = content;

            ToolTipSeparatorItem separatorItem = new ToolTipSeparatorItem();

            ToolTipTitleItem footerItem = new ToolTipTitleItem();
            footerItem.Text = footer;

            if (string.Empty != title)
                pstuptip.Items.Add(titleItem);

            if (string.Empty != content)
                pstuptip.Items.Add(contentItem);

            // The footer always comes after a separator, and both are left out together.
            if (string.Empty != footer)
            {
                pstuptip.Items.Add(separatorItem);
                pstuptip.Items.Add(footerItem);
            }

            return pstuptip;
        }

        /// <summary>
        /// Sets the tooltip text with a specific type of supertoolTips.
        /// </summary>
        /// <param name="barItem">the reference of the toolbar item control to set Supertip tooltip</param>
        /// <param name="supertipType">The type of supertoolTips.</param>
        /// <param name="strTooltip">The supertip description string</param>
        public static void SetSupertip(BarItem barItem, SupertipType supertipType, string strTooltip)
        {
            if(null == barItem)
                return;

            // Remove the blank char
            strTooltip = strTooltip.Trim();

            // Before setting the superTips, the items must be of type ToolTipItemEx.
            if (!ChecktoConvertFromToolTipItemtoToolTipItemEx(barItem))
                return;

            if (null == barItem.SuperTip || barItem.SuperTip.Items.Count <= 0)
            {
                barItem.SuperTip = new SuperToolTip();
                barItem.SuperTip.Items.Add(new ToolTipItemEx(supertipType, strTooltip));
            }
            else
            {
                switch (supertipType)
                {
                    case SupertipType.Brief:
                        // Only Items[0] is checked. When it is a Detail item, the new Brief goes
                        // first and the old Detail text moves to second place, so the order stays
                        // Brief then Detail.
                        if (((ToolTipItemEx)barItem.SuperTip.Items[0]).SupertipType == SupertipType.Brief)
                        {
                            ((ToolTipItemEx)barItem.SuperTip.Items[0]).Text = strTooltip;
                        }
                        else
                        {
                            string strBrief = ((ToolTipItemEx)barItem.SuperTip.Items[0]).Text;
                            barItem.SuperTip = new SuperToolTip();
                            barItem.SuperTip.Items.Add(new ToolTipItemEx(SupertipType.Brief, strTooltip));
                            barItem.SuperTip.Items.Add(new ToolTipItemEx(SupertipType.Detail, strBrief));
                        }
                        break;
                    case SupertipType.Detail:
                        if (((ToolTipItemEx)barItem.SuperTip.Items[0]).SupertipType == SupertipType.Detail)
                        {
                            ((ToolTipItemEx)barItem.SuperTip.Items[0]).Text = strTooltip;
                        }
                        else
                        {
                            // A single Brief item gets a Detail item appended. Otherwise Items[1]
                            // is assumed to be the Detail item and is overwritten.
                            if (barItem.SuperTip.Items.Count == 1)
                            {
                                barItem.SuperTip.Items.Add(new ToolTipItemEx(SupertipType.Detail, strTooltip));
                            }
                            else
                            {
                                ((ToolTipItemEx)barItem.SuperTip.Items[1]).Text = strTooltip;
                            }
                        }
                        break;
                    default:
                        break;
                }
            }
            string supertXTip;
            // The result is discarded. The call's only effect is a second pass of the conversion
            // check.
            GetSupertip(barItem, supertipType, out supertXTip);
            // remove the empty items
            for (int i = barItem.SuperTip.Items.Count - 1; i >= 0; i--)
            {                
                if(((ToolTipItemEx)barItem.SuperTip.Items[i]).Text == string.Empty)
                    barItem.SuperTip.Items.RemoveAt(i);
            }
        }

        /// <summary>
        /// Set the tooltip text for any controls
        /// </summary>
        /// <param name="button">Button reference </param>
        /// <param name="tooltip">Tooltip text</param>
        public static void SetSuperTip(BaseControl button,string tooltip)
        {
            ToolTipItem tList;
            //Just to confirm if we have control 
            if((button.SuperTip == null) || (button.SuperTip.Items.Count == 0) || (button.SuperTip.Items[0] == null))
            {
                //if control doesn't have any should creat a new control
                SuperToolTip stip = new SuperToolTip();
                ToolTipItem toolTip = new ToolTipItem();
                stip.Items.Add(toolTip);
                button.SuperTip = stip;
            }
            //Then always get the control and set the text
            tList = (ToolTipItem)button.SuperTip.Items[0];
            tooltip = tooltip.Trim();
            tList.Text = tooltip;
        }

        /// <summary>
        /// set tooltip button for bar item for specific barbutton items
        /// </summary>
        /// <param name="button"></param>
        /// <param name="tooltip"></param>
        public static void SetSuperTip(BarButtonItem button, string tooltip)
        {
            ToolTipItem tList;
            //Just to confirm if we have control 
            if ((button.SuperTip == null) || (button.SuperTip.Items.Count == 0) || (button.SuperTip.Items[0] == null))
            {
                //if control doesn't have any should creat a new control
                SuperToolTip stip = new SuperToolTip();
                ToolTipItem toolTip = new ToolTipItem();
                stip.Items.Add(toolTip);
                button.SuperTip = stip;
            }
            //Then always get the control and set the text
            tList = (ToolTipItem)button.SuperTip.Items[0];
            tooltip = tooltip.Trim();
            tList.Text = tooltip;
        }

        /// <summary>
        /// Check to convert the basic ToolTipItem to ToolTipItemEx in order
        /// to keep all the ItemEx in the supertip
        /// 
        /// Call this function to convert a ToolTipItem to ToolTipItemEx.
        /// The scenario are:
        /// 1. Invoke it when set supertip such as setSupertip() and invokes.
        /// 2. get supertip string, getSupertip() need to invuke it.
        /// </summary>
        /// <param name="barItem">barItem.the barItem to check and convert supertip type  </param>
        /// <return>True if the convert correct, or it was not type of ToolTipItem. 
        /// False if the item is not ToolTipitem and can not convert to ToolTipItemEx</return>
        public static bool ChecktoConvertFromToolTipItemtoToolTipItemEx(BarItem barItem)
        {
            if(barItem == null || barItem.SuperTip == null)
                return true;

            //Check the SuperTipItem type:
            for (int i = 0; i < barItem.SuperTip.Items.Count; i++)
            {
                if (!(barItem.SuperTip.Items[i] is ToolTipItemEx))
                {
                    
                    if ((barItem.SuperTip.Items[i] is ToolTipTitleItem) || (barItem.SuperTip.Items[i] is ToolTipSeparatorItem))
                        return false;

                    string strTooltip = ((ToolTipItem)barItem.SuperTip.Items[0]).Text;
                    barItem.SuperTip = new SuperToolTip();
                    barItem.SuperTip.Items.Add(new ToolTipItemEx(SupertipType.Brief, strTooltip));
                    break;
                }
            }
            return true;
        }

        /// <summary>
        /// Get the supertip string of specific type.
        /// </summary>
        /// <param name="barItem">the reference of the toolbar item control to get supertip string</param>
        /// <param name="type">the type of the supertip to be checked</param>
        /// <param name="tooltip">the supertip string specified of the type is returned via this out parameter</param>
        /// <returns>true the requested type of supertip string found, or false nothing found or no supertip created</returns>
        public static bool GetSupertip(BarItem barItem, SupertipType type, out string tooltip)
        {
            tooltip = string.Empty;

            if (null == barItem || null == barItem.SuperTip)
                return false;

            // The result is ignored. Tips that could not be converted are handled by the
            // position-based fallback below.
            ChecktoConvertFromToolTipItemtoToolTipItemEx(barItem);

            foreach (object item in barItem.SuperTip.Items)
            {
                if (item is ToolTipItemEx)
                {
                    ToolTipItemEx itemEx = (ToolTipItemEx)item;
                    if (itemEx.SupertipType != type)
                        continue;

                    tooltip = itemEx.Text;
                    return true;
                }
                else
                {
                    // Fallback for plain items: Brief is read from Items[0], and Detail from
                    // Items[1] only when there are exactly two items.
                    switch (type)
                    {
                        case SupertipType.Brief:
                            tooltip = ((ToolTipItem)barItem.SuperTip.Items[0]).Text;
                            return true;
                        case SupertipType.Detail:
                            if (barItem.SuperTip.Items.Count == 2)
                            {
                                tooltip = ((ToolTipItem)barItem.SuperTip.Items[1]).Text;
                                return true;
                            }
                            break;
                        default:
                            break;
                    }
                }
            }
            
            return false;
        }

        /// <summary>
        /// Delete the error number from the specific error message
        /// </summary>
        /// <param name="message">specific message you wanted to delete the error number</param>
        /// <returns>the message of without error number. If the message does not contain the error number, return  message directly for no change</returns>
        public string BuildMessageWithoutErrorNumber(string message)
        {
            // Strips only the leading run of ASCII digits, then trims. For example, " 1234 Disk
            // full" becomes "Disk full". A message of digits only becomes empty. message must not
            // be null.
            int numbersCount = 0;
            string strTemp = message.Trim();
            if (string.Empty != strTemp)
            {
                foreach (char i in strTemp)
                {
                    if(i < '0' || '9' < i)
                        break;
                    ++numbersCount;
                }

                strTemp = strTemp.Substring(numbersCount).Trim();
            }

            return strTemp;
        }

        #endregion

        #region Public supertip classes

        /// <summary>
        /// Provides the SuperTip of all tool item items of Galtarix Eden scan configuration 6.0.
        /// </summary>
        public class ToolTipItemEx : ToolTipItem
        {
            // Here is the Supertip type variable, it was used to identify the ToolTipItemEx items. 
            #region private members
            private SupertipType m_supertipType;
            #endregion
            /// <summary>
            /// Marks an item as the Brief or the Detail part. SetSupertip and GetSupertip find the
            /// parts by this tag, not by their position.
            /// </summary>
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

            /// <summary>
            /// This constructor creates a new item by type given.
            /// </summary>
            /// <param name="supertipType">the type of supertiptype used to identify the ToolTipItemEx item expected for to keep in order.</param>
            /// <param name="strText">the supertipstring for this item to show in the Supertip.</param>
            public ToolTipItemEx(SupertipType supertipType, string strText)
            {
                m_supertipType = supertipType;
                Text = strText;
            }
        }
        #endregion
    }

    public class StartUndoSessionEventArgs : EventArgs
    {
        private readonly Guid m_guid;

        public Guid Guid
        {
            get { return m_guid; }
        }

        public StartUndoSessionEventArgs(Guid guid)
        {
            m_guid = guid;
        }
    }

    public class KeyboardActionEventArgs : EventArgs
    {
        public readonly EclipseShortcutKeysMappingAction Action;

        public KeyboardActionEventArgs(EclipseShortcutKeysMappingAction action)
        {
            Action = action;
        }
    }
}
