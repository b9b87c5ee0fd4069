/*
 * Configures ribbon, status-bar and correction items, binding each editor item to its repository
 * editor, range and default value.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraBars.Ribbon;
using Galtarix.VRS.UI.Common.Tools;

namespace Galtarix.Eclipse.MainForm
{
    public partial class MainForm : RibbonForm, Galtarix.Eclipse.EclipseTools.IRibbonForm, IMainForm, IMessageFilter
    {
        /// <summary>
        /// In the decimal arrays the last int holds sign and scale: -2147483648 negates the value,
        /// so 100 becomes -100, and 131072 sets scale 2, so 1 becomes an increment of 0.01.
        /// </summary>
        private void InitializeComponentPart8()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(MainForm));

            this.barButtonItemViewerModeCompactThumbnail.GroupIndex = 993;
            this.barButtonItemViewerModeCompactThumbnail.Id = 246;
            this.barButtonItemViewerModeCompactThumbnail.ImageOptions.Image = ((System.Drawing.Image)(Galtarix.Eclipse.MainForm.Properties.Resources.compact_view_16x16));
            this.barButtonItemViewerModeCompactThumbnail.Name = "barButtonItemViewerModeCompactThumbnail";
            this.barButtonItemViewerModeCompactThumbnail.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText;
            this.barButtonItemViewerModeThumbnail.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.barButtonItemViewerModeThumbnail.AllowAllUp = true;
            this.barButtonItemViewerModeThumbnail.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            resources.ApplyResources(this.barButtonItemViewerModeThumbnail, "barButtonItemViewerModeThumbnail");
            this.barButtonItemViewerModeThumbnail.CategoryGuid = new System.Guid("28e5374c-aeba-458a-a856-770bbbda7022");
            this.barButtonItemViewerModeThumbnail.GroupIndex = 993;
            this.barButtonItemViewerModeThumbnail.Id = 247;
            this.barButtonItemViewerModeThumbnail.ImageOptions.Image = ((System.Drawing.Image)(Galtarix.Eclipse.MainForm.Properties.Resources.view_thumbnails_16x16));
            this.barButtonItemViewerModeThumbnail.Name = "barButtonItemViewerModeThumbnail";
            this.barButtonItemViewerModeThumbnail.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText;
            this.barButtonItemViewerModeSingleImage.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.barButtonItemViewerModeSingleImage.AllowAllUp = true;
            this.barButtonItemViewerModeSingleImage.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            resources.ApplyResources(this.barButtonItemViewerModeSingleImage, "barButtonItemViewerModeSingleImage");
            this.barButtonItemViewerModeSingleImage.CategoryGuid = new System.Guid("28e5374c-aeba-458a-a856-770bbbda7022");
            this.barButtonItemViewerModeSingleImage.GroupIndex = 993;
            this.barButtonItemViewerModeSingleImage.Id = 248;
            this.barButtonItemViewerModeSingleImage.ImageOptions.Image = ((System.Drawing.Image)(Galtarix.Eclipse.MainForm.Properties.Resources.view_one_image_16x16));
            this.barButtonItemViewerModeSingleImage.Name = "barButtonItemViewerModeSingleImage";
            this.barButtonItemViewerModeSingleImage.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText;
            this.barButtonItemViewerModeDualImage.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.barButtonItemViewerModeDualImage.AllowAllUp = true;
            this.barButtonItemViewerModeDualImage.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            resources.ApplyResources(this.barButtonItemViewerModeDualImage, "barButtonItemViewerModeDualImage");
            this.barButtonItemViewerModeDualImage.CategoryGuid = new System.Guid("28e5374c-aeba-458a-a856-770bbbda7022");
            this.barButtonItemViewerModeDualImage.Enabled = false;
            this.barButtonItemViewerModeDualImage.GroupIndex = 993;
            this.barButtonItemViewerModeDualImage.Id = 249;
            this.barButtonItemViewerModeDualImage.ImageOptions.Image = ((System.Drawing.Image)(Galtarix.Eclipse.MainForm.Properties.Resources.view_two_images_16x16));
            this.barButtonItemViewerModeDualImage.Name = "barButtonItemViewerModeDualImage";
            this.barButtonItemViewerModeDualImage.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText;
            this.barButtonItemViewerModeDualImage.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            this.barButtonItemViewerModeVRS.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.barButtonItemViewerModeVRS.AllowAllUp = true;
            this.barButtonItemViewerModeVRS.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            resources.ApplyResources(this.barButtonItemViewerModeVRS, "barButtonItemViewerModeVRS");
            this.barButtonItemViewerModeVRS.CategoryGuid = new System.Guid("28e5374c-aeba-458a-a856-770bbbda7022");
            this.barButtonItemViewerModeVRS.GroupIndex = 993;
            this.barButtonItemViewerModeVRS.Id = 250;
            this.barButtonItemViewerModeVRS.ImageOptions.Image = ((System.Drawing.Image)(Galtarix.Eclipse.MainForm.Properties.Resources.vrs_16x16));
            this.barButtonItemViewerModeVRS.Name = "barButtonItemViewerModeVRS";
            this.barButtonItemViewerModeVRS.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText;
            this.barButtonItemViewerModeVRS.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            this.barStaticItemStatusBarAutoStatusText.CategoryGuid = new System.Guid("28e5374c-aeba-458a-a856-770bbbda7022");
            resources.ApplyResources(this.barStaticItemStatusBarAutoStatusText, "barStaticItemStatusBarAutoStatusText");
            this.barStaticItemStatusBarAutoStatusText.Id = 251;
            this.barStaticItemStatusBarAutoStatusText.Name = "barStaticItemStatusBarAutoStatusText";
            this.barStaticItemStatusBarOperation.CategoryGuid = new System.Guid("28e5374c-aeba-458a-a856-770bbbda7022");
            resources.ApplyResources(this.barStaticItemStatusBarOperation, "barStaticItemStatusBarOperation");
            this.barStaticItemStatusBarOperation.Id = 252;
            this.barStaticItemStatusBarOperation.Name = "barStaticItemStatusBarOperation";
            this.barStaticItemDocumentCount.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.barStaticItemDocumentCount.CategoryGuid = new System.Guid("28e5374c-aeba-458a-a856-770bbbda7022");
            resources.ApplyResources(this.barStaticItemDocumentCount, "barStaticItemDocumentCount");
            this.barStaticItemDocumentCount.Id = 253;
            this.barStaticItemDocumentCount.Name = "barStaticItemDocumentCount";
            this.barStaticItemTotalImageCount.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.barStaticItemTotalImageCount.CategoryGuid = new System.Guid("28e5374c-aeba-458a-a856-770bbbda7022");
            resources.ApplyResources(this.barStaticItemTotalImageCount, "barStaticItemTotalImageCount");
            this.barStaticItemTotalImageCount.Id = 254;
            this.barStaticItemTotalImageCount.Name = "barStaticItemTotalImageCount";
            this.barStaticItemTrappedImageCount.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.barStaticItemTrappedImageCount.CategoryGuid = new System.Guid("28e5374c-aeba-458a-a856-770bbbda7022");
            resources.ApplyResources(this.barStaticItemTrappedImageCount, "barStaticItemTrappedImageCount");
            this.barStaticItemTrappedImageCount.Id = 255;
            this.barStaticItemTrappedImageCount.Name = "barStaticItemTrappedImageCount";
            this.barStaticItemTrappedImageCount.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            this.barEditItemStatusBarOperationProgress.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.barEditItemStatusBarOperationProgress.CategoryGuid = new System.Guid("28e5374c-aeba-458a-a856-770bbbda7022");
            this.barEditItemStatusBarOperationProgress.Edit = this.repositoryItemProgressBar1;
            this.barEditItemStatusBarOperationProgress.EditValue = 30;
            resources.ApplyResources(this.barEditItemStatusBarOperationProgress, "barEditItemStatusBarOperationProgress");
            this.barEditItemStatusBarOperationProgress.Id = 259;
            this.barEditItemStatusBarOperationProgress.Name = "barEditItemStatusBarOperationProgress";
            this.barEditItemStatusBarOperationProgress.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText;
            this.repositoryItemProgressBar1.Name = "repositoryItemProgressBar1";

            resources.ApplyResources(this.barEditItemCurrentScanProfile, "barEditItemCurrentScanProfile");
            this.barEditItemCurrentScanProfile.CategoryGuid = new System.Guid("8a91dccc-a24e-4f67-ab89-fdd5c8d94a1e");
            this.barEditItemCurrentScanProfile.Edit = this.repositoryItemComboBoxCurrentScanProfile;
            this.barEditItemCurrentScanProfile.Id = 264;
            this.barEditItemCurrentScanProfile.Name = "barEditItemCurrentScanProfile";
            resources.ApplyResources(this.repositoryItemComboBoxCurrentScanProfile, "repositoryItemComboBoxCurrentScanProfile");
            this.repositoryItemComboBoxCurrentScanProfile.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemComboBoxCurrentScanProfile.Buttons"))))});
            this.repositoryItemComboBoxCurrentScanProfile.DropDownRows = 25;
            this.repositoryItemComboBoxCurrentScanProfile.Items.AddRange(new object[] {
            resources.GetString("repositoryItemComboBoxCurrentScanProfile.Items")});
            this.repositoryItemComboBoxCurrentScanProfile.Name = "repositoryItemComboBoxCurrentScanProfile";
            this.repositoryItemComboBoxCurrentScanProfile.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;

            resources.ApplyResources(this.barStaticItemVRSScanAdvancedClarity, "barStaticItemVRSScanAdvancedClarity");
            this.barStaticItemVRSScanAdvancedClarity.CategoryGuid = new System.Guid("036f1e77-9496-44f0-a982-29c864f7bf4b");
            this.barStaticItemVRSScanAdvancedClarity.Enabled = false;
            this.barStaticItemVRSScanAdvancedClarity.Id = 274;
            this.barStaticItemVRSScanAdvancedClarity.Name = "barStaticItemVRSScanAdvancedClarity";

            resources.ApplyResources(this.barButtonGroup2, "barButtonGroup2");
            this.barButtonGroup2.CategoryGuid = new System.Guid("036f1e77-9496-44f0-a982-29c864f7bf4b");
            this.barButtonGroup2.Id = 277;
            this.barButtonGroup2.Name = "barButtonGroup2";

            this.barEditItemTrackBarVRSCorrectionsBrightness.CategoryGuid = new System.Guid("ac44b2e8-e472-4f4f-8da1-11141990311a");
            this.barEditItemTrackBarVRSCorrectionsBrightness.Edit = this.repositoryItemTrackBar1;
            this.barEditItemTrackBarVRSCorrectionsBrightness.EditHeight = 22;
            this.barEditItemTrackBarVRSCorrectionsBrightness.EditValue = 50;
            resources.ApplyResources(this.barEditItemTrackBarVRSCorrectionsBrightness, "barEditItemTrackBarVRSCorrectionsBrightness");
            this.barEditItemTrackBarVRSCorrectionsBrightness.Enabled = false;
            this.barEditItemTrackBarVRSCorrectionsBrightness.Id = 278;
            this.barEditItemTrackBarVRSCorrectionsBrightness.ImageOptions.Image = ((System.Drawing.Image)(Galtarix.Eclipse.MainForm.Properties.Resources.brightness_16x16));
            this.barEditItemTrackBarVRSCorrectionsBrightness.Name = "barEditItemTrackBarVRSCorrectionsBrightness";

            this.repositoryItemTrackBar1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.repositoryItemTrackBar1.Maximum = 100;
            this.repositoryItemTrackBar1.Name = "repositoryItemTrackBar1";
            this.repositoryItemTrackBar1.TickFrequency = 10;
            this.barEditItemTrackBarVRSCorrectionsContrast.CategoryGuid = new System.Guid("ac44b2e8-e472-4f4f-8da1-11141990311a");
            this.barEditItemTrackBarVRSCorrectionsContrast.Edit = this.repositoryItemTrackBar2;
            this.barEditItemTrackBarVRSCorrectionsContrast.EditHeight = 22;
            this.barEditItemTrackBarVRSCorrectionsContrast.EditValue = 50;
            resources.ApplyResources(this.barEditItemTrackBarVRSCorrectionsContrast, "barEditItemTrackBarVRSCorrectionsContrast");
            this.barEditItemTrackBarVRSCorrectionsContrast.Enabled = false;
            this.barEditItemTrackBarVRSCorrectionsContrast.Id = 279;
            this.barEditItemTrackBarVRSCorrectionsContrast.ImageOptions.Image = ((System.Drawing.Image)(Galtarix.Eclipse.MainForm.Properties.Resources.contrast_16x16));
            this.barEditItemTrackBarVRSCorrectionsContrast.Name = "barEditItemTrackBarVRSCorrectionsContrast";
            this.repositoryItemTrackBar2.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.repositoryItemTrackBar2.Maximum = 100;
            this.repositoryItemTrackBar2.Name = "repositoryItemTrackBar2";
            this.repositoryItemTrackBar2.TickFrequency = 10;
            this.barEditItemTrackBarVRSCorrectionsGamma.CategoryGuid = new System.Guid("ac44b2e8-e472-4f4f-8da1-11141990311a");
            this.barEditItemTrackBarVRSCorrectionsGamma.Edit = this.repositoryItemTrackBar3;
            this.barEditItemTrackBarVRSCorrectionsGamma.EditHeight = 22;
            resources.ApplyResources(this.barEditItemTrackBarVRSCorrectionsGamma, "barEditItemTrackBarVRSCorrectionsGamma");
            this.barEditItemTrackBarVRSCorrectionsGamma.Enabled = false;
            this.barEditItemTrackBarVRSCorrectionsGamma.Id = 280;
            this.barEditItemTrackBarVRSCorrectionsGamma.ImageOptions.Image = ((System.Drawing.Image)(Galtarix.Eclipse.MainForm.Properties.Resources.gamma_16x16));
            this.barEditItemTrackBarVRSCorrectionsGamma.Name = "barEditItemTrackBarVRSCorrectionsGamma";
            this.repositoryItemTrackBar3.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.repositoryItemTrackBar3.Maximum = 100;
            this.repositoryItemTrackBar3.Minimum = -100;
            this.repositoryItemTrackBar3.Name = "repositoryItemTrackBar3";
            this.repositoryItemTrackBar3.TickFrequency = 20;

            this.barEditItemSpinEditVRSCorrectionsBrightness.CategoryGuid = new System.Guid("ac44b2e8-e472-4f4f-8da1-11141990311a");
            this.barEditItemSpinEditVRSCorrectionsBrightness.Edit = this.repositoryItemSpinEdit1;
            this.barEditItemSpinEditVRSCorrectionsBrightness.EditValue = 50;
            resources.ApplyResources(this.barEditItemSpinEditVRSCorrectionsBrightness, "barEditItemSpinEditVRSCorrectionsBrightness");
            this.barEditItemSpinEditVRSCorrectionsBrightness.Enabled = false;
            this.barEditItemSpinEditVRSCorrectionsBrightness.Id = 281;
            this.barEditItemSpinEditVRSCorrectionsBrightness.Name = "barEditItemSpinEditVRSCorrectionsBrightness";
            resources.ApplyResources(this.repositoryItemSpinEdit1, "repositoryItemSpinEdit1");
            this.repositoryItemSpinEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.repositoryItemSpinEdit1.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.repositoryItemSpinEdit1.IsFloatValue = false;
            this.repositoryItemSpinEdit1.Mask.EditMask = resources.GetString("repositoryItemSpinEdit1.Mask.EditMask");
            this.repositoryItemSpinEdit1.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("repositoryItemSpinEdit1.Mask.MaskType")));
            this.repositoryItemSpinEdit1.Mask.ShowPlaceHolders = ((bool)(resources.GetObject("repositoryItemSpinEdit1.Mask.ShowPlaceHolders")));
            this.repositoryItemSpinEdit1.MaxLength = 3;
            this.repositoryItemSpinEdit1.MaxValue = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.repositoryItemSpinEdit1.Name = "repositoryItemSpinEdit1";

            this.barEditItemSpinEditVRSCorrectionsContrast.CategoryGuid = new System.Guid("ac44b2e8-e472-4f4f-8da1-11141990311a");
            this.barEditItemSpinEditVRSCorrectionsContrast.Edit = this.repositoryItemSpinEdit2;
            this.barEditItemSpinEditVRSCorrectionsContrast.EditValue = 50;
            resources.ApplyResources(this.barEditItemSpinEditVRSCorrectionsContrast, "barEditItemSpinEditVRSCorrectionsContrast");
            this.barEditItemSpinEditVRSCorrectionsContrast.Enabled = false;
            this.barEditItemSpinEditVRSCorrectionsContrast.Id = 282;
            this.barEditItemSpinEditVRSCorrectionsContrast.Name = "barEditItemSpinEditVRSCorrectionsContrast";
            resources.ApplyResources(this.repositoryItemSpinEdit2, "repositoryItemSpinEdit2");
            this.repositoryItemSpinEdit2.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.repositoryItemSpinEdit2.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.repositoryItemSpinEdit2.IsFloatValue = false;
            this.repositoryItemSpinEdit2.Mask.EditMask = resources.GetString("repositoryItemSpinEdit2.Mask.EditMask");
            this.repositoryItemSpinEdit2.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("repositoryItemSpinEdit2.Mask.MaskType")));
            this.repositoryItemSpinEdit2.Mask.ShowPlaceHolders = ((bool)(resources.GetObject("repositoryItemSpinEdit2.Mask.ShowPlaceHolders")));
            this.repositoryItemSpinEdit2.MaxLength = 3;
            this.repositoryItemSpinEdit2.MaxValue = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.repositoryItemSpinEdit2.Name = "repositoryItemSpinEdit2";

            this.barEditItemSpinEditVRSCorrectionsGamma.CategoryGuid = new System.Guid("ac44b2e8-e472-4f4f-8da1-11141990311a");
            this.barEditItemSpinEditVRSCorrectionsGamma.Edit = this.repositoryItemSpinEdit3;
            this.barEditItemSpinEditVRSCorrectionsGamma.EditValue = 0;
            resources.ApplyResources(this.barEditItemSpinEditVRSCorrectionsGamma, "barEditItemSpinEditVRSCorrectionsGamma");
            this.barEditItemSpinEditVRSCorrectionsGamma.Enabled = false;
            this.barEditItemSpinEditVRSCorrectionsGamma.Id = 283;
            this.barEditItemSpinEditVRSCorrectionsGamma.Name = "barEditItemSpinEditVRSCorrectionsGamma";
            resources.ApplyResources(this.repositoryItemSpinEdit3, "repositoryItemSpinEdit3");
            this.repositoryItemSpinEdit3.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.repositoryItemSpinEdit3.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.repositoryItemSpinEdit3.IsFloatValue = false;
            this.repositoryItemSpinEdit3.Mask.EditMask = resources.GetString("repositoryItemSpinEdit3.Mask.EditMask");
            this.repositoryItemSpinEdit3.MaxLength = 3;
            this.repositoryItemSpinEdit3.MaxValue = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.repositoryItemSpinEdit3.MinValue = new decimal(new int[] {
            100,
            0,
            0,
            -2147483648});
            this.repositoryItemSpinEdit3.Name = "repositoryItemSpinEdit3";

            this.barEditItemCheckEditVRSCorrectionsAdvancedBrightness.CategoryGuid = new System.Guid("ac44b2e8-e472-4f4f-8da1-11141990311a");
            this.barEditItemCheckEditVRSCorrectionsAdvancedBrightness.Edit = this.repositoryItemCheckEdit1;
            this.barEditItemCheckEditVRSCorrectionsAdvancedBrightness.EditValue = true;
            resources.ApplyResources(this.barEditItemCheckEditVRSCorrectionsAdvancedBrightness, "barEditItemCheckEditVRSCorrectionsAdvancedBrightness");
            this.barEditItemCheckEditVRSCorrectionsAdvancedBrightness.Enabled = false;
            this.barEditItemCheckEditVRSCorrectionsAdvancedBrightness.Id = 284;
            this.barEditItemCheckEditVRSCorrectionsAdvancedBrightness.Name = "barEditItemCheckEditVRSCorrectionsAdvancedBrightness";
            resources.ApplyResources(this.repositoryItemCheckEdit1, "repositoryItemCheckEdit1");
            this.repositoryItemCheckEdit1.Name = "repositoryItemCheckEdit1";
            this.barEditItemCheckEditVRSCorrectionsAdvancedContrast.CategoryGuid = new System.Guid("ac44b2e8-e472-4f4f-8da1-11141990311a");
            this.barEditItemCheckEditVRSCorrectionsAdvancedContrast.Edit = this.repositoryItemCheckEdit2;
            resources.ApplyResources(this.barEditItemCheckEditVRSCorrectionsAdvancedContrast, "barEditItemCheckEditVRSCorrectionsAdvancedContrast");
            this.barEditItemCheckEditVRSCorrectionsAdvancedContrast.Enabled = false;
            this.barEditItemCheckEditVRSCorrectionsAdvancedContrast.Id = 285;
            this.barEditItemCheckEditVRSCorrectionsAdvancedContrast.Name = "barEditItemCheckEditVRSCorrectionsAdvancedContrast";
            resources.ApplyResources(this.repositoryItemCheckEdit2, "repositoryItemCheckEdit2");
            this.repositoryItemCheckEdit2.Name = "repositoryItemCheckEdit2";
            resources.ApplyResources(this.barEditItemTrackBarVRSCorrectionsAdvancedContrast, "barEditItemTrackBarVRSCorrectionsAdvancedContrast");
            this.barEditItemTrackBarVRSCorrectionsAdvancedContrast.CategoryGuid = new System.Guid("ac44b2e8-e472-4f4f-8da1-11141990311a");
            this.barEditItemTrackBarVRSCorrectionsAdvancedContrast.Edit = this.repositoryItemTrackBar4;
            this.barEditItemTrackBarVRSCorrectionsAdvancedContrast.EditHeight = 22;
            this.barEditItemTrackBarVRSCorrectionsAdvancedContrast.EditValue = 3;
            this.barEditItemTrackBarVRSCorrectionsAdvancedContrast.Enabled = false;
            this.barEditItemTrackBarVRSCorrectionsAdvancedContrast.Id = 286;
            this.barEditItemTrackBarVRSCorrectionsAdvancedContrast.Name = "barEditItemTrackBarVRSCorrectionsAdvancedContrast";
            this.repositoryItemTrackBar4.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.repositoryItemTrackBar4.Maximum = 5;
            this.repositoryItemTrackBar4.Minimum = 1;
            this.repositoryItemTrackBar4.Name = "repositoryItemTrackBar4";

            resources.ApplyResources(this.barEditItemTrackBarVRSCorrectionsThickness, "barEditItemTrackBarVRSCorrectionsThickness");
            this.barEditItemTrackBarVRSCorrectionsThickness.CategoryGuid = new System.Guid("ac44b2e8-e472-4f4f-8da1-11141990311a");
            this.barEditItemTrackBarVRSCorrectionsThickness.Edit = this.repositoryItemTrackBar5;
            this.barEditItemTrackBarVRSCorrectionsThickness.EditHeight = 22;
            this.barEditItemTrackBarVRSCorrectionsThickness.EditValue = 5;
            this.barEditItemTrackBarVRSCorrectionsThickness.Enabled = false;
            this.barEditItemTrackBarVRSCorrectionsThickness.Id = 287;
            this.barEditItemTrackBarVRSCorrectionsThickness.ImageOptions.Image = ((System.Drawing.Image)(Galtarix.Eclipse.MainForm.Properties.Resources.thin_16x16));
            this.barEditItemTrackBarVRSCorrectionsThickness.Name = "barEditItemTrackBarVRSCorrectionsThickness";
            this.repositoryItemTrackBar5.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.repositoryItemTrackBar5.LargeChange = 1;
            this.repositoryItemTrackBar5.Maximum = 9;
            this.repositoryItemTrackBar5.Name = "repositoryItemTrackBar5";
            resources.ApplyResources(this.barEditItemTrackBarVRSCorrectionsDeSpeckle, "barEditItemTrackBarVRSCorrectionsDeSpeckle");
            this.barEditItemTrackBarVRSCorrectionsDeSpeckle.CategoryGuid = new System.Guid("ac44b2e8-e472-4f4f-8da1-11141990311a");
            this.barEditItemTrackBarVRSCorrectionsDeSpeckle.Edit = this.repositoryItemTrackBar6;
            this.barEditItemTrackBarVRSCorrectionsDeSpeckle.EditHeight = 22;
            this.barEditItemTrackBarVRSCorrectionsDeSpeckle.Enabled = false;
            this.barEditItemTrackBarVRSCorrectionsDeSpeckle.Id = 288;
            this.barEditItemTrackBarVRSCorrectionsDeSpeckle.ImageOptions.Image = ((System.Drawing.Image)(Galtarix.Eclipse.MainForm.Properties.Resources.blank_sensitivity4_16x16));
            this.barEditItemTrackBarVRSCorrectionsDeSpeckle.Name = "barEditItemTrackBarVRSCorrectionsDeSpeckle";
            this.repositoryItemTrackBar6.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.repositoryItemTrackBar6.Maximum = 32;
            this.repositoryItemTrackBar6.Name = "repositoryItemTrackBar6";
            this.repositoryItemTrackBar6.TickFrequency = 2;
            this.barStaticItemVRSScanThick.CategoryGuid = new System.Guid("036f1e77-9496-44f0-a982-29c864f7bf4b");
            resources.ApplyResources(this.barStaticItemVRSScanThick, "barStaticItemVRSScanThick");
            this.barStaticItemVRSScanThick.Enabled = false;
            this.barStaticItemVRSScanThick.Id = 289;
            this.barStaticItemVRSScanThick.ImageOptions.Image = ((System.Drawing.Image)(Galtarix.Eclipse.MainForm.Properties.Resources.thick_16x16));
            this.barStaticItemVRSScanThick.Name = "barStaticItemVRSScanThick";
            this.barStaticItemVRSScanThick.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.barStaticItemVRSScanDeSpeckle.CategoryGuid = new System.Guid("036f1e77-9496-44f0-a982-29c864f7bf4b");
            this.barStaticItemVRSScanDeSpeckle.Enabled = false;
            this.barStaticItemVRSScanDeSpeckle.Id = 290;
            this.barStaticItemVRSScanDeSpeckle.ImageOptions.Image = ((System.Drawing.Image)(Galtarix.Eclipse.MainForm.Properties.Resources.blank_sensitivity1_16x16));
            this.barStaticItemVRSScanDeSpeckle.Name = "barStaticItemVRSScanDeSpeckle";
            this.barStaticItemVRSScanDeSpeckle.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.barButtonItemVRSCorrectionsDeskew.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.CheckDropDown;
            resources.ApplyResources(this.barButtonItemVRSCorrectionsDeskew, "barButtonItemVRSCorrectionsDeskew");
            this.barButtonItemVRSCorrectionsDeskew.CategoryGuid = new System.Guid("ac44b2e8-e472-4f4f-8da1-11141990311a");
            this.barButtonItemVRSCorrectionsDeskew.DropDownControl = this.menuVRSCorrectionsDeskew;
            this.barButtonItemVRSCorrectionsDeskew.Enabled = false;
            this.barButtonItemVRSCorrectionsDeskew.Id = 291;
            this.barButtonItemVRSCorrectionsDeskew.ImageOptions.Image = ((System.Drawing.Image)(Galtarix.Eclipse.MainForm.Properties.Resources.deskew_16x16));
            this.barButtonItemVRSCorrectionsDeskew.ImageOptions.LargeImage = ((System.Drawing.Image)(Galtarix.Eclipse.MainForm.Properties.Resources.deskew_32x32));
            this.barButtonItemVRSCorrectionsDeskew.Name = "barButtonItemVRSCorrectionsDeskew";
            this.menuVRSCorrectionsDeskew.ItemLinks.Add(this.barButtonItemVRSCorrectionsDeskewEdges, "E");
            this.menuVRSCorrectionsDeskew.ItemLinks.Add(this.barButtonItemVRSCorrectionsDeskewContent, "C");
            this.menuVRSCorrectionsDeskew.MenuDrawMode = DevExpress.XtraBars.MenuDrawMode.LargeImagesText;
            this.menuVRSCorrectionsDeskew.Name = "menuVRSCorrectionsDeskew";
            this.menuVRSCorrectionsDeskew.Ribbon = this.ribbonControlMain;
            this.barButtonItemVRSCorrectionsDeskewEdges.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            resources.ApplyResources(this.barButtonItemVRSCorrectionsDeskewEdges, "barButtonItemVRSCorrectionsDeskewEdges");
            this.barButtonItemVRSCorrectionsDeskewEdges.CloseSubMenuOnClickMode = DevExpress.Utils.DefaultBoolean.False;
            this.barButtonItemVRSCorrectionsDeskewEdges.Enabled = false;
            this.barButtonItemVRSCorrectionsDeskewEdges.Id = 675;
            this.barButtonItemVRSCorrectionsDeskewEdges.ImageOptions.Image = ((System.Drawing.Image)(Galtarix.Eclipse.MainForm.Properties.Resources.deskew_32x32));
            this.barButtonItemVRSCorrectionsDeskewEdges.ImageOptions.LargeImage = ((System.Drawing.Image)(Galtarix.Eclipse.MainForm.Properties.Resources.deskew_32x32));
            this.barButtonItemVRSCorrectionsDeskewEdges.Name = "barButtonItemVRSCorrectionsDeskewEdges";
            this.barButtonItemVRSCorrectionsDeskewEdges.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.barButtonItemVRSCorrectionsDeskewContent.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            resources.ApplyResources(this.barButtonItemVRSCorrectionsDeskewContent, "barButtonItemVRSCorrectionsDeskewContent");
            this.barButtonItemVRSCorrectionsDeskewContent.CloseSubMenuOnClickMode = DevExpress.Utils.DefaultBoolean.False;
            this.barButtonItemVRSCorrectionsDeskewContent.Enabled = false;
            this.barButtonItemVRSCorrectionsDeskewContent.Id = 676;
            this.barButtonItemVRSCorrectionsDeskewContent.ImageOptions.Image = ((System.Drawing.Image)(Galtarix.Eclipse.MainForm.Properties.Resources.deskew_by_content_32x32));
            this.barButtonItemVRSCorrectionsDeskewContent.ImageOptions.LargeImage = ((System.Drawing.Image)(Galtarix.Eclipse.MainForm.Properties.Resources.deskew_by_content_32x32));
            this.barButtonItemVRSCorrectionsDeskewContent.Name = "barButtonItemVRSCorrectionsDeskewContent";
            this.barButtonItemVRSCorrectionsDeskewContent.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.barButtonItemVRSCorrectionsAutoCrop.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            resources.ApplyResources(this.barButtonItemVRSCorrectionsAutoCrop, "barButtonItemVRSCorrectionsAutoCrop");
            this.barButtonItemVRSCorrectionsAutoCrop.CategoryGuid = new System.Guid("ac44b2e8-e472-4f4f-8da1-11141990311a");
            this.barButtonItemVRSCorrectionsAutoCrop.Enabled = false;
            this.barButtonItemVRSCorrectionsAutoCrop.Id = 292;
            this.barButtonItemVRSCorrectionsAutoCrop.ImageOptions.Image = ((System.Drawing.Image)(Galtarix.Eclipse.MainForm.Properties.Resources.auto_crop_16x16));
            this.barButtonItemVRSCorrectionsAutoCrop.ImageOptions.LargeImage = ((System.Drawing.Image)(Galtarix.Eclipse.MainForm.Properties.Resources.auto_crop_32x32));
            this.barButtonItemVRSCorrectionsAutoCrop.Name = "barButtonItemVRSCorrectionsAutoCrop";
            this.barButtonItemVRSCorrectionsEdgeCleanup.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            resources.ApplyResources(this.barButtonItemVRSCorrectionsEdgeCleanup, "barButtonItemVRSCorrectionsEdgeCleanup");
            this.barButtonItemVRSCorrectionsEdgeCleanup.CategoryGuid = new System.Guid("ac44b2e8-e472-4f4f-8da1-11141990311a");
            this.barButtonItemVRSCorrectionsEdgeCleanup.Enabled = false;
            this.barButtonItemVRSCorrectionsEdgeCleanup.Id = 293;
            this.barButtonItemVRSCorrectionsEdgeCleanup.ImageOptions.Image = ((System.Drawing.Image)(Galtarix.Eclipse.MainForm.Properties.Resources.edge_cleanup_16x16));
            this.barButtonItemVRSCorrectionsEdgeCleanup.ImageOptions.LargeImage = ((System.Drawing.Image)(Galtarix.Eclipse.MainForm.Properties.Resources.edge_cleanup_32x32));
            this.barButtonItemVRSCorrectionsEdgeCleanup.Name = "barButtonItemVRSCorrectionsEdgeCleanup";
            resources.ApplyResources(this.barEditItemTrackBarVRSRotateFullDegrees, "barEditItemTrackBarVRSRotateFullDegrees");
            this.barEditItemTrackBarVRSRotateFullDegrees.CategoryGuid = new System.Guid("036f1e77-9496-44f0-a982-29c864f7bf4b");
            this.barEditItemTrackBarVRSRotateFullDegrees.Edit = this.repositoryItemTrackBar7;
            this.barEditItemTrackBarVRSRotateFullDegrees.EditHeight = 22;
            this.barEditItemTrackBarVRSRotateFullDegrees.Id = 294;
            this.barEditItemTrackBarVRSRotateFullDegrees.Name = "barEditItemTrackBarVRSRotateFullDegrees";
            this.repositoryItemTrackBar7.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.repositoryItemTrackBar7.Maximum = 45;
            this.repositoryItemTrackBar7.Minimum = -45;
            this.repositoryItemTrackBar7.Name = "repositoryItemTrackBar7";
            this.repositoryItemTrackBar7.TickFrequency = 10;
            resources.ApplyResources(this.barEditItemTrackBarVRSRotateTenthsofDegrees, "barEditItemTrackBarVRSRotateTenthsofDegrees");
            this.barEditItemTrackBarVRSRotateTenthsofDegrees.CategoryGuid = new System.Guid("036f1e77-9496-44f0-a982-29c864f7bf4b");
            this.barEditItemTrackBarVRSRotateTenthsofDegrees.Edit = this.repositoryItemTrackBar8;
            this.barEditItemTrackBarVRSRotateTenthsofDegrees.EditHeight = 22;
            this.barEditItemTrackBarVRSRotateTenthsofDegrees.Id = 295;
            this.barEditItemTrackBarVRSRotateTenthsofDegrees.Name = "barEditItemTrackBarVRSRotateTenthsofDegrees";
            this.repositoryItemTrackBar8.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.repositoryItemTrackBar8.Maximum = 100;
            this.repositoryItemTrackBar8.Minimum = -100;
            this.repositoryItemTrackBar8.Name = "repositoryItemTrackBar8";
            this.repositoryItemTrackBar8.TickFrequency = 5;

            resources.ApplyResources(this.barEditItemSpinEditVRSAngle, "barEditItemSpinEditVRSAngle");
            this.barEditItemSpinEditVRSAngle.CategoryGuid = new System.Guid("036f1e77-9496-44f0-a982-29c864f7bf4b");
            this.barEditItemSpinEditVRSAngle.Edit = this.repositoryItemSpinEdit4;
            this.barEditItemSpinEditVRSAngle.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            this.barEditItemSpinEditVRSAngle.Id = 296;
            this.barEditItemSpinEditVRSAngle.Name = "barEditItemSpinEditVRSAngle";
            resources.ApplyResources(this.repositoryItemSpinEdit4, "repositoryItemSpinEdit4");
            this.repositoryItemSpinEdit4.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.repositoryItemSpinEdit4.Increment = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.repositoryItemSpinEdit4.Mask.EditMask = resources.GetString("repositoryItemSpinEdit4.Mask.EditMask");
            this.repositoryItemSpinEdit4.MaxLength = 5;
            this.repositoryItemSpinEdit4.MaxValue = new decimal(new int[] {
            45,
            0,
            0,
            0});
            this.repositoryItemSpinEdit4.MinValue = new decimal(new int[] {
            45,
            0,
            0,
            -2147483648});
            this.repositoryItemSpinEdit4.Name = "repositoryItemSpinEdit4";
            this.repositoryItemSpinEdit4.SpinStyle = DevExpress.XtraEditors.Controls.SpinStyles.Vertical;
            resources.ApplyResources(this.barStaticItemVRSRotateFullDegrees, "barStaticItemVRSRotateFullDegrees");
            this.barStaticItemVRSRotateFullDegrees.CategoryGuid = new System.Guid("036f1e77-9496-44f0-a982-29c864f7bf4b");
            this.barStaticItemVRSRotateFullDegrees.Id = 297;
            this.barStaticItemVRSRotateFullDegrees.Name = "barStaticItemVRSRotateFullDegrees";
            resources.ApplyResources(this.barStaticItemVRSRotateTenthsofDegrees, "barStaticItemVRSRotateTenthsofDegrees");
            this.barStaticItemVRSRotateTenthsofDegrees.CategoryGuid = new System.Guid("036f1e77-9496-44f0-a982-29c864f7bf4b");
            this.barStaticItemVRSRotateTenthsofDegrees.Id = 298;
            this.barStaticItemVRSRotateTenthsofDegrees.Name = "barStaticItemVRSRotateTenthsofDegrees";
            resources.ApplyResources(this.barButtonItemVRSAutoRotate, "barButtonItemVRSAutoRotate");
            this.barButtonItemVRSAutoRotate.CategoryGuid = new System.Guid("036f1e77-9496-44f0-a982-29c864f7bf4b");
            this.barButtonItemVRSAutoRotate.Enabled = false;
            this.barButtonItemVRSAutoRotate.Id = 299;
            this.barButtonItemVRSAutoRotate.ImageOptions.Image = ((System.Drawing.Image)(Galtarix.Eclipse.MainForm.Properties.Resources.auto_rotate_16x16));
            this.barButtonItemVRSAutoRotate.ImageOptions.LargeImage = ((System.Drawing.Image)(Galtarix.Eclipse.MainForm.Properties.Resources.auto_rotate_32x32));
            this.barButtonItemVRSAutoRotate.Name = "barButtonItemVRSAutoRotate";
            this.barButtonItemVRSColorScanDetectColor.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            resources.ApplyResources(this.barButtonItemVRSColorScanDetectColor, "barButtonItemVRSColorScanDetectColor");
            this.barButtonItemVRSColorScanDetectColor.CategoryGuid = new System.Guid("929bd70d-1d70-4018-9564-8c5e26941d5b");
            this.barButtonItemVRSColorScanDetectColor.Enabled = false;
            this.barButtonItemVRSColorScanDetectColor.Id = 302;
            this.barButtonItemVRSColorScanDetectColor.ImageOptions.Image = ((System.Drawing.Image)(Galtarix.Eclipse.MainForm.Properties.Resources.color_lots_16x16));
            this.barButtonItemVRSColorScanDetectColor.ImageOptions.LargeImage = ((System.Drawing.Image)(Galtarix.Eclipse.MainForm.Properties.Resources.color_lots_32x32));
            this.barButtonItemVRSColorScanDetectColor.Name = "barButtonItemVRSColorScanDetectColor";
            resources.ApplyResources(this.barEditItemTrackBarVRSColorScanColorSensitivity, "barEditItemTrackBarVRSColorScanColorSensitivity");
            this.barEditItemTrackBarVRSColorScanColorSensitivity.CategoryGuid = new System.Guid("929bd70d-1d70-4018-9564-8c5e26941d5b");
            this.barEditItemTrackBarVRSColorScanColorSensitivity.Edit = this.repositoryItemTrackBar9;
            this.barEditItemTrackBarVRSColorScanColorSensitivity.EditHeight = 22;
            this.barEditItemTrackBarVRSColorScanColorSensitivity.EditValue = 50;
            this.barEditItemTrackBarVRSColorScanColorSensitivity.Enabled = false;
            this.barEditItemTrackBarVRSColorScanColorSensitivity.Id = 303;
            this.barEditItemTrackBarVRSColorScanColorSensitivity.ImageOptions.Image = ((System.Drawing.Image)(Galtarix.Eclipse.MainForm.Properties.Resources.color_some_16x16));
            this.barEditItemTrackBarVRSColorScanColorSensitivity.ImageOptions.LargeImage = ((System.Drawing.Image)(Galtarix.Eclipse.MainForm.Properties.Resources.color_some_32x32));
            this.barEditItemTrackBarVRSColorScanColorSensitivity.Name = "barEditItemTrackBarVRSColorScanColorSensitivity";
            this.repositoryItemTrackBar9.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.repositoryItemTrackBar9.Maximum = 100;
            this.repositoryItemTrackBar9.Name = "repositoryItemTrackBar9";
            this.repositoryItemTrackBar9.TickFrequency = 10;
            this.barStaticItemVRSColorScanLotsClr.CategoryGuid = new System.Guid("929bd70d-1d70-4018-9564-8c5e26941d5b");
            this.barStaticItemVRSColorScanLotsClr.Enabled = false;
            this.barStaticItemVRSColorScanLotsClr.Id = 304;
            this.barStaticItemVRSColorScanLotsClr.ImageOptions.Image = ((System.Drawing.Image)(Galtarix.Eclipse.MainForm.Properties.Resources.color_lots_16x16));
            this.barStaticItemVRSColorScanLotsClr.Name = "barStaticItemVRSColorScanLotsClr";
            this.barStaticItemVRSColorScanLotsClr.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            resources.ApplyResources(this.barEditItemTrackBarVRSColorScanSmallColorSensitivity, "barEditItemTrackBarVRSColorScanSmallColorSensitivity");
            this.barEditItemTrackBarVRSColorScanSmallColorSensitivity.CategoryGuid = new System.Guid("929bd70d-1d70-4018-9564-8c5e26941d5b");
            this.barEditItemTrackBarVRSColorScanSmallColorSensitivity.Edit = this.repositoryItemTrackBar10;
            this.barEditItemTrackBarVRSColorScanSmallColorSensitivity.EditHeight = 22;
            this.barEditItemTrackBarVRSColorScanSmallColorSensitivity.EditValue = 50;
            this.barEditItemTrackBarVRSColorScanSmallColorSensitivity.Enabled = false;
            this.barEditItemTrackBarVRSColorScanSmallColorSensitivity.Id = 305;
            this.barEditItemTrackBarVRSColorScanSmallColorSensitivity.ImageOptions.Image = ((System.Drawing.Image)(Galtarix.Eclipse.MainForm.Properties.Resources.color_very_small_16x16));
            this.barEditItemTrackBarVRSColorScanSmallColorSensitivity.Name = "barEditItemTrackBarVRSColorScanSmallColorSensitivity";
            this.repositoryItemTrackBar10.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.repositoryItemTrackBar10.Maximum = 100;
            this.repositoryItemTrackBar10.Name = "repositoryItemTrackBar10";
            this.repositoryItemTrackBar10.TickFrequency = 10;
            this.barStaticItemVRSColorScanSmallColor.CategoryGuid = new System.Guid("929bd70d-1d70-4018-9564-8c5e26941d5b");
            this.barStaticItemVRSColorScanSmallColor.Enabled = false;
            this.barStaticItemVRSColorScanSmallColor.Id = 306;
            this.barStaticItemVRSColorScanSmallColor.ImageOptions.Image = ((System.Drawing.Image)(Galtarix.Eclipse.MainForm.Properties.Resources.color_small_16x16));
            this.barStaticItemVRSColorScanSmallColor.Name = "barStaticItemVRSColorScanSmallColor";
            this.barStaticItemVRSColorScanSmallColor.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.barEditItemCheckEditVRSColorScanIgnoreBackgrColor.CategoryGuid = new System.Guid("929bd70d-1d70-4018-9564-8c5e26941d5b");
            this.barEditItemCheckEditVRSColorScanIgnoreBackgrColor.Edit = this.repositoryItemCheckEdit3;
            resources.ApplyResources(this.barEditItemCheckEditVRSColorScanIgnoreBackgrColor, "barEditItemCheckEditVRSColorScanIgnoreBackgrColor");
            this.barEditItemCheckEditVRSColorScanIgnoreBackgrColor.Enabled = false;
            this.barEditItemCheckEditVRSColorScanIgnoreBackgrColor.Id = 307;
            this.barEditItemCheckEditVRSColorScanIgnoreBackgrColor.Name = "barEditItemCheckEditVRSColorScanIgnoreBackgrColor";
            resources.ApplyResources(this.repositoryItemCheckEdit3, "repositoryItemCheckEdit3");
            this.repositoryItemCheckEdit3.Name = "repositoryItemCheckEdit3";
            this.barEditItemSpinEditVRSColorScanColorSensitivity.CategoryGuid = new System.Guid("929bd70d-1d70-4018-9564-8c5e26941d5b");
            this.barEditItemSpinEditVRSColorScanColorSensitivity.Edit = this.repositoryItemSpinEdit5;
            this.barEditItemSpinEditVRSColorScanColorSensitivity.EditValue = 50;
            this.barEditItemSpinEditVRSColorScanColorSensitivity.Enabled = false;
            this.barEditItemSpinEditVRSColorScanColorSensitivity.Id = 308;
            this.barEditItemSpinEditVRSColorScanColorSensitivity.Name = "barEditItemSpinEditVRSColorScanColorSensitivity";
            resources.ApplyResources(this.repositoryItemSpinEdit5, "repositoryItemSpinEdit5");
            this.repositoryItemSpinEdit5.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.repositoryItemSpinEdit5.IsFloatValue = false;
            this.repositoryItemSpinEdit5.Mask.EditMask = resources.GetString("repositoryItemSpinEdit5.Mask.EditMask");
            this.repositoryItemSpinEdit5.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("repositoryItemSpinEdit5.Mask.MaskType")));
            this.repositoryItemSpinEdit5.Mask.ShowPlaceHolders = ((bool)(resources.GetObject("repositoryItemSpinEdit5.Mask.ShowPlaceHolders")));
            this.repositoryItemSpinEdit5.MaxLength = 3;
            this.repositoryItemSpinEdit5.MaxValue = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.repositoryItemSpinEdit5.Name = "repositoryItemSpinEdit5";
            this.barEditItemSpinEditVRSColorScanSmallColorSensitivity.CategoryGuid = new System.Guid("929bd70d-1d70-4018-9564-8c5e26941d5b");
            this.barEditItemSpinEditVRSColorScanSmallColorSensitivity.Edit = this.repositoryItemSpinEdit6;
            this.barEditItemSpinEditVRSColorScanSmallColorSensitivity.EditValue = 50;
            this.barEditItemSpinEditVRSColorScanSmallColorSensitivity.Enabled = false;
            this.barEditItemSpinEditVRSColorScanSmallColorSensitivity.Id = 309;
            this.barEditItemSpinEditVRSColorScanSmallColorSensitivity.Name = "barEditItemSpinEditVRSColorScanSmallColorSensitivity";
            resources.ApplyResources(this.repositoryItemSpinEdit6, "repositoryItemSpinEdit6");
            this.repositoryItemSpinEdit6.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.repositoryItemSpinEdit6.IsFloatValue = false;
            this.repositoryItemSpinEdit6.Mask.EditMask = resources.GetString("repositoryItemSpinEdit6.Mask.EditMask");
            this.repositoryItemSpinEdit6.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("repositoryItemSpinEdit6.Mask.MaskType")));
            this.repositoryItemSpinEdit6.Mask.ShowPlaceHolders = ((bool)(resources.GetObject("repositoryItemSpinEdit6.Mask.ShowPlaceHolders")));
            this.repositoryItemSpinEdit6.MaxLength = 3;
            this.repositoryItemSpinEdit6.MaxValue = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.repositoryItemSpinEdit6.Name = "repositoryItemSpinEdit6";

            this.barButtonItemVRSColorScanDetectSmallColorObjects.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
        }
    }
}
