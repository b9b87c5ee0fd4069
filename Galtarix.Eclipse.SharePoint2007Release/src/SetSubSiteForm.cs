/*
 * A fixed-size dialog that lists the subsites of RootURL not used yet and lets the user pick one.
 * The caller must set RootURL, the credentials, CatchedListSubSites and ListSubSitesUsed before
 * showing it. OnLoad takes the site list from the cache when RootURL has an entry, and otherwise
 * asks the server through ConnectorFactory. Clicking OK, or double-clicking a site, stores the
 * selection in SelectedSubSite and closes the dialog with DialogResult.OK.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Galtarix.Eclipse.EclipseTools;
using Galtarix.Eclipse.Release.SharePoint;
using Galtarix.Eclipse.SharePoint2007Release.Properties;

namespace Galtarix.Eclipse.SharePoint2007Release
{
    /// <summary>
    /// Picks one of the sites below the root URL that is not used yet. The sites read from the
    /// server are kept per root URL in CatchedListSubSites, so the server is asked once.
    /// </summary>
    public class SetSubSiteForm : FormBase
    {
        private readonly LabelControl lblSubSites = new LabelControl();
        private readonly ListBoxControl lstSubSites = new ListBoxControl();
        private readonly SimpleButton btnOK = new SimpleButton();
        private readonly SimpleButton btnCancel = new SimpleButton();

        public SetSubSiteForm()
        {
            Text = Resources.MessageCaption;
            ClientSize = new Size(360, 300);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            lblSubSites.Text = "Subsites:";
            lblSubSites.Location = new Point(12, 12);
            lstSubSites.SetBounds(12, 32, 336, 220);
            // A double click goes through OK's click, so it also sets SelectedSubSite and closes
            // the dialog the same way.
            lstSubSites.DoubleClick += (s, e) => btnOK.PerformClick();
            btnOK.Text = "OK";
            btnOK.SetBounds(192, 264, 75, 23);
            // SelectedSubSite stays null when no item is selected.
            btnOK.Click += (s, e) => SelectedSubSite = lstSubSites.SelectedItem as SiteDataBackend;
            btnOK.DialogResult = DialogResult.OK;
            btnCancel.Text = "Cancel";
            btnCancel.SetBounds(273, 264, 75, 23);
            btnCancel.DialogResult = DialogResult.Cancel;
            Controls.AddRange(new Control[] { lblSubSites, lstSubSites, btnOK, btnCancel });
            AcceptButton = btnOK;
            CancelButton = btnCancel;
        }

        public string RootURL { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public string Domain { get; set; }

        /// <summary>
        /// Owned by the caller and filled here: one entry per root URL whose site list was read
        /// successfully.
        /// </summary>
        public SortedList<string, List<SiteDataBackend>> CatchedListSubSites { get; set; }

        /// <summary>
        /// Compared with List.Contains, so a site counts as used only when it is equal to an entry
        /// under SiteDataBackend's own Equals.
        /// </summary>
        public List<SiteDataBackend> ListSubSitesUsed { get; set; }

        public SiteDataBackend SelectedSubSite { get; private set; }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            List<SiteDataBackend> subSites;
            // CatchedListSubSites and RootURL must both be non-null here; SortedList throws for a
            // null key.
            if (!CatchedListSubSites.TryGetValue(RootURL, out subSites))
            {
                try
                {
                    subSites = ConnectorFactory.CreateConnector(RootURL, UserName, Password, Domain, false).GetSubSites();
                    // Only a successful read is cached, so after an error the server is asked
                    // again the next time the dialog opens.
                    CatchedListSubSites[RootURL] = subSites;
                }
                catch (Exception ex)
                {
                    XtraMessageBox.Show(this, ex.Message, Resources.MessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                    // After the error message the dialog shows an empty list.
                    subSites = new List<SiteDataBackend>();
                }
            }
            foreach (SiteDataBackend subSite in subSites)
            {
                if (!ListSubSitesUsed.Contains(subSite))
                {
                    lstSubSites.Items.Add(subSite);
                }
            }
            // With nothing to pick, OK is disabled and the dialog can only be cancelled; otherwise
            // the first site is preselected so that OK works at once.
            btnOK.Enabled = lstSubSites.ItemCount > 0;
            if (lstSubSites.ItemCount > 0)
            {
                lstSubSites.SelectedIndex = 0;
            }
        }
    }
}
