/*
 * Configures ribbon items for imprint annotation, imprint string fields, release script, help,
 * editing, the application menu, paper orientation, and view and zoom modes. Each item's localized
 * text and layout come from the form's resources under its own name. Check buttons that share a
 * GroupIndex act as one exclusive choice, and Down marks the default.
 */
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Columns;
using Galtarix.Eclipse.EclipseScanManagement;
using Galtarix.Eclipse.EclipseTools;
using Galtarix.Eclipse.JobsManagement;
using Galtarix.Eclipse.MainForm.Properties;
using Galtarix.VRS.UI.Common;
using Galtarix.VRS.UI.Common.Tools;
using Galtarix.VRS.UI.OEMBase;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Galtarix.Eclipse.MainForm
{
	public partial class MainForm : RibbonForm, IRibbonForm, IMainForm, IMessageFilter
	{

		#region MainForm Ribbon Constructor

		/// <summary>
		/// Only sets properties on existing fields, so each item touched here must already be
		/// constructed before this runs.
		/// </summary>
		private void InitializeComponentPart7()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
			//
			// barButtonItemImprintingAnnotationTransparent
			//
			resources.ApplyResources(barButtonItemImprintingAnnotationTransparent, "barButtonItemImprintingAnnotationTransparent");
			barButtonItemImprintingAnnotationTransparent.CategoryGuid = new System.Guid("512f2d1f-cfc7-4e0d-aef4-72e09600ee67");
			barButtonItemImprintingAnnotationTransparent.GroupIndex = 724;
			barButtonItemImprintingAnnotationTransparent.Id = 171;
			barButtonItemImprintingAnnotationTransparent.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.annotation_background_transparent_16x16;
			barButtonItemImprintingAnnotationTransparent.Name = "barButtonItemImprintingAnnotationTransparent";
			//
			// barSubItemImprintingAnnotationFontType
			//
			resources.ApplyResources(barSubItemImprintingAnnotationFontType, "barSubItemImprintingAnnotationFontType");
			barSubItemImprintingAnnotationFontType.CategoryGuid = new System.Guid("512f2d1f-cfc7-4e0d-aef4-72e09600ee67");
			barSubItemImprintingAnnotationFontType.Id = 161;
			barSubItemImprintingAnnotationFontType.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.annotate_font_size_12_16x16;
			barSubItemImprintingAnnotationFontType.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemImprintingAnnotationSansSerif),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemImprintingAnnotationSerif)});
			barSubItemImprintingAnnotationFontType.Name = "barSubItemImprintingAnnotationFontType";
			//
			// barButtonItemImprintingAnnotationSansSerif
			//
			barButtonItemImprintingAnnotationSansSerif.ButtonStyle = BarButtonStyle.Check;
			resources.ApplyResources(barButtonItemImprintingAnnotationSansSerif, "barButtonItemImprintingAnnotationSansSerif");
			barButtonItemImprintingAnnotationSansSerif.CategoryGuid = new System.Guid("512f2d1f-cfc7-4e0d-aef4-72e09600ee67");
			barButtonItemImprintingAnnotationSansSerif.GroupIndex = 725;
			barButtonItemImprintingAnnotationSansSerif.Id = 172;
			barButtonItemImprintingAnnotationSansSerif.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.sans_serif_16x16;
			barButtonItemImprintingAnnotationSansSerif.Name = "barButtonItemImprintingAnnotationSansSerif";
			//
			// barButtonItemImprintingAnnotationSerif
			//
			barButtonItemImprintingAnnotationSerif.ButtonStyle = BarButtonStyle.Check;
			resources.ApplyResources(barButtonItemImprintingAnnotationSerif, "barButtonItemImprintingAnnotationSerif");
			barButtonItemImprintingAnnotationSerif.CategoryGuid = new System.Guid("512f2d1f-cfc7-4e0d-aef4-72e09600ee67");
			barButtonItemImprintingAnnotationSerif.Down = true;
			barButtonItemImprintingAnnotationSerif.GroupIndex = 725;
			barButtonItemImprintingAnnotationSerif.Id = 173;
			barButtonItemImprintingAnnotationSerif.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.annotate_font_size_12_16x16;
			barButtonItemImprintingAnnotationSerif.Name = "barButtonItemImprintingAnnotationSerif";
			//
			// barEditItemImprintingAnnotationFontSize
			//
			resources.ApplyResources(barEditItemImprintingAnnotationFontSize, "barEditItemImprintingAnnotationFontSize");
			barEditItemImprintingAnnotationFontSize.CategoryGuid = new System.Guid("512f2d1f-cfc7-4e0d-aef4-72e09600ee67");
			barEditItemImprintingAnnotationFontSize.Edit = repositoryItemComboBoxImprintingAnnotationFontSize;
			barEditItemImprintingAnnotationFontSize.Id = 157;
			barEditItemImprintingAnnotationFontSize.Name = "barEditItemImprintingAnnotationFontSize";
			//
			// repositoryItemComboBoxImprintingAnnotationFontSize
			//
			resources.ApplyResources(repositoryItemComboBoxImprintingAnnotationFontSize, "repositoryItemComboBoxImprintingAnnotationFontSize");
			repositoryItemComboBoxImprintingAnnotationFontSize.Buttons.AddRange(new EditorButton[] {
            new EditorButton(((ButtonPredefines)(resources.GetObject("repositoryItemComboBoxImprintingAnnotationFontSize.Buttons"))))});
			repositoryItemComboBoxImprintingAnnotationFontSize.DropDownRows = 25;
			repositoryItemComboBoxImprintingAnnotationFontSize.Items.AddRange(new object[] {
            resources.GetString("repositoryItemComboBoxImprintingAnnotationFontSize.Items"),
            resources.GetString("repositoryItemComboBoxImprintingAnnotationFontSize.Items1"),
            resources.GetString("repositoryItemComboBoxImprintingAnnotationFontSize.Items2")});
			repositoryItemComboBoxImprintingAnnotationFontSize.Name = "repositoryItemComboBoxImprintingAnnotationFontSize";
			//
			// barEditItemImprintingAnnotationFontResolution
			//
			resources.ApplyResources(barEditItemImprintingAnnotationFontResolution, "barEditItemImprintingAnnotationFontResolution");
			barEditItemImprintingAnnotationFontResolution.CategoryGuid = new System.Guid("512f2d1f-cfc7-4e0d-aef4-72e09600ee67");
			barEditItemImprintingAnnotationFontResolution.Edit = repositoryItemComboBoxImprintingAnnotationFontResolution;
			barEditItemImprintingAnnotationFontResolution.Id = 158;
			barEditItemImprintingAnnotationFontResolution.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.annotate_vertical_up_16x16;
			barEditItemImprintingAnnotationFontResolution.Name = "barEditItemImprintingAnnotationFontResolution";
			//
			// repositoryItemComboBoxImprintingAnnotationFontResolution
			//
			resources.ApplyResources(repositoryItemComboBoxImprintingAnnotationFontResolution, "repositoryItemComboBoxImprintingAnnotationFontResolution");
			repositoryItemComboBoxImprintingAnnotationFontResolution.Buttons.AddRange(new EditorButton[] {
            new EditorButton(((ButtonPredefines)(resources.GetObject("repositoryItemComboBoxImprintingAnnotationFontResolution.Buttons"))))});
			repositoryItemComboBoxImprintingAnnotationFontResolution.DropDownRows = 25;
			repositoryItemComboBoxImprintingAnnotationFontResolution.Items.AddRange(new object[] {
            resources.GetString("repositoryItemComboBoxImprintingAnnotationFontResolution.Items"),
            resources.GetString("repositoryItemComboBoxImprintingAnnotationFontResolution.Items1")});
			repositoryItemComboBoxImprintingAnnotationFontResolution.Name = "repositoryItemComboBoxImprintingAnnotationFontResolution";
			repositoryItemComboBoxImprintingAnnotationFontResolution.TextEditStyle = TextEditStyles.DisableTextEditor;
			//
			// barEditItemImprintingStartNumber
			//
			resources.ApplyResources(barEditItemImprintingStartNumber, "barEditItemImprintingStartNumber");
			barEditItemImprintingStartNumber.CategoryGuid = new System.Guid("512f2d1f-cfc7-4e0d-aef4-72e09600ee67");
			barEditItemImprintingStartNumber.Edit = repositoryItemTextEdit11;
			barEditItemImprintingStartNumber.EditValue = 1;
			barEditItemImprintingStartNumber.Id = 144;
			barEditItemImprintingStartNumber.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.start_16x16;
			barEditItemImprintingStartNumber.ImageOptions.LargeImage = global::Galtarix.Eclipse.MainForm.Properties.Resources.start_32x32;
			barEditItemImprintingStartNumber.Name = "barEditItemImprintingStartNumber";
			barEditItemImprintingStartNumber.PaintStyle = BarItemPaintStyle.CaptionGlyph;
			//
			// repositoryItemTextEdit11
			//
			resources.ApplyResources(repositoryItemTextEdit11, "repositoryItemTextEdit11");
			repositoryItemTextEdit11.Mask.EditMask = resources.GetString("repositoryItemTextEdit11.Mask.EditMask");
			repositoryItemTextEdit11.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("repositoryItemTextEdit11.Mask.MaskType")));
			repositoryItemTextEdit11.Mask.ShowPlaceHolders = ((bool)(resources.GetObject("repositoryItemTextEdit11.Mask.ShowPlaceHolders")));
			repositoryItemTextEdit11.Name = "repositoryItemTextEdit11";
			//
			// barSubItemImprintingStringSetup
			//
			resources.ApplyResources(barSubItemImprintingStringSetup, "barSubItemImprintingStringSetup");
			barSubItemImprintingStringSetup.CategoryGuid = new System.Guid("512f2d1f-cfc7-4e0d-aef4-72e09600ee67");
			barSubItemImprintingStringSetup.Enabled = false;
			barSubItemImprintingStringSetup.Id = 175;
			barSubItemImprintingStringSetup.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.setup_16x16;
			barSubItemImprintingStringSetup.ImageOptions.LargeImage = global::Galtarix.Eclipse.MainForm.Properties.Resources.setup_32x32;
			barSubItemImprintingStringSetup.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemImprintingCounterWithLeadingZeroes),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemImprintingCounterWithLeadingSpaces),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemImprintingCounter),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemImprintingYYMMDD),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemImprintingYYYYMMDD),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemImprintingMMDDYY),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemImprintingDDMMMYYYY),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemImprintingHHMM),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemImprintingHHMMSS),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemImprintingJobName),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemImprintingBatchName),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemImprintingUserName),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemImprintingUserText)});
			barSubItemImprintingStringSetup.Name = "barSubItemImprintingStringSetup";
			barSubItemImprintingStringSetup.RibbonStyle = RibbonItemStyles.SmallWithoutText;
			//
			// barButtonItemImprintingCounterWithLeadingZeroes
			//
			barButtonItemImprintingCounterWithLeadingZeroes.ButtonStyle = BarButtonStyle.Check;
			resources.ApplyResources(barButtonItemImprintingCounterWithLeadingZeroes, "barButtonItemImprintingCounterWithLeadingZeroes");
			barButtonItemImprintingCounterWithLeadingZeroes.CategoryGuid = new System.Guid("512f2d1f-cfc7-4e0d-aef4-72e09600ee67");
			barButtonItemImprintingCounterWithLeadingZeroes.GroupIndex = 726;
			barButtonItemImprintingCounterWithLeadingZeroes.Id = 179;
			barButtonItemImprintingCounterWithLeadingZeroes.Name = "barButtonItemImprintingCounterWithLeadingZeroes";
			//
			// barButtonItemImprintingCounterWithLeadingSpaces
			//
			barButtonItemImprintingCounterWithLeadingSpaces.ButtonStyle = BarButtonStyle.Check;
			resources.ApplyResources(barButtonItemImprintingCounterWithLeadingSpaces, "barButtonItemImprintingCounterWithLeadingSpaces");
			barButtonItemImprintingCounterWithLeadingSpaces.CategoryGuid = new System.Guid("512f2d1f-cfc7-4e0d-aef4-72e09600ee67");
			barButtonItemImprintingCounterWithLeadingSpaces.GroupIndex = 726;
			barButtonItemImprintingCounterWithLeadingSpaces.Id = 180;
			barButtonItemImprintingCounterWithLeadingSpaces.Name = "barButtonItemImprintingCounterWithLeadingSpaces";
			//
			// barButtonItemImprintingCounter
			//
			barButtonItemImprintingCounter.ButtonStyle = BarButtonStyle.Check;
			resources.ApplyResources(barButtonItemImprintingCounter, "barButtonItemImprintingCounter");
			barButtonItemImprintingCounter.CategoryGuid = new System.Guid("512f2d1f-cfc7-4e0d-aef4-72e09600ee67");
			barButtonItemImprintingCounter.GroupIndex = 726;
			barButtonItemImprintingCounter.Id = 181;
			barButtonItemImprintingCounter.Name = "barButtonItemImprintingCounter";
			//
			// barButtonItemImprintingYYMMDD
			//
			barButtonItemImprintingYYMMDD.ButtonStyle = BarButtonStyle.Check;
			resources.ApplyResources(barButtonItemImprintingYYMMDD, "barButtonItemImprintingYYMMDD");
			barButtonItemImprintingYYMMDD.CategoryGuid = new System.Guid("512f2d1f-cfc7-4e0d-aef4-72e09600ee67");
			barButtonItemImprintingYYMMDD.GroupIndex = 726;
			barButtonItemImprintingYYMMDD.Id = 182;
			barButtonItemImprintingYYMMDD.Name = "barButtonItemImprintingYYMMDD";
			//
			// barButtonItemImprintingYYYYMMDD
			//
			barButtonItemImprintingYYYYMMDD.ButtonStyle = BarButtonStyle.Check;
			resources.ApplyResources(barButtonItemImprintingYYYYMMDD, "barButtonItemImprintingYYYYMMDD");
			barButtonItemImprintingYYYYMMDD.CategoryGuid = new System.Guid("512f2d1f-cfc7-4e0d-aef4-72e09600ee67");
			barButtonItemImprintingYYYYMMDD.GroupIndex = 726;
			barButtonItemImprintingYYYYMMDD.Id = 183;
			barButtonItemImprintingYYYYMMDD.Name = "barButtonItemImprintingYYYYMMDD";
			//
			// barButtonItemImprintingMMDDYY
			//
			barButtonItemImprintingMMDDYY.ButtonStyle = BarButtonStyle.Check;
			resources.ApplyResources(barButtonItemImprintingMMDDYY, "barButtonItemImprintingMMDDYY");
			barButtonItemImprintingMMDDYY.CategoryGuid = new System.Guid("512f2d1f-cfc7-4e0d-aef4-72e09600ee67");
			barButtonItemImprintingMMDDYY.GroupIndex = 726;
			barButtonItemImprintingMMDDYY.Id = 184;
			barButtonItemImprintingMMDDYY.Name = "barButtonItemImprintingMMDDYY";
			//
			// barButtonItemImprintingDDMMMYYYY
			//
			barButtonItemImprintingDDMMMYYYY.ButtonStyle = BarButtonStyle.Check;
			resources.ApplyResources(barButtonItemImprintingDDMMMYYYY, "barButtonItemImprintingDDMMMYYYY");
			barButtonItemImprintingDDMMMYYYY.CategoryGuid = new System.Guid("512f2d1f-cfc7-4e0d-aef4-72e09600ee67");
			barButtonItemImprintingDDMMMYYYY.GroupIndex = 726;
			barButtonItemImprintingDDMMMYYYY.Id = 185;
			barButtonItemImprintingDDMMMYYYY.Name = "barButtonItemImprintingDDMMMYYYY";
			//
			// barButtonItemImprintingHHMM
			//
			barButtonItemImprintingHHMM.ButtonStyle = BarButtonStyle.Check;
			resources.ApplyResources(barButtonItemImprintingHHMM, "barButtonItemImprintingHHMM");
			barButtonItemImprintingHHMM.CategoryGuid = new System.Guid("512f2d1f-cfc7-4e0d-aef4-72e09600ee67");
			barButtonItemImprintingHHMM.GroupIndex = 726;
			barButtonItemImprintingHHMM.Id = 186;
			barButtonItemImprintingHHMM.Name = "barButtonItemImprintingHHMM";
			//
			// barButtonItemImprintingHHMMSS
			//
			barButtonItemImprintingHHMMSS.ButtonStyle = BarButtonStyle.Check;
			resources.ApplyResources(barButtonItemImprintingHHMMSS, "barButtonItemImprintingHHMMSS");
			barButtonItemImprintingHHMMSS.CategoryGuid = new System.Guid("512f2d1f-cfc7-4e0d-aef4-72e09600ee67");
			barButtonItemImprintingHHMMSS.GroupIndex = 726;
			barButtonItemImprintingHHMMSS.Id = 187;
			barButtonItemImprintingHHMMSS.Name = "barButtonItemImprintingHHMMSS";
			//
			// barButtonItemImprintingJobName
			//
			barButtonItemImprintingJobName.ButtonStyle = BarButtonStyle.Check;
			resources.ApplyResources(barButtonItemImprintingJobName, "barButtonItemImprintingJobName");
			barButtonItemImprintingJobName.CategoryGuid = new System.Guid("512f2d1f-cfc7-4e0d-aef4-72e09600ee67");
			barButtonItemImprintingJobName.GroupIndex = 726;
			barButtonItemImprintingJobName.Id = 188;
			barButtonItemImprintingJobName.Name = "barButtonItemImprintingJobName";
			//
			// barButtonItemImprintingBatchName
			//
			barButtonItemImprintingBatchName.ButtonStyle = BarButtonStyle.Check;
			resources.ApplyResources(barButtonItemImprintingBatchName, "barButtonItemImprintingBatchName");
			barButtonItemImprintingBatchName.CategoryGuid = new System.Guid("512f2d1f-cfc7-4e0d-aef4-72e09600ee67");
			barButtonItemImprintingBatchName.GroupIndex = 726;
			barButtonItemImprintingBatchName.Id = 189;
			barButtonItemImprintingBatchName.Name = "barButtonItemImprintingBatchName";
			//
			// barButtonItemImprintingUserName
			//
			barButtonItemImprintingUserName.ButtonStyle = BarButtonStyle.Check;
			resources.ApplyResources(barButtonItemImprintingUserName, "barButtonItemImprintingUserName");
			barButtonItemImprintingUserName.CategoryGuid = new System.Guid("512f2d1f-cfc7-4e0d-aef4-72e09600ee67");
			barButtonItemImprintingUserName.GroupIndex = 726;
			barButtonItemImprintingUserName.Id = 190;
			barButtonItemImprintingUserName.Name = "barButtonItemImprintingUserName";
			//
			// barButtonItemImprintingUserText
			//
			barButtonItemImprintingUserText.ButtonStyle = BarButtonStyle.Check;
			resources.ApplyResources(barButtonItemImprintingUserText, "barButtonItemImprintingUserText");
			barButtonItemImprintingUserText.CategoryGuid = new System.Guid("512f2d1f-cfc7-4e0d-aef4-72e09600ee67");
			barButtonItemImprintingUserText.GroupIndex = 726;
			barButtonItemImprintingUserText.Id = 191;
			barButtonItemImprintingUserText.Name = "barButtonItemImprintingUserText";
			//
			// barButtonItemImprintingHelp
			//
			resources.ApplyResources(barButtonItemImprintingHelp, "barButtonItemImprintingHelp");
			barButtonItemImprintingHelp.CategoryGuid = new System.Guid("512f2d1f-cfc7-4e0d-aef4-72e09600ee67");
			barButtonItemImprintingHelp.Enabled = false;
			barButtonItemImprintingHelp.Id = 176;
			barButtonItemImprintingHelp.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.Help16x16;
			barButtonItemImprintingHelp.ImageOptions.LargeImage = global::Galtarix.Eclipse.MainForm.Properties.Resources.help32x32;
			barButtonItemImprintingHelp.Name = "barButtonItemImprintingHelp";
			barButtonItemImprintingHelp.RibbonStyle = RibbonItemStyles.SmallWithoutText;
			//
			// barButtonItemImprintingIncrementCounterAcrossBatches
			//
			barButtonItemImprintingIncrementCounterAcrossBatches.ButtonStyle = BarButtonStyle.Check;

			resources.ApplyResources(barButtonItemImprintingIncrementCounterAcrossBatches, "barButtonItemImprintingIncrementCounterAcrossBatches");
			barButtonItemImprintingIncrementCounterAcrossBatches.CategoryGuid = new System.Guid("512f2d1f-cfc7-4e0d-aef4-72e09600ee67");
			barButtonItemImprintingIncrementCounterAcrossBatches.Down = true;
			barButtonItemImprintingIncrementCounterAcrossBatches.Enabled = false;
			barButtonItemImprintingIncrementCounterAcrossBatches.Id = 177;
			barButtonItemImprintingIncrementCounterAcrossBatches.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.increment_across_batches_on_16x16;
			barButtonItemImprintingIncrementCounterAcrossBatches.ImageOptions.LargeImage = global::Galtarix.Eclipse.MainForm.Properties.Resources.increment_across_batches_on_32x32;
			barButtonItemImprintingIncrementCounterAcrossBatches.Name = "barButtonItemImprintingIncrementCounterAcrossBatches";
			barButtonItemImprintingIncrementCounterAcrossBatches.RibbonStyle = RibbonItemStyles.SmallWithText;
			barButtonItemImprintingIncrementCounterAcrossBatches.ItemClick += new ItemClickEventHandler(this.barButtonItemImprintingIncrementCounterAcrossBatches_ItemClick);
			//
			// barEditItemImprintingString
			//
			barEditItemImprintingString.CategoryGuid = new System.Guid("512f2d1f-cfc7-4e0d-aef4-72e09600ee67");
			barEditItemImprintingString.Edit = repositoryItemTextEdit15;
			barEditItemImprintingString.EditValue = "<Counter>";
			resources.ApplyResources(barEditItemImprintingString, "barEditItemImprintingString");
			barEditItemImprintingString.Enabled = false;
			barEditItemImprintingString.Id = 178;
			barEditItemImprintingString.Name = "barEditItemImprintingString";
			//
			// repositoryItemTextEdit15
			//
			resources.ApplyResources(repositoryItemTextEdit15, "repositoryItemTextEdit15");
			repositoryItemTextEdit15.Name = "repositoryItemTextEdit15";
			//
			// barButtonItemReleaseScriptSetup
			//
			barButtonItemReleaseScriptSetup.CategoryGuid = new System.Guid("512f2d1f-cfc7-4e0d-aef4-72e09600ee67");
			barButtonItemReleaseScriptSetup.Enabled = false;
			barButtonItemReleaseScriptSetup.Id = 192;
			barButtonItemReleaseScriptSetup.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.setup_16x16;
			barButtonItemReleaseScriptSetup.ImageOptions.LargeImage = global::Galtarix.Eclipse.MainForm.Properties.Resources.setup_32x32;
			barButtonItemReleaseScriptSetup.Name = "barButtonItemReleaseScriptSetup";
			barButtonItemReleaseScriptSetup.RibbonStyle = RibbonItemStyles.SmallWithText;
			//
			// barEditItemReleaseScript
			//
			resources.ApplyResources(barEditItemReleaseScript, "barEditItemReleaseScript");
			barEditItemReleaseScript.CategoryGuid = new System.Guid("512f2d1f-cfc7-4e0d-aef4-72e09600ee67");
			barEditItemReleaseScript.Edit = repositoryItemComboBoxReleaseScript;
			barEditItemReleaseScript.Enabled = false;
			barEditItemReleaseScript.Id = 193;
			barEditItemReleaseScript.Name = "barEditItemReleaseScript";
			//
			// repositoryItemComboBoxReleaseScript
			//
			resources.ApplyResources(repositoryItemComboBoxReleaseScript, "repositoryItemComboBoxReleaseScript");
			repositoryItemComboBoxReleaseScript.Buttons.AddRange(new EditorButton[] {
            new EditorButton(((ButtonPredefines)(resources.GetObject("repositoryItemComboBoxReleaseScript.Buttons"))))});
			repositoryItemComboBoxReleaseScript.DropDownRows = 25;
			repositoryItemComboBoxReleaseScript.Name = "repositoryItemComboBoxReleaseScript";
			repositoryItemComboBoxReleaseScript.TextEditStyle = TextEditStyles.DisableTextEditor;
			//
			// barButtonItemHelpContents
			//
			resources.ApplyResources(barButtonItemHelpContents, "barButtonItemHelpContents");
			barButtonItemHelpContents.CategoryGuid = new System.Guid("af12b063-e08e-41b1-a6aa-1c9ff20babf8");
			barButtonItemHelpContents.Id = 194;
			barButtonItemHelpContents.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.help_contents_16x16;
			barButtonItemHelpContents.Name = "barButtonItemHelpContents";
			//
			// barButtonItemHelpIndex
			//
			resources.ApplyResources(barButtonItemHelpIndex, "barButtonItemHelpIndex");
			barButtonItemHelpIndex.CategoryGuid = new System.Guid("af12b063-e08e-41b1-a6aa-1c9ff20babf8");
			barButtonItemHelpIndex.Enabled = false;
			barButtonItemHelpIndex.Id = 195;
			barButtonItemHelpIndex.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.help_index_16x16;
			barButtonItemHelpIndex.Name = "barButtonItemHelpIndex";
			barButtonItemHelpIndex.Visibility = BarItemVisibility.OnlyInCustomizing;
			//
			// barButtonItemHelpSearch
			//
			resources.ApplyResources(barButtonItemHelpSearch, "barButtonItemHelpSearch");
			barButtonItemHelpSearch.CategoryGuid = new System.Guid("af12b063-e08e-41b1-a6aa-1c9ff20babf8");
			barButtonItemHelpSearch.Enabled = false;
			barButtonItemHelpSearch.Id = 196;
			barButtonItemHelpSearch.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.help_search_16x16;
			barButtonItemHelpSearch.Name = "barButtonItemHelpSearch";
			barButtonItemHelpSearch.Visibility = BarItemVisibility.OnlyInCustomizing;
			//
			// barButtonItemAbout
			//
			resources.ApplyResources(barButtonItemAbout, "barButtonItemAbout");
			barButtonItemAbout.CategoryGuid = new System.Guid("af12b063-e08e-41b1-a6aa-1c9ff20babf8");
			barButtonItemAbout.Enabled = false;
			barButtonItemAbout.Id = 199;
			barButtonItemAbout.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.about_16x16;
			barButtonItemAbout.ImageOptions.LargeImage = global::Galtarix.Eclipse.MainForm.Properties.Resources.about_32x32;
			barButtonItemAbout.Name = "barButtonItemAbout";
			//
			// barButtonItemCut
			//
			resources.ApplyResources(barButtonItemCut, "barButtonItemCut");
			barButtonItemCut.CategoryGuid = new System.Guid("f8b232ac-bcbb-4456-b303-92af96529377");
			barButtonItemCut.Enabled = false;
			barButtonItemCut.Id = 200;
			barButtonItemCut.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.cut_16x16;
			barButtonItemCut.ImageOptions.LargeImage = global::Galtarix.Eclipse.MainForm.Properties.Resources.cut_32x32;
			barButtonItemCut.Name = "barButtonItemCut";
			barButtonItemCut.RibbonStyle = RibbonItemStyles.SmallWithoutText;
			//
			// barButtonItemCopy
			//
			resources.ApplyResources(barButtonItemCopy, "barButtonItemCopy");
			barButtonItemCopy.CategoryGuid = new System.Guid("f8b232ac-bcbb-4456-b303-92af96529377");
			barButtonItemCopy.Enabled = false;
			barButtonItemCopy.Id = 201;
			barButtonItemCopy.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.copy_16x16;
			barButtonItemCopy.ImageOptions.LargeImage = global::Galtarix.Eclipse.MainForm.Properties.Resources.copy_32x32;
			barButtonItemCopy.Name = "barButtonItemCopy";
			barButtonItemCopy.RibbonStyle = RibbonItemStyles.SmallWithoutText;
			//
			// barButtonItemPaste
			//
			resources.ApplyResources(barButtonItemPaste, "barButtonItemPaste");
			barButtonItemPaste.CategoryGuid = new System.Guid("f8b232ac-bcbb-4456-b303-92af96529377");
			barButtonItemPaste.Enabled = false;
			barButtonItemPaste.Id = 202;
			barButtonItemPaste.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.paste_32x32;
			barButtonItemPaste.ImageOptions.LargeImage = global::Galtarix.Eclipse.MainForm.Properties.Resources.paste_32x32;
			barButtonItemPaste.Name = "barButtonItemPaste";
			barButtonItemPaste.RibbonStyle = RibbonItemStyles.SmallWithoutText;
			//
			// barButtonItemUndo
			//
			barButtonItemUndo.ButtonStyle = BarButtonStyle.DropDown;
			resources.ApplyResources(barButtonItemUndo, "barButtonItemUndo");
			barButtonItemUndo.CategoryGuid = new System.Guid("f8b232ac-bcbb-4456-b303-92af96529377");
			barButtonItemUndo.DropDownControl = this.undoPopupControlContainer;
			barButtonItemUndo.Enabled = false;
			barButtonItemUndo.Id = 203;
			barButtonItemUndo.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.undo_16x16;
			barButtonItemUndo.ImageOptions.LargeImage = global::Galtarix.Eclipse.MainForm.Properties.Resources.undo_32x32;
			barButtonItemUndo.Name = "barButtonItemUndo";
			barButtonItemUndo.RibbonStyle = RibbonItemStyles.SmallWithoutText;
			//
			// undoPopupControlContainer
			//
			undoPopupControlContainer.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			undoPopupControlContainer.Controls.Add(this.undoMenu);
			undoPopupControlContainer.Controls.Add(this.redoPopupControlContainer);
			resources.ApplyResources(undoPopupControlContainer, "undoPopupControlContainer");
			undoPopupControlContainer.Name = "undoPopupControlContainer";
			undoPopupControlContainer.Ribbon = this.ribbonControlMain;
			undoPopupControlContainer.Popup += new System.EventHandler(this.undoPopupControlContainer_Popup);
			//
			// undoMenu
			//
			this.undoMenu.CurrentIndex = -1;
			this.undoMenu.DefaultLabel = "Cancel";
			resources.ApplyResources(this.undoMenu, "undoMenu");
			this.undoMenu.MultipleItemsLabelFormat = "Undo {0} Actions";
			this.undoMenu.Name = "undoMenu";
			this.undoMenu.SingleItemLabel = "Undo 1 Action";
			//
			// redoPopupControlContainer
			//
			resources.ApplyResources(redoPopupControlContainer, "redoPopupControlContainer");
			redoPopupControlContainer.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			redoPopupControlContainer.Controls.Add(this.popupContainerControlIndexSetupFields);
			redoPopupControlContainer.Controls.Add(this.redoMenu);
			redoPopupControlContainer.Name = "redoPopupControlContainer";
			redoPopupControlContainer.Ribbon = this.ribbonControlMain;
			redoPopupControlContainer.Popup += new System.EventHandler(this.redoPopupControlContainer_Popup);
			//
			// popupContainerControlIndexSetupFields
			//
			resources.ApplyResources(popupContainerControlIndexSetupFields, "popupContainerControlIndexSetupFields");
			popupContainerControlIndexSetupFields.Controls.Add(this.dragDropListIndexSetupFields);
			popupContainerControlIndexSetupFields.Name = "popupContainerControlIndexSetupFields";
			//
			// dragDropListIndexSetupFields
			//
			resources.ApplyResources(dragDropListIndexSetupFields, "dragDropListIndexSetupFields");

			dragDropListIndexSetupFields.Name = "dragDropListIndexSetupFields";
			dragDropListIndexSetupFields.SelectedIndex = -1;
			dragDropListIndexSetupFields.Tag = " ";

			//
			// redoMenu
			//
			this.redoMenu.CurrentIndex = -1;
			this.redoMenu.DefaultLabel = "Cancel";
			resources.ApplyResources(this.redoMenu, "redoMenu");
			this.redoMenu.MultipleItemsLabelFormat = "Redo {0} Actions";
			this.redoMenu.Name = "redoMenu";
			this.redoMenu.SingleItemLabel = "Redo 1 Action";
			//
			// barButtonItemRedo
			//
			barButtonItemRedo.ButtonStyle = BarButtonStyle.DropDown;
			resources.ApplyResources(barButtonItemRedo, "barButtonItemRedo");
			barButtonItemRedo.CategoryGuid = new System.Guid("f8b232ac-bcbb-4456-b303-92af96529377");
			barButtonItemRedo.DropDownControl = this.redoPopupControlContainer;
			barButtonItemRedo.Enabled = false;
			barButtonItemRedo.Id = 204;
			barButtonItemRedo.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.redo_16x16;
			barButtonItemRedo.ImageOptions.LargeImage = global::Galtarix.Eclipse.MainForm.Properties.Resources.redo_32x32;
			barButtonItemRedo.Name = "barButtonItemRedo";
			barButtonItemRedo.RibbonStyle = RibbonItemStyles.SmallWithoutText;
			//
			// barButtonItemProperties
			//
			resources.ApplyResources(barButtonItemProperties, "barButtonItemProperties");
			barButtonItemProperties.CategoryGuid = new System.Guid("f8b232ac-bcbb-4456-b303-92af96529377");
			barButtonItemProperties.Enabled = false;
			barButtonItemProperties.Id = 206;
			barButtonItemProperties.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.properties_16x16;
			barButtonItemProperties.ImageOptions.LargeImage = global::Galtarix.Eclipse.MainForm.Properties.Resources.properties_32x32;
			barButtonItemProperties.Name = "barButtonItemProperties";
			barButtonItemProperties.RibbonStyle = RibbonItemStyles.SmallWithoutText;
			barButtonItemProperties.Visibility = BarItemVisibility.OnlyInCustomizing;
			//
			// barButtonItemHelp
			//
			resources.ApplyResources(barButtonItemHelp, "barButtonItemHelp");
			barButtonItemHelp.CategoryGuid = new System.Guid("f8b232ac-bcbb-4456-b303-92af96529377");
			barButtonItemHelp.Enabled = false;
			barButtonItemHelp.Id = 207;
			barButtonItemHelp.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.Help16x16;
			barButtonItemHelp.ImageOptions.LargeImage = global::Galtarix.Eclipse.MainForm.Properties.Resources.help32x32;
			barButtonItemHelp.Name = "barButtonItemHelp";
			barButtonItemHelp.RibbonStyle = RibbonItemStyles.Large;
			//
			// barSubItemApplicationMenuOpen
			//
			resources.ApplyResources(barSubItemApplicationMenuOpen, "barSubItemApplicationMenuOpen");
			barSubItemApplicationMenuOpen.CategoryGuid = new System.Guid("10331b71-7a49-48e4-91e2-1b26f1ba9031");
			barSubItemApplicationMenuOpen.Id = 217;
			barSubItemApplicationMenuOpen.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.open_16x16;
			barSubItemApplicationMenuOpen.ImageOptions.LargeImage = global::Galtarix.Eclipse.MainForm.Properties.Resources.open_32x32;
			barSubItemApplicationMenuOpen.Name = "barSubItemApplicationMenuOpen";
			//
			// barButtonItemApplicationMenuExit
			//
			resources.ApplyResources(barButtonItemApplicationMenuExit, "barButtonItemApplicationMenuExit");
			barButtonItemApplicationMenuExit.CategoryGuid = new System.Guid("10331b71-7a49-48e4-91e2-1b26f1ba9031");
			barButtonItemApplicationMenuExit.Id = 235;
			barButtonItemApplicationMenuExit.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.exit_16x16;
			barButtonItemApplicationMenuExit.ImageOptions.LargeImage = global::Galtarix.Eclipse.MainForm.Properties.Resources.exit_32x32;
			barButtonItemApplicationMenuExit.Name = "barButtonItemApplicationMenuExit";
			//
			// barButtonGroupPaperOrientation
			//
			resources.ApplyResources(barButtonGroupPaperOrientation, "barButtonGroupPaperOrientation");
			barButtonGroupPaperOrientation.CategoryGuid = new System.Guid("1cf108f3-ff2e-4e49-9043-b7239f74d8a7");
			barButtonGroupPaperOrientation.Id = 236;
			barButtonGroupPaperOrientation.ItemLinks.Add(barButtonItemScanSettingsPortrait, "PO");
			barButtonGroupPaperOrientation.ItemLinks.Add(barButtonItemScanSettingsLandscape, "LA");
			barButtonGroupPaperOrientation.ItemLinks.Add(barButtonItemScanSettingsContinuousPaper, "CN");

			barButtonGroupPaperOrientation.Name = "barButtonGroupPaperOrientation";

			//
			// barButtonItemScanSettingsContinuousPaper
			//
			barButtonItemScanSettingsContinuousPaper.ButtonStyle = BarButtonStyle.Check;
			resources.ApplyResources(barButtonItemScanSettingsContinuousPaper, "barButtonItemScanSettingsContinuousPaper");

			barButtonItemScanSettingsContinuousPaper.Enabled = false;
			barButtonItemScanSettingsContinuousPaper.Id = 484;
			barButtonItemScanSettingsContinuousPaper.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.continuous_paper_16x16;
			barButtonItemScanSettingsContinuousPaper.Name = "barButtonItemScanSettingsContinuousPaper";
			barButtonItemScanSettingsContinuousPaper.Visibility = BarItemVisibility.OnlyInCustomizing;
			//
			// barButtonItemNewDocumentSmallButton
			//
			barButtonItemNewDocumentSmallButton.Alignment = BarItemLinkAlignment.Right;
			resources.ApplyResources(barButtonItemNewDocumentSmallButton, "barButtonItemNewDocumentSmallButton");
			barButtonItemNewDocumentSmallButton.CategoryGuid = new System.Guid("ffaf5443-3c63-4fca-b4f6-42bcac400e3d");
			barButtonItemNewDocumentSmallButton.Enabled = false;
			barButtonItemNewDocumentSmallButton.Id = 238;
			barButtonItemNewDocumentSmallButton.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.new_document_16x16;
			barButtonItemNewDocumentSmallButton.Name = "barButtonItemNewDocumentSmallButton";
			barButtonItemNewDocumentSmallButton.RibbonStyle = RibbonItemStyles.SmallWithoutText;
			//
			// barButtonItemViewModeZoomOnRectangle
			//
			barButtonItemViewModeZoomOnRectangle.Alignment = BarItemLinkAlignment.Right;
			barButtonItemViewModeZoomOnRectangle.AllowAllUp = true;
			barButtonItemViewModeZoomOnRectangle.ButtonStyle = BarButtonStyle.Check;
			resources.ApplyResources(barButtonItemViewModeZoomOnRectangle, "barButtonItemViewModeZoomOnRectangle");
			barButtonItemViewModeZoomOnRectangle.CategoryGuid = new System.Guid("28e5374c-aeba-458a-a856-770bbbda7022");
			barButtonItemViewModeZoomOnRectangle.GroupIndex = 991;
			barButtonItemViewModeZoomOnRectangle.Id = 239;
			barButtonItemViewModeZoomOnRectangle.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.zoom_on_rectangle_16x16;
			barButtonItemViewModeZoomOnRectangle.Name = "barButtonItemViewModeZoomOnRectangle";
			barButtonItemViewModeZoomOnRectangle.RibbonStyle = RibbonItemStyles.SmallWithoutText;
			//
			// barButtonItemViewModePan
			//
			barButtonItemViewModePan.Alignment = BarItemLinkAlignment.Right;
			barButtonItemViewModePan.AllowAllUp = true;
			barButtonItemViewModePan.ButtonStyle = BarButtonStyle.Check;
			resources.ApplyResources(barButtonItemViewModePan, "barButtonItemViewModePan");
			barButtonItemViewModePan.CategoryGuid = new System.Guid("28e5374c-aeba-458a-a856-770bbbda7022");
			barButtonItemViewModePan.GroupIndex = 991;
			barButtonItemViewModePan.Id = 240;
			barButtonItemViewModePan.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.pan_hand_16x16;
			barButtonItemViewModePan.Name = "barButtonItemViewModePan";
			barButtonItemViewModePan.RibbonStyle = RibbonItemStyles.SmallWithoutText;
			//
			// barButtonItemViewModeMagnifier
			//
			barButtonItemViewModeMagnifier.Alignment = BarItemLinkAlignment.Right;
			barButtonItemViewModeMagnifier.AllowAllUp = true;
			barButtonItemViewModeMagnifier.ButtonStyle = BarButtonStyle.Check;
			resources.ApplyResources(barButtonItemViewModeMagnifier, "barButtonItemViewModeMagnifier");
			barButtonItemViewModeMagnifier.CategoryGuid = new System.Guid("28e5374c-aeba-458a-a856-770bbbda7022");
			barButtonItemViewModeMagnifier.Enabled = false;
			barButtonItemViewModeMagnifier.GroupIndex = 991;
			barButtonItemViewModeMagnifier.Id = 241;
			barButtonItemViewModeMagnifier.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.magnifier_16x16;
			barButtonItemViewModeMagnifier.Name = "barButtonItemViewModeMagnifier";
			barButtonItemViewModeMagnifier.RibbonStyle = RibbonItemStyles.SmallWithoutText;
			barButtonItemViewModeMagnifier.Visibility = BarItemVisibility.OnlyInCustomizing;
			//
			// barButtonItemZoomModePageFit
			//
			barButtonItemZoomModePageFit.Alignment = BarItemLinkAlignment.Right;
			barButtonItemZoomModePageFit.AllowAllUp = true;
			barButtonItemZoomModePageFit.ButtonStyle = BarButtonStyle.Check;
			resources.ApplyResources(barButtonItemZoomModePageFit, "barButtonItemZoomModePageFit");
			barButtonItemZoomModePageFit.CategoryGuid = new System.Guid("28e5374c-aeba-458a-a856-770bbbda7022");
			barButtonItemZoomModePageFit.GroupIndex = 992;
			barButtonItemZoomModePageFit.Id = 242;
			barButtonItemZoomModePageFit.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.fit_page_32x32;
			barButtonItemZoomModePageFit.Name = "barButtonItemZoomModePageFit";
			barButtonItemZoomModePageFit.RibbonStyle = RibbonItemStyles.SmallWithoutText;
			//
			// barButtonItemZoomModeHorizontalFit
			//
			barButtonItemZoomModeHorizontalFit.Alignment = BarItemLinkAlignment.Right;
			barButtonItemZoomModeHorizontalFit.AllowAllUp = true;
			barButtonItemZoomModeHorizontalFit.ButtonStyle = BarButtonStyle.Check;
			resources.ApplyResources(barButtonItemZoomModeHorizontalFit, "barButtonItemZoomModeHorizontalFit");
			barButtonItemZoomModeHorizontalFit.CategoryGuid = new System.Guid("28e5374c-aeba-458a-a856-770bbbda7022");
			barButtonItemZoomModeHorizontalFit.GroupIndex = 992;
			barButtonItemZoomModeHorizontalFit.Id = 243;
			barButtonItemZoomModeHorizontalFit.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.fit_horizontal_16x16;
			barButtonItemZoomModeHorizontalFit.Name = "barButtonItemZoomModeHorizontalFit";
			barButtonItemZoomModeHorizontalFit.RibbonStyle = RibbonItemStyles.SmallWithoutText;
			//
			// barButtonItemZoomModeVerticalFit
			//
			barButtonItemZoomModeVerticalFit.Alignment = BarItemLinkAlignment.Right;
			barButtonItemZoomModeVerticalFit.AllowAllUp = true;
			barButtonItemZoomModeVerticalFit.ButtonStyle = BarButtonStyle.Check;
			resources.ApplyResources(barButtonItemZoomModeVerticalFit, "barButtonItemZoomModeVerticalFit");
			barButtonItemZoomModeVerticalFit.CategoryGuid = new System.Guid("28e5374c-aeba-458a-a856-770bbbda7022");
			barButtonItemZoomModeVerticalFit.GroupIndex = 992;
			barButtonItemZoomModeVerticalFit.Id = 244;
			barButtonItemZoomModeVerticalFit.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.fit_vertical_16x16;
			barButtonItemZoomModeVerticalFit.Name = "barButtonItemZoomModeVerticalFit";
			barButtonItemZoomModeVerticalFit.RibbonStyle = RibbonItemStyles.SmallWithoutText;
			//
			// barButtonItemZoomModeFullSize
			//
			barButtonItemZoomModeFullSize.Alignment = BarItemLinkAlignment.Right;
			barButtonItemZoomModeFullSize.AllowAllUp = true;
			barButtonItemZoomModeFullSize.ButtonStyle = BarButtonStyle.Check;
			resources.ApplyResources(barButtonItemZoomModeFullSize, "barButtonItemZoomModeFullSize");
			barButtonItemZoomModeFullSize.CategoryGuid = new System.Guid("28e5374c-aeba-458a-a856-770bbbda7022");
			barButtonItemZoomModeFullSize.GroupIndex = 992;
			barButtonItemZoomModeFullSize.Id = 245;
			barButtonItemZoomModeFullSize.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources._100_display_16x16;
			barButtonItemZoomModeFullSize.Name = "barButtonItemZoomModeFullSize";
			barButtonItemZoomModeFullSize.RibbonStyle = RibbonItemStyles.SmallWithoutText;
			//
			// barButtonItemViewerModeCompactThumbnail
			//
			barButtonItemViewerModeCompactThumbnail.Alignment = BarItemLinkAlignment.Right;
			barButtonItemViewerModeCompactThumbnail.AllowAllUp = true;
			barButtonItemViewerModeCompactThumbnail.ButtonStyle = BarButtonStyle.Check;
			resources.ApplyResources(barButtonItemViewerModeCompactThumbnail, "barButtonItemViewerModeCompactThumbnail");
			barButtonItemViewerModeCompactThumbnail.CategoryGuid = new System.Guid("28e5374c-aeba-458a-a856-770bbbda7022");
		}


		#endregion
	}
}
