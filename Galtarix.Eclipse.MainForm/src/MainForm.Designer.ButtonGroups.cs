using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Galtarix.Eclipse.MainForm.Properties;

namespace Galtarix.Eclipse.MainForm
{
    /// <summary>
    /// Main form class.
    /// </summary>
    public partial class MainForm
    {
        /// <summary>
        /// Method used to initialize components, part 11.
        /// </summary>
        private void InitializeComponentPart11()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(MainForm));
            this.barButtonItemBarCodeEANDS.ImageOptions.Image = ((Image)(Resources.bar_code_ean_16x16));
            this.barButtonItemBarCodeEANDS.ImageOptions.LargeImage = ((Image)(Resources.bar_code_ean_32x32));
            this.barButtonItemBarCodeEANDS.Name = "barButtonItemBarCodeEANDS";
            this.barButtonItemBarCodeEANDS.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.barButtonItemBarCodeInterleaved25DS.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            resources.ApplyResources(this.barButtonItemBarCodeInterleaved25DS, "barButtonItemBarCodeInterleaved25DS");
            this.barButtonItemBarCodeInterleaved25DS.CloseSubMenuOnClickMode = DevExpress.Utils.DefaultBoolean.False;
            this.barButtonItemBarCodeInterleaved25DS.Id = 521;
            this.barButtonItemBarCodeInterleaved25DS.ImageOptions.Image = ((Image)(Resources.bar_code_i25_16x16));
            this.barButtonItemBarCodeInterleaved25DS.ImageOptions.LargeImage = ((Image)(Resources.bar_code_i25_32x32));
            this.barButtonItemBarCodeInterleaved25DS.Name = "barButtonItemBarCodeInterleaved25DS";
            this.barButtonItemBarCodeInterleaved25DS.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.barButtonItemBarCodePDF417DS.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            resources.ApplyResources(this.barButtonItemBarCodePDF417DS, "barButtonItemBarCodePDF417DS");
            this.barButtonItemBarCodePDF417DS.CloseSubMenuOnClickMode = DevExpress.Utils.DefaultBoolean.False;
            this.barButtonItemBarCodePDF417DS.Id = 524;
            this.barButtonItemBarCodePDF417DS.ImageOptions.Image = ((Image)(Resources.bar_code_pdf_417_16x16));
            this.barButtonItemBarCodePDF417DS.ImageOptions.LargeImage = ((Image)(Resources.bar_code_pdf_417_32x32));
            this.barButtonItemBarCodePDF417DS.Name = "barButtonItemBarCodePDF417DS";
            this.barButtonItemBarCodePDF417DS.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.barButtonItemBarCodePostNetDS.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            resources.ApplyResources(this.barButtonItemBarCodePostNetDS, "barButtonItemBarCodePostNetDS");
            this.barButtonItemBarCodePostNetDS.CloseSubMenuOnClickMode = DevExpress.Utils.DefaultBoolean.False;
            this.barButtonItemBarCodePostNetDS.Id = 525;
            this.barButtonItemBarCodePostNetDS.ImageOptions.Image = ((Image)(Resources.bar_code_postnet_16x16));
            this.barButtonItemBarCodePostNetDS.ImageOptions.LargeImage = ((Image)(Resources.bar_code_postnet_32x32));
            this.barButtonItemBarCodePostNetDS.Name = "barButtonItemBarCodePostNetDS";
            this.barButtonItemBarCodePostNetDS.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.barButtonItemBarCodeQRDS.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            resources.ApplyResources(this.barButtonItemBarCodeQRDS, "barButtonItemBarCodeQRDS");
            this.barButtonItemBarCodeQRDS.CloseSubMenuOnClickMode = DevExpress.Utils.DefaultBoolean.False;
            this.barButtonItemBarCodeQRDS.Id = 526;
            this.barButtonItemBarCodeQRDS.ImageOptions.Image = ((Image)(Resources.bar_code_qr_16x16));
            this.barButtonItemBarCodeQRDS.ImageOptions.LargeImage = ((Image)(Resources.bar_code_qr_32x32));
            this.barButtonItemBarCodeQRDS.Name = "barButtonItemBarCodeQRDS";
            this.barButtonItemBarCodeQRDS.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.barButtonItemBarCodeUPCADS.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            resources.ApplyResources(this.barButtonItemBarCodeUPCADS, "barButtonItemBarCodeUPCADS");
            this.barButtonItemBarCodeUPCADS.CloseSubMenuOnClickMode = DevExpress.Utils.DefaultBoolean.False;
            this.barButtonItemBarCodeUPCADS.Id = 527;
            this.barButtonItemBarCodeUPCADS.ImageOptions.Image = ((Image)(Resources.bar_code_upc_16x16));
            this.barButtonItemBarCodeUPCADS.ImageOptions.LargeImage = ((Image)(Resources.bar_code_upc_32x32));
            this.barButtonItemBarCodeUPCADS.Name = "barButtonItemBarCodeUPCADS";
            this.barButtonItemBarCodeUPCADS.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.barButtonItemBarCodeUPCEDS.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            resources.ApplyResources(this.barButtonItemBarCodeUPCEDS, "barButtonItemBarCodeUPCEDS");
            this.barButtonItemBarCodeUPCEDS.CloseSubMenuOnClickMode = DevExpress.Utils.DefaultBoolean.False;
            this.barButtonItemBarCodeUPCEDS.Id = 528;
            this.barButtonItemBarCodeUPCEDS.ImageOptions.Image = ((Image)(Resources.bar_code_upc_16x16));
            this.barButtonItemBarCodeUPCEDS.ImageOptions.LargeImage = ((Image)(Resources.bar_code_upc_32x32));
            this.barButtonItemBarCodeUPCEDS.Name = "barButtonItemBarCodeUPCEDS";
            this.barButtonItemBarCodeUPCEDS.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            resources.ApplyResources(this.barStaticItemBarCodeSeparationOnWarningLine1, "barStaticItemBarCodeSeparationOnWarningLine1");
            this.barStaticItemBarCodeSeparationOnWarningLine1.Id = 494;
            this.barStaticItemBarCodeSeparationOnWarningLine1.ImageOptions.Image = ((Image)(Resources.warning_16x16));
            this.barStaticItemBarCodeSeparationOnWarningLine1.Name = "barStaticItemBarCodeSeparationOnWarningLine1";
            this.barStaticItemBarCodeSeparationOnWarningLine1.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.barStaticItemBarCodeSeparationOnWarningLine1.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            resources.ApplyResources(this.barStaticItemBarCodeSeparationOnWarningLine2, "barStaticItemBarCodeSeparationOnWarningLine2");
            this.barStaticItemBarCodeSeparationOnWarningLine2.Id = 495;
            this.barStaticItemBarCodeSeparationOnWarningLine2.Name = "barStaticItemBarCodeSeparationOnWarningLine2";
            this.barStaticItemBarCodeSeparationOnWarningLine2.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            resources.ApplyResources(this.barButtonGroupEdit, "barButtonGroupEdit");
            this.barButtonGroupEdit.Id = 399;
            this.barButtonGroupEdit.ItemLinks.Add(this.barButtonItemCut);
            this.barButtonGroupEdit.ItemLinks.Add(this.barButtonItemCopy);
            this.barButtonGroupEdit.ItemLinks.Add(this.barButtonItemPaste);
            this.barButtonGroupEdit.Name = "barButtonGroupEdit";
            resources.ApplyResources(this.barButtonGroupUndoRedo, "barButtonGroupUndoRedo");
            this.barButtonGroupUndoRedo.Id = 400;
            this.barButtonGroupUndoRedo.ItemLinks.Add(this.barButtonItemUndo);
            this.barButtonGroupUndoRedo.ItemLinks.Add(this.barButtonItemRedo);
            this.barButtonGroupUndoRedo.Name = "barButtonGroupUndoRedo";
            resources.ApplyResources(this.barButtonGroup5, "barButtonGroup5");
            this.barButtonGroup5.Id = 401;
            this.barButtonGroup5.ItemLinks.Add(this.barButtonItemViewToolSelect);
            this.barButtonGroup5.ItemLinks.Add(this.barButtonItemViewToolMagnifier);
            this.barButtonGroup5.Name = "barButtonGroup5";
            resources.ApplyResources(this.barButtonGroupProperties, "barButtonGroupProperties");
            this.barButtonGroupProperties.Id = 402;
            this.barButtonGroupProperties.ItemLinks.Add(this.barButtonItemProperties);
            this.barButtonGroupProperties.Name = "barButtonGroupProperties";
            resources.ApplyResources(this.barCheckItemIndexSetupMiniViewer, "barCheckItemIndexSetupMiniViewer");
            this.barCheckItemIndexSetupMiniViewer.CategoryGuid = new System.Guid("c6ebf7e2-2906-4431-b8f0-ab6ee68a3f77");
            this.barCheckItemIndexSetupMiniViewer.Enabled = false;
            this.barCheckItemIndexSetupMiniViewer.Id = 403;
            this.barCheckItemIndexSetupMiniViewer.ImageOptions.LargeImage = ((Image)(Resources.mini_index_viewer_32x32));
            this.barCheckItemIndexSetupMiniViewer.Name = "barCheckItemIndexSetupMiniViewer";
            this.barCheckItemIndexSetupMiniViewer.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            resources.ApplyResources(this.barEditItemCurrentVRSScanProfile, "barEditItemCurrentVRSScanProfile");
            this.barEditItemCurrentVRSScanProfile.CategoryGuid = new System.Guid("8a91dccc-a24e-4f67-ab89-fdd5c8d94a1e");
            this.barEditItemCurrentVRSScanProfile.Edit = this.repositoryItemComboBoxCurrentVRSScanProfile;
            this.barEditItemCurrentVRSScanProfile.Enabled = false;
            this.barEditItemCurrentVRSScanProfile.Id = 408;
            this.barEditItemCurrentVRSScanProfile.Name = "barEditItemCurrentVRSScanProfile";
            resources.ApplyResources(this.repositoryItemComboBoxCurrentVRSScanProfile, "repositoryItemComboBoxCurrentVRSScanProfile");
            this.repositoryItemComboBoxCurrentVRSScanProfile.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemComboBoxCurrentVRSScanProfile.Buttons"))))});
            this.repositoryItemComboBoxCurrentVRSScanProfile.DropDownRows = 25;
            this.repositoryItemComboBoxCurrentVRSScanProfile.Items.AddRange(new object[] {
            resources.GetString("repositoryItemComboBoxCurrentVRSScanProfile.Items"),
            resources.GetString("repositoryItemComboBoxCurrentVRSScanProfile.Items1"),
            resources.GetString("repositoryItemComboBoxCurrentVRSScanProfile.Items2")});
            this.repositoryItemComboBoxCurrentVRSScanProfile.Name = "repositoryItemComboBoxCurrentVRSScanProfile";
            this.repositoryItemComboBoxCurrentVRSScanProfile.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            resources.ApplyResources(this.barEditItemIndexSetupBarCodeFormat, "barEditItemIndexSetupBarCodeFormat");
            this.barEditItemIndexSetupBarCodeFormat.Edit = this.repositoryItemTextEdit19;
            this.barEditItemIndexSetupBarCodeFormat.Enabled = false;
            this.barEditItemIndexSetupBarCodeFormat.Id = 411;
            this.barEditItemIndexSetupBarCodeFormat.Name = "barEditItemIndexSetupBarCodeFormat";
            resources.ApplyResources(this.repositoryItemTextEdit19, "repositoryItemTextEdit19");
            this.repositoryItemTextEdit19.Name = "repositoryItemTextEdit19";
            resources.ApplyResources(this.barButtonItemIndexSetupNewIndexField, "barButtonItemIndexSetupNewIndexField");
            this.barButtonItemIndexSetupNewIndexField.Enabled = false;
            this.barButtonItemIndexSetupNewIndexField.Id = 415;
            this.barButtonItemIndexSetupNewIndexField.ImageOptions.Image = ((Image)(Resources.index_new_16x16));
            this.barButtonItemIndexSetupNewIndexField.ImageOptions.LargeImage = ((Image)(Resources.index_new_32x32));
            this.barButtonItemIndexSetupNewIndexField.Name = "barButtonItemIndexSetupNewIndexField";
            resources.ApplyResources(this.barButtonItemIndexSetupDeleteIndexField, "barButtonItemIndexSetupDeleteIndexField");
            this.barButtonItemIndexSetupDeleteIndexField.Enabled = false;
            this.barButtonItemIndexSetupDeleteIndexField.Id = 416;
            this.barButtonItemIndexSetupDeleteIndexField.ImageOptions.Image = ((Image)(Resources.index_delete_16x16));
            this.barButtonItemIndexSetupDeleteIndexField.Name = "barButtonItemIndexSetupDeleteIndexField";
            resources.ApplyResources(this.barEditItemIndexSetupIndexLocatedOnPage, "barEditItemIndexSetupIndexLocatedOnPage");
            this.barEditItemIndexSetupIndexLocatedOnPage.Edit = this.repositoryItemSpinEdit18;
            this.barEditItemIndexSetupIndexLocatedOnPage.EditValue = 1;
            this.barEditItemIndexSetupIndexLocatedOnPage.Enabled = false;
            this.barEditItemIndexSetupIndexLocatedOnPage.Id = 417;
            this.barEditItemIndexSetupIndexLocatedOnPage.Name = "barEditItemIndexSetupIndexLocatedOnPage";
            resources.ApplyResources(this.repositoryItemSpinEdit18, "repositoryItemSpinEdit18");
            this.repositoryItemSpinEdit18.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.repositoryItemSpinEdit18.IsFloatValue = false;
            this.repositoryItemSpinEdit18.Mask.EditMask = resources.GetString("repositoryItemSpinEdit18.Mask.EditMask");
            this.repositoryItemSpinEdit18.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("repositoryItemSpinEdit18.Mask.MaskType")));
            this.repositoryItemSpinEdit18.Mask.ShowPlaceHolders = ((bool)(resources.GetObject("repositoryItemSpinEdit18.Mask.ShowPlaceHolders")));
            this.repositoryItemSpinEdit18.MaxLength = 5;
            this.repositoryItemSpinEdit18.MaxValue = new decimal(new int[] {
            11000,
            0,
            0,
            0});
            this.repositoryItemSpinEdit18.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.repositoryItemSpinEdit18.Name = "repositoryItemSpinEdit18";
            resources.ApplyResources(this.barSubItemImprintingCounterSetup, "barSubItemImprintingCounterSetup");
            this.barSubItemImprintingCounterSetup.Enabled = false;
            this.barSubItemImprintingCounterSetup.Id = 419;
            this.barSubItemImprintingCounterSetup.ImageOptions.Image = ((Image)(Resources.counter_16x16));
            this.barSubItemImprintingCounterSetup.ImageOptions.LargeImage = ((Image)(Resources.counter_32x32));
            this.barSubItemImprintingCounterSetup.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barEditItemImprintingStartNumber),
            new DevExpress.XtraBars.LinkPersistInfo(this.barEditItemImprintingCounterStepNumber),
            new DevExpress.XtraBars.LinkPersistInfo(this.barEditItemImprintingCounterLength),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemImprintingIncrementCounterAcrossBatches)});
            this.barSubItemImprintingCounterSetup.Name = "barSubItemImprintingCounterSetup";
            this.barSubItemImprintingCounterSetup.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText;
            resources.ApplyResources(this.barEditItemImprintingCounterStepNumber, "barEditItemImprintingCounterStepNumber");
            this.barEditItemImprintingCounterStepNumber.Edit = this.repositoryItemSpinEdit20;
            this.barEditItemImprintingCounterStepNumber.EditValue = 1;
            this.barEditItemImprintingCounterStepNumber.Id = 447;
            this.barEditItemImprintingCounterStepNumber.ImageOptions.Image = ((Image)(Resources.step_16x16));
            this.barEditItemImprintingCounterStepNumber.Name = "barEditItemImprintingCounterStepNumber";
            this.barEditItemImprintingCounterStepNumber.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            resources.ApplyResources(this.repositoryItemSpinEdit20, "repositoryItemSpinEdit20");
            this.repositoryItemSpinEdit20.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.repositoryItemSpinEdit20.IsFloatValue = false;
            this.repositoryItemSpinEdit20.Mask.EditMask = resources.GetString("repositoryItemSpinEdit20.Mask.EditMask");
            this.repositoryItemSpinEdit20.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("repositoryItemSpinEdit20.Mask.MaskType")));
            this.repositoryItemSpinEdit20.Mask.ShowPlaceHolders = ((bool)(resources.GetObject("repositoryItemSpinEdit20.Mask.ShowPlaceHolders")));
            this.repositoryItemSpinEdit20.MaxLength = 1;
            this.repositoryItemSpinEdit20.MaxValue = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.repositoryItemSpinEdit20.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.repositoryItemSpinEdit20.Name = "repositoryItemSpinEdit20";
            resources.ApplyResources(this.barEditItemImprintingCounterLength, "barEditItemImprintingCounterLength");
            this.barEditItemImprintingCounterLength.Edit = this.repositoryItemSpinEdit21;
            this.barEditItemImprintingCounterLength.EditValue = 7;
            this.barEditItemImprintingCounterLength.Id = 448;
            this.barEditItemImprintingCounterLength.ImageOptions.Image = ((Image)(Resources.counter_length_16x16));
            this.barEditItemImprintingCounterLength.Name = "barEditItemImprintingCounterLength";
            this.barEditItemImprintingCounterLength.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            resources.ApplyResources(this.repositoryItemSpinEdit21, "repositoryItemSpinEdit21");
            this.repositoryItemSpinEdit21.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.repositoryItemSpinEdit21.IsFloatValue = false;
            this.repositoryItemSpinEdit21.Mask.EditMask = resources.GetString("repositoryItemSpinEdit21.Mask.EditMask");
            this.repositoryItemSpinEdit21.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("repositoryItemSpinEdit21.Mask.MaskType")));
            this.repositoryItemSpinEdit21.Mask.ShowPlaceHolders = ((bool)(resources.GetObject("repositoryItemSpinEdit21.Mask.ShowPlaceHolders")));
            this.repositoryItemSpinEdit21.MaxLength = 1;
            this.repositoryItemSpinEdit21.MaxValue = new decimal(new int[] {
            7,
            0,
            0,
            0});
            this.repositoryItemSpinEdit21.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.repositoryItemSpinEdit21.Name = "repositoryItemSpinEdit21";
            resources.ApplyResources(this.barStaticItemLabelCompressionOffWarningLine1, "barStaticItemLabelCompressionOffWarningLine1");
            this.barStaticItemLabelCompressionOffWarningLine1.Id = 427;
            this.barStaticItemLabelCompressionOffWarningLine1.Name = "barStaticItemLabelCompressionOffWarningLine1";
            this.barStaticItemLabelCompressionOffWarningLine1.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionInMenu;
            this.barStaticItemLabelCompressionOffWarningLine1.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            resources.ApplyResources(this.barCheckItemBusinessColor, "barCheckItemBusinessColor");
            this.barCheckItemBusinessColor.Id = 428;
            this.barCheckItemBusinessColor.ImageOptions.Image = ((Image)(Resources.color_business_16x16));
            this.barCheckItemBusinessColor.Name = "barCheckItemBusinessColor";
            resources.ApplyResources(this.barCheckItemPhotographicColor, "barCheckItemPhotographicColor");
            this.barCheckItemPhotographicColor.Id = 430;
            this.barCheckItemPhotographicColor.ImageOptions.Image = ((Image)(Resources.color_photographic_16x16));
            this.barCheckItemPhotographicColor.Name = "barCheckItemPhotographicColor";
            resources.ApplyResources(this.barStaticItemLabelCompressionOffWarningLine2, "barStaticItemLabelCompressionOffWarningLine2");
            this.barStaticItemLabelCompressionOffWarningLine2.Id = 445;
            this.barStaticItemLabelCompressionOffWarningLine2.Name = "barStaticItemLabelCompressionOffWarningLine2";
            this.barStaticItemLabelCompressionOffWarningLine2.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionInMenu;
            this.barStaticItemLabelCompressionOffWarningLine2.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            resources.ApplyResources(this.barEditItemGrayCompressionLevel, "barEditItemGrayCompressionLevel");
            this.barEditItemGrayCompressionLevel.Edit = this.repositoryItemComboBox1;
            this.barEditItemGrayCompressionLevel.Id = 454;
            this.barEditItemGrayCompressionLevel.ImageOptions.Image = ((Image)(Resources.compress_gray_16x16));
            this.barEditItemGrayCompressionLevel.Name = "barEditItemGrayCompressionLevel";
            this.barEditItemGrayCompressionLevel.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.barEditItemGrayCompressionLevel.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            resources.ApplyResources(this.repositoryItemComboBox1, "repositoryItemComboBox1");
            this.repositoryItemComboBox1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemComboBox1.Buttons"))))});
            this.repositoryItemComboBox1.DropDownRows = 25;
            this.repositoryItemComboBox1.Items.AddRange(new object[] {
            resources.GetString("repositoryItemComboBox1.Items"),
            resources.GetString("repositoryItemComboBox1.Items1"),
            resources.GetString("repositoryItemComboBox1.Items2"),
            resources.GetString("repositoryItemComboBox1.Items3"),
            resources.GetString("repositoryItemComboBox1.Items4")});
            this.repositoryItemComboBox1.Name = "repositoryItemComboBox1";
            this.repositoryItemComboBox1.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            resources.ApplyResources(this.barEditItemColorCompressionLevel, "barEditItemColorCompressionLevel");
            this.barEditItemColorCompressionLevel.Edit = this.repositoryItemComboBox2;
            this.barEditItemColorCompressionLevel.Id = 455;
            this.barEditItemColorCompressionLevel.ImageOptions.Image = ((Image)(Resources.compress_color_16x16));
            this.barEditItemColorCompressionLevel.Name = "barEditItemColorCompressionLevel";
            this.barEditItemColorCompressionLevel.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            resources.ApplyResources(this.repositoryItemComboBox2, "repositoryItemComboBox2");
            this.repositoryItemComboBox2.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemComboBox2.Buttons"))))});
            this.repositoryItemComboBox2.DropDownRows = 25;
            this.repositoryItemComboBox2.Items.AddRange(new object[] {
            resources.GetString("repositoryItemComboBox2.Items"),
            resources.GetString("repositoryItemComboBox2.Items1"),
            resources.GetString("repositoryItemComboBox2.Items2"),
            resources.GetString("repositoryItemComboBox2.Items3"),
            resources.GetString("repositoryItemComboBox2.Items4")});
            this.repositoryItemComboBox2.Name = "repositoryItemComboBox2";
            this.repositoryItemComboBox2.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            resources.ApplyResources(this.barEditItemGrayCustomCompression, "barEditItemGrayCustomCompression");
            this.barEditItemGrayCustomCompression.Edit = this.repositoryItemSpinEdit24;
            this.barEditItemGrayCustomCompression.Id = 456;
            this.barEditItemGrayCustomCompression.Name = "barEditItemGrayCustomCompression";
            this.barEditItemGrayCustomCompression.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            resources.ApplyResources(this.repositoryItemSpinEdit24, "repositoryItemSpinEdit24");
            this.repositoryItemSpinEdit24.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.repositoryItemSpinEdit24.Mask.EditMask = resources.GetString("repositoryItemSpinEdit24.Mask.EditMask");
            this.repositoryItemSpinEdit24.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("repositoryItemSpinEdit24.Mask.MaskType")));
            this.repositoryItemSpinEdit24.Mask.ShowPlaceHolders = ((bool)(resources.GetObject("repositoryItemSpinEdit24.Mask.ShowPlaceHolders")));
            this.repositoryItemSpinEdit24.MaxLength = 3;
            this.repositoryItemSpinEdit24.MaxValue = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.repositoryItemSpinEdit24.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.repositoryItemSpinEdit24.Name = "repositoryItemSpinEdit24";
            resources.ApplyResources(this.barEditItemColorCustomCompression, "barEditItemColorCustomCompression");
            this.barEditItemColorCustomCompression.Edit = this.repositoryItemSpinEdit25;
            this.barEditItemColorCustomCompression.Id = 457;
            this.barEditItemColorCustomCompression.Name = "barEditItemColorCustomCompression";
            resources.ApplyResources(this.repositoryItemSpinEdit25, "repositoryItemSpinEdit25");
            this.repositoryItemSpinEdit25.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.repositoryItemSpinEdit25.Mask.EditMask = resources.GetString("repositoryItemSpinEdit25.Mask.EditMask");
            this.repositoryItemSpinEdit25.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("repositoryItemSpinEdit25.Mask.MaskType")));
            this.repositoryItemSpinEdit25.Mask.ShowPlaceHolders = ((bool)(resources.GetObject("repositoryItemSpinEdit25.Mask.ShowPlaceHolders")));
            this.repositoryItemSpinEdit25.MaxLength = 3;
            this.repositoryItemSpinEdit25.MaxValue = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.repositoryItemSpinEdit25.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.repositoryItemSpinEdit25.Name = "repositoryItemSpinEdit25";
            resources.ApplyResources(this.barButtonItemRescanInsert, "barButtonItemRescanInsert");
            this.barButtonItemRescanInsert.Enabled = false;
            this.barButtonItemRescanInsert.Id = 459;
            this.barButtonItemRescanInsert.ImageOptions.Image = ((Image)(Resources.insert_scan_multi_16x16));
            this.barButtonItemRescanInsert.ImageOptions.LargeImage = ((Image)(Resources.insert_scan_multi_32x32));
            this.barButtonItemRescanInsert.Name = "barButtonItemRescanInsert";
            resources.ApplyResources(this.barSubItemImprinterSettingsRescan, "barSubItemImprinterSettingsRescan");
            this.barSubItemImprinterSettingsRescan.Enabled = false;
            this.barSubItemImprinterSettingsRescan.Id = 460;
            this.barSubItemImprinterSettingsRescan.ImageOptions.Image = ((Image)(Resources.imprinter_16x16));
            this.barSubItemImprinterSettingsRescan.ImageOptions.LargeImage = ((Image)(Resources.imprinter_32x32));
            this.barSubItemImprinterSettingsRescan.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemImprinterRescanAutomatic),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemImprinterRescanOn),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemImprinterRescanOff)});
            this.barSubItemImprinterSettingsRescan.Name = "barSubItemImprinterSettingsRescan";
            this.barSubItemImprinterSettingsRescan.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            resources.ApplyResources(this.barButtonItemImprinterRescanAutomatic, "barButtonItemImprinterRescanAutomatic");
            this.barButtonItemImprinterRescanAutomatic.Id = 461;
            this.barButtonItemImprinterRescanAutomatic.Name = "barButtonItemImprinterRescanAutomatic";
            resources.ApplyResources(this.barButtonItemImprinterRescanOn, "barButtonItemImprinterRescanOn");
            this.barButtonItemImprinterRescanOn.Id = 462;
            this.barButtonItemImprinterRescanOn.Name = "barButtonItemImprinterRescanOn";
            resources.ApplyResources(this.barButtonItemImprinterRescanOff, "barButtonItemImprinterRescanOff");
            this.barButtonItemImprinterRescanOff.Id = 463;
            this.barButtonItemImprinterRescanOff.Name = "barButtonItemImprinterRescanOff";
            this.barButtonItemScanSettings.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            resources.ApplyResources(this.barButtonItemScanSettings, "barButtonItemScanSettings");
            this.barButtonItemScanSettings.Enabled = false;
            this.barButtonItemScanSettings.Id = 464;
            this.barButtonItemScanSettings.ImageOptions.Image = ((Image)(Resources.setup_16x16));
            this.barButtonItemScanSettings.ImageOptions.LargeImage = ((Image)(Resources.setup_32x32));
            this.barButtonItemScanSettings.Name = "barButtonItemScanSettings";
            this.barButtonItemScanSettings.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText;
            this.barButtonItemVRSScanSettings.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            resources.ApplyResources(this.barButtonItemVRSScanSettings, "barButtonItemVRSScanSettings");
            this.barButtonItemVRSScanSettings.Enabled = false;
            this.barButtonItemVRSScanSettings.Id = 465;
            this.barButtonItemVRSScanSettings.ImageOptions.Image = ((Image)(Resources.vrs_16x16));
            this.barButtonItemVRSScanSettings.ImageOptions.LargeImage = ((Image)(Resources.vrs_32x32));
            this.barButtonItemVRSScanSettings.Name = "barButtonItemVRSScanSettings";
            this.barButtonItemVRSScanSettings.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText;
            this.barButtonItemVRSScanColorSettings.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            resources.ApplyResources(this.barButtonItemVRSScanColorSettings, "barButtonItemVRSScanColorSettings");
            this.barButtonItemVRSScanColorSettings.Enabled = false;
            this.barButtonItemVRSScanColorSettings.Id = 466;
            this.barButtonItemVRSScanColorSettings.ImageOptions.Image = ((Image)(Resources.vrs_16x16));
            this.barButtonItemVRSScanColorSettings.ImageOptions.LargeImage = ((Image)(Resources.vrs_32x32));
            this.barButtonItemVRSScanColorSettings.Name = "barButtonItemVRSScanColorSettings";
            this.barButtonItemVRSScanColorSettings.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText;
            this.barButtonItemVRSCorrectionsSettings.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            resources.ApplyResources(this.barButtonItemVRSCorrectionsSettings, "barButtonItemVRSCorrectionsSettings");
            this.barButtonItemVRSCorrectionsSettings.Enabled = false;
            this.barButtonItemVRSCorrectionsSettings.Id = 467;
            this.barButtonItemVRSCorrectionsSettings.ImageOptions.Image = ((Image)(Resources.vrs_16x16));
            this.barButtonItemVRSCorrectionsSettings.ImageOptions.LargeImage = ((Image)(Resources.vrs_32x32));
            this.barButtonItemVRSCorrectionsSettings.Name = "barButtonItemVRSCorrectionsSettings";
            this.barButtonItemVRSCorrectionsSettings.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText;
            this.barButtonItemVRSCorrectionsColorSettings.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            resources.ApplyResources(this.barButtonItemVRSCorrectionsColorSettings, "barButtonItemVRSCorrectionsColorSettings");
            this.barButtonItemVRSCorrectionsColorSettings.Enabled = false;
            this.barButtonItemVRSCorrectionsColorSettings.Id = 468;
            this.barButtonItemVRSCorrectionsColorSettings.ImageOptions.Image = ((Image)(Resources.vrs_16x16));
            this.barButtonItemVRSCorrectionsColorSettings.ImageOptions.LargeImage = ((Image)(Resources.vrs_32x32));
            this.barButtonItemVRSCorrectionsColorSettings.Name = "barButtonItemVRSCorrectionsColorSettings";
            this.barButtonItemVRSCorrectionsColorSettings.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText;
            resources.ApplyResources(this.barStaticItemVRSCorrectionsAdvancedClarity, "barStaticItemVRSCorrectionsAdvancedClarity");
            this.barStaticItemVRSCorrectionsAdvancedClarity.CategoryGuid = new System.Guid("ac44b2e8-e472-4f4f-8da1-11141990311a");
            this.barStaticItemVRSCorrectionsAdvancedClarity.Enabled = false;
            this.barStaticItemVRSCorrectionsAdvancedClarity.Id = 469;
            this.barStaticItemVRSCorrectionsAdvancedClarity.Name = "barStaticItemVRSCorrectionsAdvancedClarity";
            this.barStaticItemVRSCorrectionsDeSpeckle.CategoryGuid = new System.Guid("ac44b2e8-e472-4f4f-8da1-11141990311a");
            this.barStaticItemVRSCorrectionsDeSpeckle.Enabled = false;
            this.barStaticItemVRSCorrectionsDeSpeckle.Id = 470;
            this.barStaticItemVRSCorrectionsDeSpeckle.ImageOptions.Image = ((Image)(Resources.blank_sensitivity1_16x16));
            this.barStaticItemVRSCorrectionsDeSpeckle.Name = "barStaticItemVRSCorrectionsDeSpeckle";
            this.barStaticItemVRSCorrectionsDeSpeckle.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.barStaticItemVRSCorrectionsThick.CategoryGuid = new System.Guid("ac44b2e8-e472-4f4f-8da1-11141990311a");
            this.barStaticItemVRSCorrectionsThick.Enabled = false;
            this.barStaticItemVRSCorrectionsThick.Id = 471;
            this.barStaticItemVRSCorrectionsThick.ImageOptions.Image = ((Image)(Resources.thick_16x16));
            this.barStaticItemVRSCorrectionsThick.Name = "barStaticItemVRSCorrectionsThick";
            this.barStaticItemVRSCorrectionsThick.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.barStaticItemVRSColorScanSmoothingHigh.CategoryGuid = new System.Guid("d53d660f-f75a-4d34-aa30-9e216aff8e61");
            this.barStaticItemVRSColorScanSmoothingHigh.Enabled = false;
            this.barStaticItemVRSColorScanSmoothingHigh.Id = 472;
            this.barStaticItemVRSColorScanSmoothingHigh.ImageOptions.Image = ((Image)(Resources.smoothing_high_16x16));
            this.barStaticItemVRSColorScanSmoothingHigh.Name = "barStaticItemVRSColorScanSmoothingHigh";
            this.barStaticItemVRSColorScanSmoothingHigh.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.barButtonItemRescanSettingsFlatbed.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            resources.ApplyResources(this.barButtonItemRescanSettingsFlatbed, "barButtonItemRescanSettingsFlatbed");
            this.barButtonItemRescanSettingsFlatbed.Enabled = false;
            this.barButtonItemRescanSettingsFlatbed.GroupIndex = 41;
            this.barButtonItemRescanSettingsFlatbed.Id = 480;
            this.barButtonItemRescanSettingsFlatbed.ImageOptions.Image = ((Image)(Resources.flatbed_16x16));
            this.barButtonItemRescanSettingsFlatbed.ImageOptions.LargeImage = ((Image)(Resources.flatbed_32x32));
            this.barButtonItemRescanSettingsFlatbed.Name = "barButtonItemRescanSettingsFlatbed";
            this.barButtonItemRescanSettingsADF.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            resources.ApplyResources(this.barButtonItemRescanSettingsADF, "barButtonItemRescanSettingsADF");
            this.barButtonItemRescanSettingsADF.Enabled = false;
            this.barButtonItemRescanSettingsADF.GroupIndex = 41;
            this.barButtonItemRescanSettingsADF.Id = 481;
            this.barButtonItemRescanSettingsADF.ImageOptions.Image = ((Image)(Resources.adf_16x16));
            this.barButtonItemRescanSettingsADF.ImageOptions.LargeImage = ((Image)(Resources.adf_32x32));
            this.barButtonItemRescanSettingsADF.Name = "barButtonItemRescanSettingsADF";
            resources.ApplyResources(this.barButtonItemDocumentEditingMergeWithPreviousDocument, "barButtonItemDocumentEditingMergeWithPreviousDocument");
            this.barButtonItemDocumentEditingMergeWithPreviousDocument.Enabled = false;
            this.barButtonItemDocumentEditingMergeWithPreviousDocument.Id = 482;
            this.barButtonItemDocumentEditingMergeWithPreviousDocument.ImageOptions.Image = ((Image)(Resources.merge_with_previous_16x16));
            this.barButtonItemDocumentEditingMergeWithPreviousDocument.ImageOptions.LargeImage = ((Image)(Resources.merge_with_previous_32x32));
            this.barButtonItemDocumentEditingMergeWithPreviousDocument.Name = "barButtonItemDocumentEditingMergeWithPreviousDocument";
            resources.ApplyResources(this.barButtonItemDocumentEditingMergeWithNextDocument, "barButtonItemDocumentEditingMergeWithNextDocument");
            this.barButtonItemDocumentEditingMergeWithNextDocument.Enabled = false;
            this.barButtonItemDocumentEditingMergeWithNextDocument.Id = 483;
            this.barButtonItemDocumentEditingMergeWithNextDocument.ImageOptions.Image = ((Image)(Resources.merge_with_next_16x16));
            this.barButtonItemDocumentEditingMergeWithNextDocument.ImageOptions.LargeImage = ((Image)(Resources.merge_with_next_32x32));
            this.barButtonItemDocumentEditingMergeWithNextDocument.Name = "barButtonItemDocumentEditingMergeWithNextDocument";
            resources.ApplyResources(this.barStaticItemScanSettingsDPI, "barStaticItemScanSettingsDPI");
            this.barStaticItemScanSettingsDPI.Id = 490;
            this.barStaticItemScanSettingsDPI.Name = "barStaticItemScanSettingsDPI";
            this.barButtonItemApplicationMenuNew.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            resources.ApplyResources(this.barButtonItemApplicationMenuNew, "barButtonItemApplicationMenuNew");
            this.barButtonItemApplicationMenuNew.DropDownControl = this.menuApplicationMenuNew;
            this.barButtonItemApplicationMenuNew.Id = 492;
            this.barButtonItemApplicationMenuNew.ImageOptions.Image = ((Image)(Resources.new_16x16));
            this.barButtonItemApplicationMenuNew.ImageOptions.LargeImage = ((Image)(Resources.new_32x32));
            this.barButtonItemApplicationMenuNew.Name = "barButtonItemApplicationMenuNew";
            this.barButtonItemApplicationMenuNew.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            this.menuApplicationMenuNew.ItemLinks.Add(this.barButtonItemNewJob, "NE");
            this.menuApplicationMenuNew.ItemLinks.Add(this.barButtonItemNewBatch, "NW");
            this.menuApplicationMenuNew.ItemLinks.Add(this.barButtonItemNewDocument, "ND");
            this.menuApplicationMenuNew.ItemLinks.Add(this.barButtonItemNewScanProfile, "NS");
            this.menuApplicationMenuNew.MenuDrawMode = DevExpress.XtraBars.MenuDrawMode.LargeImagesText;
            this.menuApplicationMenuNew.Name = "menuApplicationMenuNew";
            this.menuApplicationMenuNew.Ribbon = this.ribbonControlMain;
            this.barEditItemIndexSetupFields.Edit = this.repositoryItemPopupContainerEditIndexSetupFields;
            resources.ApplyResources(this.barEditItemIndexSetupFields, "barEditItemIndexSetupFields");
            this.barEditItemIndexSetupFields.Id = 493;
            this.barEditItemIndexSetupFields.ImageOptions.Image = ((Image)(Resources.index_16x16));
            this.barEditItemIndexSetupFields.ImageOptions.LargeImage = ((Image)(Resources.index_32x32));
            this.barEditItemIndexSetupFields.Name = "barEditItemIndexSetupFields";
            this.repositoryItemPopupContainerEditIndexSetupFields.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemPopupContainerEditIndexSetupFields.Buttons"))))});
            this.repositoryItemPopupContainerEditIndexSetupFields.Name = "repositoryItemPopupContainerEditIndexSetupFields";
            this.repositoryItemPopupContainerEditIndexSetupFields.PopupControl = this.popupContainerControlIndexSetupFields;
            this.repositoryItemPopupContainerEditIndexSetupFields.PopupFormMinSize = new System.Drawing.Size(134, 20);
            this.repositoryItemPopupContainerEditIndexSetupFields.PopupSizeable = false;
            this.repositoryItemPopupContainerEditIndexSetupFields.ShowPopupCloseButton = false;
            this.repositoryItemPopupContainerEditIndexSetupFields.UsePopupControlMinSize = true;
            resources.ApplyResources(this.barSubItemIndexSetupDefaultDates, "barSubItemIndexSetupDefaultDates");
            this.barSubItemIndexSetupDefaultDates.Id = 498;
            this.barSubItemIndexSetupDefaultDates.Name = "barSubItemIndexSetupDefaultDates";
            resources.ApplyResources(this.barSubItemIndexSetupDefaultSetup, "barSubItemIndexSetupDefaultSetup");
            this.barSubItemIndexSetupDefaultSetup.Enabled = false;
            this.barSubItemIndexSetupDefaultSetup.Id = 499;
            this.barSubItemIndexSetupDefaultSetup.ImageOptions.Image = ((Image)(Resources.setup_16x16));
            this.barSubItemIndexSetupDefaultSetup.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barSubItemIndexSetupDefaultImprintedValues),
            new DevExpress.XtraBars.LinkPersistInfo(this.barSubItemIndexSetupDefaultDocumentNumbers),
            new DevExpress.XtraBars.LinkPersistInfo(this.barSubItemIndexSetupDefaultPageCounts),
            new DevExpress.XtraBars.LinkPersistInfo(this.barSubItemIndexSetupDefaultDates),
            new DevExpress.XtraBars.LinkPersistInfo(this.barSubItemIndexSetupDefaultTimes),
            new DevExpress.XtraBars.LinkPersistInfo(this.barSubItemIndexSetupDefaultBarCodes),
            new DevExpress.XtraBars.LinkPersistInfo(this.barSubItemIndexSetupDefaultOdbc)});
            this.barSubItemIndexSetupDefaultSetup.Name = "barSubItemIndexSetupDefaultSetup";
            this.barSubItemIndexSetupDefaultSetup.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText;
            resources.ApplyResources(this.barSubItemIndexSetupDefaultImprintedValues, "barSubItemIndexSetupDefaultImprintedValues");
            this.barSubItemIndexSetupDefaultImprintedValues.Id = 500;
            this.barSubItemIndexSetupDefaultImprintedValues.Name = "barSubItemIndexSetupDefaultImprintedValues";
        }
    }
}
