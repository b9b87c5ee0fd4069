using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;

using DevExpress.Skins;
using DevExpress.LookAndFeel;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;

using Galtarix.VRS.UI.Common.Tools;
using Galtarix.Eclipse.BatchThumbnailViewer;
using Galtarix.Eclipse.EclipseTools;
using Galtarix.Eclipse.Tools;
using Galtarix.Eclipse.EclipseStorage;
using Galtarix.Eclipse.EclipseScanManagement;
using Galtarix.Eclipse.ImagesViewers;
using Galtarix.Eclipse.JobsManagement;
using UndoRedoMenu = Galtarix.Eclipse.Tools.UndoRedoMenu;

namespace Galtarix.Eclipse.MainForm
{
	public partial class MainForm : 
		RibbonForm, 
		IRibbonForm, 
		IMainForm,
		IMessageFilter
	{
		#region Helper Classes
		public class SerializeResources
		{
			public void Serialize(string fileName, Object o)
			{
				TextWriter txtWriter=new StreamWriter(fileName);
				XmlSerializer xmlSerializer=new XmlSerializer(typeof(root));
				xmlSerializer.Serialize(txtWriter,o);
				txtWriter.Close();
			}
		}
		#region root
		/// <remarks/>
		[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
		[System.SerializableAttribute()]
		[System.Diagnostics.DebuggerStepThroughAttribute()]
		[System.ComponentModel.DesignerCategoryAttribute("code")]
		[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
		[System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
		public partial class root {
			
			private rootData[] itemsField;
			
			/// <remarks/>
			[System.Xml.Serialization.XmlElementAttribute("data", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
			public rootData[] Items {
				get {
					return this.itemsField;
				}
				set {
					this.itemsField = value;
				}
			}
		}

		/// <remarks/>
		[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
		[System.SerializableAttribute()]
		[System.Diagnostics.DebuggerStepThroughAttribute()]
		[System.ComponentModel.DesignerCategoryAttribute("code")]
		[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
		public partial class rootData {
			
			private string valueField;

			private string commentField = string.Empty;

			private string xml_spaceField = "preserve";

			private EclipseRibbonItemID nameField;
			
			/// <remarks/>
			[System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
			public string value {
				get {
					return this.valueField;
				}
				set {
					this.valueField = value;
				}
			}
			
			/// <remarks/>
			[System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
			public string comment {
				get {
					return this.commentField;
				}
				set {
					this.commentField = value;
				}
			}
			
			/// <remarks/>
			[System.Xml.Serialization.XmlAttributeAttribute()]
			public EclipseRibbonItemID name {
				get {
					return this.nameField;
				}
				set {
					this.nameField = value;
				}
			}
			
			/// <remarks/>
			[System.Xml.Serialization.XmlAttributeAttribute()]
			public string xml_space {
				get {
					return this.xml_spaceField;
				}
				set {
					this.xml_spaceField = value;
				}
			}
		}
		#endregion

		#endregion
		#region Events
		#region SetComboItemList
		private delegate void SetComboItemListCallback(EclipseRibbonItemID ribbonToolID, object[] oItems);
		#endregion
		#region CloseMainForm
		private delegate void CloseMainFormCallback();
		#endregion
		#region SetVisible
		/// <summary>
		/// Defines the SetVisible delegate which is used by the Main Form to set ItemLink visibility
		/// </summary>
		public delegate void SetVisibleCallback(EclipseRibbonItemID ribbonToolID, bool bVisible);
		#endregion
		#region SetEnable
		/// <summary>
		/// Defines the SetEnable delegate which is used by the Main Form to set ItemLink enable status
		/// </summary>
		public delegate void SetEnableCallBack(EclipseRibbonItemID ribbonToolID, bool bEnable);
		#endregion
		#region SetCheck
		/// <summary>
		/// Defines the SetCheck delegate which is used by the Main Form to set ItemLink check status
		/// </summary>
		public delegate void SetCheckCallback(EclipseRibbonItemID ribbonToolID, bool bCheck);
		#endregion
		#region SetValue
		/// <summary>
		/// Defines the SetValue delegate which is used by the Main Form to set ItemLink value
		/// </summary>
		public delegate void SetValueCallback(EclipseRibbonItemID ribbonToolID, object oValue);
		#endregion
		#region SetText
		/// <summary>
		/// Defines the SetText delegate which is used by the Main Form to set ItemLink text
		/// </summary>
		public delegate void SetTextCallback(EclipseRibbonItemID ribbonToolID, string strText);
		#endregion
		#region SetTitle
		public delegate void SetTitleCallback(string strTitle);
		#endregion
		#region SetFocus
		/// <summary>
		/// Defines the SetFocus delegate which is used by the Main Form to set ItemLink focus or to execute a ItemLink click
		/// </summary>
		public delegate void SetFocusCallback(EclipseRibbonItemID ribbonToolID);
		#endregion
		#region SetSetSelectedRibbonTab
		public delegate void SetSetSelectedRibbonTabCallback(EclipseRibbonTabID ribbonPageID);
		#endregion
		#region ActivateEditorCallback
        internal delegate DevExpress.XtraEditors.BaseEdit ActivateEditorCallback(DevExpress.XtraBars.BarItemLink barItemLink);
		#endregion
		#region HideBalloonCallBack
		public delegate void HideBalloonCallBack();
		#endregion
		#region ShowBalloonCallBack
		public delegate void ShowBalloonCallBack(string message, DevExpress.Utils.ToolTipLocation tooltipLocation, Point cursorPosition);
		#endregion
		#endregion
		#region IRibbonForm Members
		#region Ribbon Visible Tree
		private void UpdateRole_RibbonVisibleTree()
		{
			//Assign the EclipseRibbonTabGroupIDs to the EclipseRibbonTabIDs
			foreach(EclipseRibbonTabID ribbonTabID in Enum.GetValues(typeof (EclipseRibbonTabID)))
			{
				RibbonPage page=GetRibbonTab(ribbonTabID);
				if(page!=null)
				{
					foreach(RibbonPageGroup rpg in page.Groups)
					{
						//Get the RibbonTabGroupID
						if(rpg.Tag!=null)
						{
							EclipseRibbonTabGroupID ribbonTabGroupID=(EclipseRibbonTabGroupID)rpg.Tag;
							m_appSettingsManager.Role.SetParent(ribbonTabGroupID.ToString(), ribbonTabID.ToString());

							//Assign EclipseRibbonItemIDs to the EclipseRibbonTabGroupID
							foreach(BarItemLink itemLink in rpg.ItemLinks)
							{
								if(itemLink.Item != null && itemLink.Item.Tag != null)
									m_appSettingsManager.Role.SetParent(itemLink.Item.Tag.ToString(), ribbonTabGroupID.ToString());					
							}
						}
					}
				}
			}

			UpdateRole_RibbonVisibleTreeEx();
		}
		#endregion
		#region Ribbon Visible Tree Extended
		/// <summary>
		/// Updates the Role_RibbonVisibleTree Extended.
		/// </summary>
		private void UpdateRole_RibbonVisibleTreeEx()
		{
			//Left Quick Control
			//Scan Settings
            this.m_appSettingsManager.Role.SetParent(EclipseRibbonGroupType.ScanSettings.ToString(), EclipseRibbonTabID.Ribbon_ScanSettings.ToString());
		    this.m_appSettingsManager.Role.SetParent(EclipseRibbonGroupType.ScanVRSSettings.ToString(), EclipseRibbonTabID.Ribbon_ScanSettings.ToString());
		    this.m_appSettingsManager.Role.SetParent(EclipseRibbonGroupType.ScanVRSColorSettings.ToString(), EclipseRibbonTabID.Ribbon_ScanSettings.ToString());

            //VRS Corrections
            this.m_appSettingsManager.Role.SetParent(EclipseRibbonGroupType.CorrectionsVRSSettings.ToString(), EclipseRibbonTabID.Ribbon_VRSCorrections.ToString());
            this.m_appSettingsManager.Role.SetParent(EclipseRibbonGroupType.CorrectionsVRSColorSettings.ToString(), EclipseRibbonTabID.Ribbon_VRSCorrections.ToString());
            
            //Scan All ribbon groups marked with groups
            foreach (EclipseRibbonGroupType myEclipseRibbonGroupType in Enum.GetValues(typeof(EclipseRibbonGroupType)))
			{
				if(myEclipseRibbonGroupType != EclipseRibbonGroupType.None)
				{
					EclipseRibbonTabGroupID[] myEclipseRibbonTabGroupIDs=GetRibbonTabGroupIDs(myEclipseRibbonGroupType);
					if(myEclipseRibbonTabGroupIDs!=null && myEclipseRibbonTabGroupIDs.Length > 0)
					{
						for(int i=0; i < myEclipseRibbonTabGroupIDs.Length; i++)
						{
							m_appSettingsManager.Role.SetParent(myEclipseRibbonTabGroupIDs[i].ToString(), myEclipseRibbonGroupType.ToString());
						}
					}
				}
			}

			//Batch Manager
			this.m_appSettingsManager.Role.SetParent(EclipseRibbonTabGroupID.HomeZonalOCR.ToString(), EclipseRibbonTabID.Ribbon_Batch.ToString());
			
			//All Application Menu Buttons
			foreach(BarItemLink bil in menuApplication.ItemLinks)
			{
				if(bil.Item != null && bil.Item.Tag != null)
				{
					m_appSettingsManager.Role.SetParent(bil.Item.Tag.ToString(), EclipseRibbonItemID.RibbonMenuCompactView.ToString());

					//Allow subMenu
					if(bil.Item is BarSubItem)
					{
						BarSubItem bsi=bil.Item as BarSubItem;
						foreach(BarItemLink bil2 in bsi.ItemLinks)
						{
							if(bil2.Item != null && bil2.Item.Tag != null)
							{
								m_appSettingsManager.Role.SetParent(bil2.Item.Tag.ToString(), bil.Item.Tag.ToString());
							}
						}
					}
				}
			}
		}
		#endregion
		#region GetUndoRedoMenu
		public UndoRedoMenu GetUndoRedoMenu(bool undo)
		{
			if(!undo)
				return redoMenu;
			else
				return undoMenu;
		}
		#endregion
		#region GetUndoRedoLabel
		public string GetUndoRedoLabel(bool isUndo, int actionCounts)
		{
			if(isUndo)
				return actionCounts==1 ? Galtarix.Eclipse.MainForm.Properties.Resources.UndoListControl_Undo1Action : string.Format(Galtarix.Eclipse.MainForm.Properties.Resources.UndoListControl_UndoNAction, actionCounts);
			else
				return actionCounts==1 ? Galtarix.Eclipse.MainForm.Properties.Resources.UndoListControl_Redo1Action : string.Format(Galtarix.Eclipse.MainForm.Properties.Resources.UndoListControl_RedoNAction, actionCounts);
		}
		#endregion
        #region GetPopupControlContainer
        public PopupControlContainer GetPopupControlContainer(EclipsePopupID id)
        {
            switch (id)
            {
                case EclipsePopupID.Undo:
                    return undoPopupControlContainer;
                case EclipsePopupID.Redo:
                    return redoPopupControlContainer;
                default:
                    return null;
            }
        }
        #endregion
        #region GetRibbonTabGroup
        public RibbonPageGroup GetRibbonTabGroup(EclipseRibbonTabGroupID ribbonPageGroupID)
		{
			switch(ribbonPageGroupID)
			{
				case EclipseRibbonTabGroupID.None:
					return null;
				case EclipseRibbonTabGroupID.HomeScan:
					return groupHome_Scan;
				case EclipseRibbonTabGroupID.HomeBatch:
					return groupHome_Batch;
				case EclipseRibbonTabGroupID.HomeIndex:
					return groupHome_Index;
                    case EclipseRibbonTabGroupID.HomeZonalOCR:
                        return groupHomeZonalOCR;
				case EclipseRibbonTabGroupID.HomeRelease:
					return groupHome_Release;
				case EclipseRibbonTabGroupID.HomeDocument:
					return groupHome_Document;
				case EclipseRibbonTabGroupID.ScanSettingsSettings:
					return groupScanSettings_Settings;
				case EclipseRibbonTabGroupID.ScanSettingsScan:
					return groupScanSettings_Scan;
				case EclipseRibbonTabGroupID.ScanSettingsDetail:
					return groupScanSettings_Detail;
				case EclipseRibbonTabGroupID.ScanSettingsFeeder:
					return groupScanSettings_Feeder;
				case EclipseRibbonTabGroupID.ScanSettingsSides:
					return groupScanSettings_Sides;
				case EclipseRibbonTabGroupID.ScanSettingsPaperSize:
					return groupScanSettings_PaperSize;
				case EclipseRibbonTabGroupID.ScanSettingsOrientation:
					return groupScanSettings_Orientation;
				case EclipseRibbonTabGroupID.ScanSettingsAutoResolve:
					return groupScanSettings_AutoResolve;
				case EclipseRibbonTabGroupID.ScanSettingsReset:
					return groupScanSettings_Reset;
				case EclipseRibbonTabGroupID.ScanSettingsScanner:
					return groupScanSettings_Scanner;
				case EclipseRibbonTabGroupID.ScanVRSSettingsAutoCorrections:
					return groupVrsScanSettings_AutoCorrections;
				case EclipseRibbonTabGroupID.ScanVRSSettingsClarity:
					return groupVrsScanSettings_Clarity;
				case EclipseRibbonTabGroupID.ScanVRSSettingsBWFilters:
					return groupVrsScanSettings_BWFilters;
				case EclipseRibbonTabGroupID.ScanVRSSettingsReset:
					return groupVrsScanSettings_Reset;
				case EclipseRibbonTabGroupID.ScanVRSScanColorSettingsReset:
					return groupVrsScanColorSettings_Reset;
				case EclipseRibbonTabGroupID.ScanVRSScanColorSettingsColorDetection:
					return groupVrsScanColorSettings_ColorDetection;
				case EclipseRibbonTabGroupID.ScanVRSScanColorSettingsBackground:
					return groupVrsScanColorSettings_Background;
				case EclipseRibbonTabGroupID.RescanShortcuts:
					return groupRescan_Rescan;
				case EclipseRibbonTabGroupID.RescanSettings:
					return groupRescan_RescanSettings;
				case EclipseRibbonTabGroupID.DocumentCurrent:
					return groupDocument_Current;
				case EclipseRibbonTabGroupID.DocumentCorrections:
					return groupDocument_Corrections;
				case EclipseRibbonTabGroupID.VRSCorrectionsCorrections:
					return groupVrsCorrections_Corrections;
				case EclipseRibbonTabGroupID.VRSCorrectionsAutomaticCorrections:
					return groupVrsCorrections_AutomaticCorrections;
				case EclipseRibbonTabGroupID.VRSCorrectionsManualCorrections:
					return groupVrsCorrections_ManualCorrections;
				case EclipseRibbonTabGroupID.VRSCorrectionsClarity:
					return groupVrsCorrections_Clarity;
				case EclipseRibbonTabGroupID.VRSCorrectionsBWFilters:
					return groupVrsCorrections_BWFilters;
				case EclipseRibbonTabGroupID.VRSCorrectionsReset:
					return groupVrsCorrections_Reset;
				case EclipseRibbonTabGroupID.VRSCorrectionsColorReset:
					return groupVrsColorCorrections_Reset;
				case EclipseRibbonTabGroupID.VRSCorrectionsColorBackground:
					return groupVrsColorCorrections_Background;
				case EclipseRibbonTabGroupID.RulesDestination:
					return groupJobSetup_Destination;
				case EclipseRibbonTabGroupID.RulesProfile:
					return groupJobSetup_Profile;
                    case EclipseRibbonTabGroupID.RulesOCR:
                        return groupJobSetup_OCR;
				case EclipseRibbonTabGroupID.groupJobSetup_ImprintingAndAnnotation:
					return groupJobSetup_ImprintingAndAnnotation;
				case EclipseRibbonTabGroupID.RulesRaw:
					return groupJobSetup_Raw;
				case EclipseRibbonTabGroupID.RulesSeparation:
					return groupJobSetup_Separation;
				case EclipseRibbonTabGroupID.RulesRelease:
					return groupJobSetup_Release;
				case EclipseRibbonTabGroupID.BarCodesSeparation:
					return groupBarCodes_Separation;
				case EclipseRibbonTabGroupID.BarCodesBarCodes:
					return groupBarCodes_BarCodes;
				case EclipseRibbonTabGroupID.BarCodesDefineBarCodes:
					return groupBarCodes_DefineBarCodes;
				case EclipseRibbonTabGroupID.BarCodesLinkIndexSetup:
					return groupBarCodes_LinkIndexSetup;
				case EclipseRibbonTabGroupID.IndexSetupIndexFields:
					return groupIndexSetup_IndexFields;
				case EclipseRibbonTabGroupID.IndexSetupDefineIndexFields:
					return groupIndexSetup_DefineIndexFields;
                case EclipseRibbonTabGroupID.ValidationScriptSetupValidationScript:
                    return groupValidationScript;
				case EclipseRibbonTabGroupID.HelpSupport:
					return groupHelp_Support;
				case EclipseRibbonTabGroupID.HelpThemes:
					return groupHelp_Themes;
				case EclipseRibbonTabGroupID.HelpLicense:
					return groupHelp_License;
				default:
					return null;
			}
		}
		#endregion
		#region GetRibbonGroupType
		public BarButtonItem GetRibbonGroupType(EclipseRibbonGroupType ribbonGroupType)
		{
			switch(ribbonGroupType)
			{
				case EclipseRibbonGroupType.ScanSettings:
					return barButtonItemScanSettings;
                  case EclipseRibbonGroupType.ScanVRSSettings:
				    return barButtonItemVRSScanSettings;
				case EclipseRibbonGroupType.ScanVRSColorSettings:
					return barButtonItemVRSScanColorSettings;
				case EclipseRibbonGroupType.CorrectionsVRSSettings:
					return barButtonItemVRSCorrectionsSettings;
				case EclipseRibbonGroupType.CorrectionsVRSColorSettings:
					return barButtonItemVRSCorrectionsColorSettings;
				default:
					return null;
			}
		}
		#endregion
		#endregion
	}

	public class ThemeNameSearch
	{
		string m_strTheme;

		public ThemeNameSearch(string strTheme)
		{
			m_strTheme=strTheme;
		}

		public bool ThemeNameEquals(string x)
		{
			return x.Equals(m_strTheme, StringComparison.OrdinalIgnoreCase);
		}
	}
}
