/*
 * Dialog that edits the quoting flag and the one-character field delimiter of a
 * BasicIndexGeneratorSettings. Callers fill it with InitializeForm, show it, then copy the edits
 * back with UpdateSettingsByControls. OK clears the cancel flag and closes the form. The closing
 * handler then refuses that close while the delimiter box is empty and sets the flag back, so a
 * later Cancel or window close is not blocked.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Galtarix.VRS.UI.Common.BasicExporters.Settings;

namespace Galtarix.VRS.UI.Common.BasicExporters.UI
{
    public partial class SReleaseTXTDocumentIndexSetupForm : XtraForm, IIndexSetupForm<BasicIndexGeneratorSettings>
    {
        /// <summary>
        /// Stays true unless OK was just clicked, so only a close started by OK is checked for an
        /// empty delimiter.
        /// </summary>
        private bool cancel = true;

        public SReleaseTXTDocumentIndexSetupForm()
        {
            InitializeComponent();
            this.FormClosing += MReleaseTXTDocumentIndexSetupForm_FormClosing;
        }

        private void MReleaseTXTDocumentIndexSetupForm_FormClosing(Object sender, FormClosingEventArgs e)
        {

            if (!cancel && String.IsNullOrEmpty(txtFieldDelimiter.Text))
            {
                cancel = e.Cancel = true;
                txtFieldDelimiter.Focus();
            }
        }

        private void btnOK_Click(Object sender, EventArgs e)
        {
            cancel = false;
            this.Close();
        }

        public void InitializeForm(BasicIndexGeneratorSettings settings)
        {
            // With null settings the controls keep their designer defaults.
            if (settings == null)
                return; //Can not update the form from the null variable.
            UpdateControlsBy(settings);
            UpdateUI_UpdateFormLogic();
        }

        private void UpdateUI_UpdateFormLogic()
        {
            //Nothing to do.
        }

        private void UpdateControlsBy(BasicIndexGeneratorSettings settings)
        {
            this.checkEditEncloseIndexDataFieldsInDoubleQuotes.Checked = settings.IsDoubleQuoted;
            this.txtFieldDelimiter.Text = settings.Delimiter.ToString();
        }

        public void UpdateSettingsByControls(BasicIndexGeneratorSettings settings)
        {
            settings.IsDoubleQuoted = this.checkEditEncloseIndexDataFieldsInDoubleQuotes.Checked;
            // Only the first character is kept, and the closing check keeps the box non-empty
            // whenever OK closes the form.
            settings.Delimiter = this.txtFieldDelimiter.Text[0];
        }
    }
}
