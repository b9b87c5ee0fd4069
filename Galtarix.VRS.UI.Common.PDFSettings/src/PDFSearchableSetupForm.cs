/*
 * Lets the user edit a PDFExportSettings object in a fixed-layout dialog. InitializeForm copies
 * the settings into the controls and UpdateSettingsByControls copies them back, so the owner calls
 * the first before showing the dialog and the second after OK. OCRAvailable, OCRLanguages,
 * DefaultLanguage and IsPDF must be set before InitializeForm, which reads them to fill the
 * language list and to show or hide the compliance choice. The preview holds no document state:
 * the owner answers the navigation events and pushes the page to show through UpdateInputImage.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraTab;
using Galtarix.VRS.UI.Common.IOCR;
using Galtarix.VRS.UI.Common.PDFSettings.Properties;
using Galtarix.VRS.UI.Common.Tools;

namespace Galtarix.VRS.UI.Common.PDFSettings
{
    /// <summary>
    /// The PDF export dialog: OCR and super-compression choices on two tabs, beside a preview of
    /// the input page whose navigation the owner handles through the GoTo events.
    /// </summary>
    public class PDFSearchableSetupForm : XtraForm
    {
        private readonly XtraTabControl tabs = new XtraTabControl ();
        private readonly XtraTabPage tabOCR = new XtraTabPage ();
        private readonly XtraTabPage tabSuperCompression = new XtraTabPage ();
        private readonly CheckEdit checkOCR = new CheckEdit ();
        private readonly CheckEdit checkFastMode = new CheckEdit ();
        private readonly CheckEdit checkImageOverText = new CheckEdit ();
        private readonly LabelControl lblLanguages = new LabelControl ();
        private readonly CheckedListBox listLanguages = new CheckedListBox ();
        private readonly CheckEdit checkSuperCompression = new CheckEdit ();
        private readonly CheckEdit checkDetectPicture = new CheckEdit ();
        private readonly CheckEdit checkSnapToWhite = new CheckEdit ();
        private readonly TrackBarControl trackTextDetail = new TrackBarControl ();
        private readonly TrackBarControl trackPictureDetail = new TrackBarControl ();
        private readonly TrackBarControl trackBackgroundDetail = new TrackBarControl ();
        private readonly GroupControl groupInput = new GroupControl ();
        private readonly PictureBox pictureInput = new PictureBox ();
        private readonly LabelControl lblPage = new LabelControl ();
        private readonly NumericUpDown numPage = new NumericUpDown ();
        private readonly LabelControl lblCompliance = new LabelControl ();
        private readonly ComboBoxEdit comboCompliance = new ComboBoxEdit ();
        private readonly SimpleButton btnOk = new SimpleButton ();
        private readonly SimpleButton btnCancel = new SimpleButton ();
        /// <summary>
        /// True while UpdateInputImage sets the page box, so those changes do not raise GoToPage
        /// back to the owner.
        /// </summary>
        private bool m_updatingPage;
        /// <summary>
        /// The compliance levels offered, in the order of ComplianceModeEnum (its names for none
        /// count once).
        /// </summary>
        private static readonly ComplianceModeEnum[] ComplianceModes = Enum.GetValues (typeof (ComplianceModeEnum)).Cast<ComplianceModeEnum> ().Distinct ().ToArray ();

        public event EventHandler GoToNextDoc;
        public event EventHandler GoToPrevDoc;
        public event EventHandler GoToNextPage;
        public event EventHandler GoToPrevPage;
        public event EventHandler<GoToPageEventArgs> GoToPage;

        public bool OCRAvailable { get; set; }
        public List<LanguageSettings> OCRLanguages { get; set; }
        public LanguageSettings DefaultLanguage { get; set; }
        public bool IsPDF { get; set; }

        public PDFSearchableSetupForm ()
        {
            Text = Resources.DIALOG_NAME;
            ClientSize = new Size (700, 420);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;

            tabs.SetBounds (8, 8, 300, 366);
            tabOCR.Text = Resources.Text_tabOCR;
            tabSuperCompression.Text = Resources.Text_tabSuperCompression;
            tabs.TabPages.AddRange (new TabPage[] { tabOCR, tabSuperCompression });
            AddCheck (tabOCR, checkOCR, Resources.Text_barCheckOCR, 8);
            AddCheck (tabOCR, checkFastMode, Resources.Text_barCheckFastMode, 34);
            AddCheck (tabOCR, checkImageOverText, Resources.Text_barCheckImageOverText, 60);
            lblLanguages.Text = Resources.Text_barDropDownLanguages;
            lblLanguages.Location = new Point (8, 90);
            listLanguages.SetBounds (8, 110, 276, 220);
            listLanguages.CheckOnClick = true;
            tabOCR.Controls.AddRange (new Control[] { lblLanguages, listLanguages });
            AddCheck (tabSuperCompression, checkSuperCompression, Resources.Text_barCheckSuperCompression, 8);
            AddCheck (tabSuperCompression, checkDetectPicture, Resources.Text_barCheckDetectPicture, 34);
            AddCheck (tabSuperCompression, checkSnapToWhite, Resources.Text_barCheckSnapToWhite, 60);
            AddTrack (trackTextDetail, Resources.Text_lblTextDetail, 94);
            AddTrack (trackPictureDetail, Resources.Text_lblPictureDetail, 164);
            AddTrack (trackBackgroundDetail, Resources.Text_lblBackgroundDetail, 234);
            // Switching either main check box re-evaluates which of its dependent options can be
            // used.
            checkOCR.CheckedChanged += delegate { UpdateEnabled (); };
            checkSuperCompression.CheckedChanged += delegate { UpdateEnabled (); };

            groupInput.Text = Resources.TITLE_INPUTSIV;
            groupInput.SetBounds (316, 8, 376, 366);
            pictureInput.SetBounds (4, 24, 368, 300);
            pictureInput.SizeMode = PictureBoxSizeMode.Zoom;
            lblPage.AutoSizeMode = LabelAutoSizeMode.None;
            lblPage.SetBounds (4, 336, 140, 20);
            numPage.SetBounds (204, 334, 50, 20);
            numPage.ValueChanged += numPage_ValueChanged;
            // The navigation buttons share one row with the page box: |< at 150, < at 177, the box
            // at 204, > at 260 and >| at 287. Each click reads the event field when it happens, so
            // handlers added after construction are raised.
            groupInput.Controls.AddRange (new Control[] { pictureInput, lblPage, numPage,
                NavButton ("|<", 150, delegate { Raise (GoToPrevDoc); }), NavButton ("<", 177, delegate { Raise (GoToPrevPage); }),
                NavButton (">", 260, delegate { Raise (GoToNextPage); }), NavButton (">|", 287, delegate { Raise (GoToNextDoc); }) });

            lblCompliance.Text = Resources.Text_lblCompliance;
            lblCompliance.Location = new Point (8, 390);
            comboCompliance.SetBounds (120, 386, 120, 20);
            comboCompliance.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            foreach (ComplianceModeEnum mode in ComplianceModes) {
                // PCM_Pdfa_1b shows as PDF/A-1b.
                comboCompliance.Properties.Items.Add (mode == ComplianceModeEnum.PCM_None ? Resources.Text_ComplianceNone : "PDF/A-" + mode.ToString ().Substring ("PCM_Pdfa_".Length));
            }

            btnOk.Text = Resources.Text_btnOk;
            btnOk.SetBounds (536, 386, 75, 23);
            btnOk.Click += btnOk_Click;
            btnCancel.Text = Resources.Text_btnCancel;
            btnCancel.SetBounds (617, 386, 75, 23);
            btnCancel.DialogResult = DialogResult.Cancel;
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            Controls.AddRange (new Control[] { tabs, groupInput, lblCompliance, comboCompliance, btnOk, btnCancel });
        }

        /// <summary>
        /// Shows the given settings. The languages offered are OCRLanguages; with none selected in
        /// the settings, DefaultLanguage is checked. The PDF/A compliance shows for PDF/A only.
        /// </summary>
        public void InitializeForm (PDFExportSettings settings)
        {
            // OCR shows as on only if the settings ask for it and the engine offers it.
            checkOCR.Checked = settings.SupportOCR && OCRAvailable;
            checkFastMode.Checked = settings.FastMode;
            checkImageOverText.Checked = settings.ImageOverText;
            List<LanguageSettings> selected = settings.SelectedLanguages;
            // With no languages selected, DefaultLanguage is checked; if that is null too, nothing
            // is checked.
            if ((selected == null || selected.Count == 0) && DefaultLanguage != null) {
                selected = new List<LanguageSettings> { DefaultLanguage };
            }
            listLanguages.Items.Clear ();
            listLanguages.DisplayMember = "DisplayName";
            foreach (LanguageSettings language in OCRLanguages ?? new List<LanguageSettings> ()) {
                // Languages are matched by InternalName, so a selected object need not be the same
                // instance as the listed one.
                bool check = selected != null && selected.Exists (l => l.InternalName == language.InternalName);
                listLanguages.Items.Add (language, check);
            }
            checkSuperCompression.Checked = settings.SupportSuperCompression;
            checkDetectPicture.Checked = settings.DetectPicture;
            checkSnapToWhite.Checked = settings.SnapToWhite;
            trackTextDetail.Value = settings.TextQuality;
            trackPictureDetail.Value = settings.PictureQuality;
            trackBackgroundDetail.Value = settings.BackgroundQuality;
            // The compliance choice is shown only when the output is not plain PDF.
            lblCompliance.Visible = comboCompliance.Visible = !IsPDF;
            // A compliance missing from ComplianceModes gives index -1, which leaves the combo
            // with no selection.
            comboCompliance.SelectedIndex = Array.IndexOf (ComplianceModes, settings.PDFACompliance);
            // Called directly because setting Checked to the value it already has raises no
            // CheckedChanged, and OCRAvailable may have changed since the last update.
            UpdateEnabled ();
        }

        /// <summary>
        /// Writes the dialog's choices into settings; the picture format, which the dialog does not
        /// show, is left as it is, and so is the PDF/A compliance of plain PDF.
        /// </summary>
        public void UpdateSettingsByControls (PDFExportSettings settings)
        {
            settings.SupportOCR = checkOCR.Checked;
            settings.FastMode = checkFastMode.Checked;
            settings.ImageOverText = checkImageOverText.Checked;
            // A new list replaces the old one and holds the checked LanguageSettings objects taken
            // from OCRLanguages, in list order.
            settings.SelectedLanguages = new List<LanguageSettings> ();
            foreach (LanguageSettings language in listLanguages.CheckedItems) {
                settings.SelectedLanguages.Add (language);
            }
            settings.SupportSuperCompression = checkSuperCompression.Checked;
            settings.DetectPicture = checkDetectPicture.Checked;
            settings.SnapToWhite = checkSnapToWhite.Checked;
            settings.TextQuality = trackTextDetail.Value;
            settings.PictureQuality = trackPictureDetail.Value;
            settings.BackgroundQuality = trackBackgroundDetail.Value;
            // For plain PDF the combo is hidden, so the stored compliance is kept.
            if (!IsPDF) {
                settings.PDFACompliance = ComplianceModes[comboCompliance.SelectedIndex];
            }
        }

        /// <summary>
        /// Shows a page of the documents being released: pageNumber is one-based, 0 when the
        /// document has no page; an empty path clears the preview.
        /// </summary>
        public void UpdateInputImage (string imagePath, int pageNumber, int pageCount, string documentName, bool documentChanged)
        {
            // The old image is detached before it is disposed, so the picture box never draws a
            // disposed image.
            Image old = pictureInput.Image;
            pictureInput.Image = null;
            if (old != null) {
                old.Dispose ();
            }
            if (!string.IsNullOrEmpty (imagePath) && File.Exists (imagePath)) {
                // libgdiplus opens the file itself, past MONO_IOMAP: the path takes this system's separators.
                using (Image image = Image.FromFile (imagePath.Replace ('\\', Path.DirectorySeparatorChar))) {
                    // Image.FromFile keeps the file open while the image lives, so a copy is shown
                    // and the loaded image is disposed at once, leaving the file free.
                    pictureInput.Image = new Bitmap (image);
                }
            }
            // For example, document "Invoice" at page 2 of 7 shows "Invoice  2/7"; with no
            // document name the label is empty.
            lblPage.Text = string.IsNullOrEmpty (documentName) ? string.Empty : string.Format ("{0}  {1}/{2}", documentName, pageNumber, pageCount);
            m_updatingPage = true;
            // Range and value are set while the flag is up. pageCount 5 with pageNumber 3 gives a
            // range of 1 to 5 and a value of 3. pageCount 0 gives 0 to 0, so pageNumber must then
            // be 0, since a value outside the range throws.
            numPage.Minimum = pageCount > 0 ? 1 : 0;
            numPage.Maximum = pageCount;
            numPage.Value = pageNumber;
            m_updatingPage = false;
        }

        private void btnOk_Click (object sender, EventArgs e)
        {
            // The warning does not stop the dialog; it still closes with OK afterwards.
            if (checkOCR.Checked && listLanguages.CheckedItems.Count == 0) {
                EclipseMessageBox.ShowMessage (this, Resources.Message_NoLanguageSelected, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            }
            DialogResult = DialogResult.OK;
        }

        private void numPage_ValueChanged (object sender, EventArgs e)
        {
            if (!m_updatingPage && GoToPage != null) {
                // The page box is one-based and GoToPage takes a zero-based index, so showing 3
                // raises index 2.
                GoToPage (this, new GoToPageEventArgs ((int)numPage.Value - 1));
            }
        }

        private void UpdateEnabled ()
        {
            // OCR options need both an engine that offers OCR and the OCR box checked; compression
            // options depend only on their own box.
            checkOCR.Enabled = OCRAvailable;
            checkFastMode.Enabled = checkImageOverText.Enabled = listLanguages.Enabled = OCRAvailable && checkOCR.Checked;
            checkDetectPicture.Enabled = checkSnapToWhite.Enabled = checkSuperCompression.Checked;
            trackTextDetail.Enabled = trackPictureDetail.Enabled = trackBackgroundDetail.Enabled = checkSuperCompression.Checked;
        }

        private void Raise (EventHandler handler)
        {
            if (handler != null) {
                handler (this, EventArgs.Empty);
            }
        }

        private static void AddCheck (Control parent, CheckEdit check, string text, int top)
        {
            check.Text = text;
            // Check boxes are placed at the tab's left edge, 276 pixels wide, at the given top.
            check.SetBounds (8, top, 276, 20);
            parent.Controls.Add (check);
        }

        /// <summary>
        /// A quality slider from low (1) to high (5) under its caption.
        /// </summary>
        private void AddTrack (TrackBarControl track, string caption, int top)
        {
            LabelControl label = new LabelControl ();
            label.Text = caption;
            label.Location = new Point (8, top);
            LabelControl low = new LabelControl ();
            low.Text = Resources.Text_Low;
            low.Location = new Point (8, top + 48);
            LabelControl high = new LabelControl ();
            high.Text = Resources.Text_High;
            high.Location = new Point (250, top + 48);
            // The slider, its caption and its Low and High labels always go on the compression
            // tab, with the end labels 48 pixels below the caption.
            track.Properties.Minimum = 1;
            track.Properties.Maximum = 5;
            track.SetBounds (8, top + 18, 276, 30);
            tabSuperCompression.Controls.AddRange (new Control[] { label, track, low, high });
        }

        private SimpleButton NavButton (string text, int left, EventHandler click)
        {
            SimpleButton button = new SimpleButton ();
            button.Text = text;
            // All navigation buttons share the row at y 332 inside the preview group.
            button.SetBounds (left, 332, 25, 23);
            button.Click += click;
            return button;
        }
    }
}
