using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Galtarix.Eclipse.EclipseStorage.Metadata;
using Galtarix.Eclipse.EclipseTools;
using Galtarix.Eclipse.EclipseTools.ShortcutKey;
using Galtarix.Eclipse.JobsManagement;
using Galtarix.VRS.UI.Common.Tools;
using EclipseToolsManager = Galtarix.Eclipse.EclipseTools.EclipseToolsManager;

namespace Galtarix.Eclipse.GeneralUI
{
    /// <summary>
    /// The key-from-image pane: one row an index field of the current document (label and
    /// value; a drop-down for a field with a list of values).
    /// </summary>
    public class KeyFromImageUI : UserControl
    {
        public readonly TableLayoutPanel FieldsPanel = new TableLayoutPanel();

        public KeyFromImageUI()
        {
            FieldsPanel.Dock = DockStyle.Fill;
            FieldsPanel.AutoScroll = true;
            FieldsPanel.ColumnCount = 2;
            FieldsPanel.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            FieldsPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            Controls.Add(FieldsPanel);
        }
    }

    /// <summary>
    /// Keys the index values of the current document from the image: fills the pane with the
    /// job's index fields and the document's values, stores a value typed in (validated by the
    /// jobs manager), and finds the next document whose index values are not valid. The
    /// first/previous/next/last document requests of the ribbon go out as events.
    /// </summary>
    public class KeyFromImageManager
    {
        private static KeyFromImageManager sm_instance;

        private KeyFromImageUI m_ui;
        private JobsManager m_jobsManager;
        private bool m_filling;
        // The document whose values the boxes show.
        private DiskDocument m_document;

        public event EventHandler GoToFirstDocument;
        public event EventHandler GoToPreviousDocument;
        public event EventHandler GoToNextDocument;
        public event EventHandler GoToLastDocument;

        public static KeyFromImageManager GetInstance()
        {
            if (sm_instance == null)
            {
                sm_instance = new KeyFromImageManager();
            }
            return sm_instance;
        }

        public void Initialize(KeyFromImageUI keyFromImageUI, EclipseToolsManager eclipseToolsManager, AppSettingsManager appSettingsManager,
            LogManager logManager, ShortcutKeysManager shortcutKeysManager, JobsManager jobsManager, EclipseViewersManager viewersManager)
        {
            m_ui = keyFromImageUI;
            m_jobsManager = jobsManager;
            m_jobsManager.CurrentJobChanged += JobsManager_Changed;
            m_jobsManager.CurrentBatchChanged += JobsManager_Changed;
            m_jobsManager.CurrentDocumentChanged += JobsManager_Changed;
            m_jobsManager.IndexFieldsListChanged += JobsManager_Changed;
            m_jobsManager.IndexValueChanged += JobsManager_Changed;
            // A field's new label, type or choice values show at once.
            m_jobsManager.CurrentIndexFieldSettingsChanged += JobsManager_Changed;
            m_jobsManager.CurrentBatchClosing += JobsManager_CurrentBatchClosing;
            FillFields();
        }

        public void Exit()
        {
            if (m_jobsManager != null)
            {
                m_jobsManager.CurrentJobChanged -= JobsManager_Changed;
                m_jobsManager.CurrentBatchChanged -= JobsManager_Changed;
                m_jobsManager.CurrentDocumentChanged -= JobsManager_Changed;
                m_jobsManager.IndexFieldsListChanged -= JobsManager_Changed;
                m_jobsManager.IndexValueChanged -= JobsManager_Changed;
                m_jobsManager.CurrentIndexFieldSettingsChanged -= JobsManager_Changed;
                m_jobsManager.CurrentBatchClosing -= JobsManager_CurrentBatchClosing;
                m_jobsManager = null;
            }
            sm_instance = null;
        }

        public void RaiseGoToFirstDocument(object sender, EventArgs e)
        {
            Raise(GoToFirstDocument, sender, e);
        }

        public void RaiseGoToPreviousDocument(object sender, EventArgs e)
        {
            Raise(GoToPreviousDocument, sender, e);
        }

        public void RaiseGoToNextDocument(object sender, EventArgs e)
        {
            Raise(GoToNextDocument, sender, e);
        }

        public void RaiseGoToLastDocument(object sender, EventArgs e)
        {
            Raise(GoToLastDocument, sender, e);
        }

        /// <summary>
        /// Moves to the next document after the current one (from the start again at the end)
        /// whose index values are not valid, and makes its first invalid field the current one;
        /// with focusField its value box takes the focus. Returns false when every document is valid.
        /// </summary>
        public bool GoToNextInvalidFieldInBatch(bool focusField)
        {
            DiskBatch batch = m_jobsManager.CurrentBatch;
            if (batch == null || batch.DocumentCount == 0)
            {
                return false;
            }
            List<DiskDocument> documents = batch.Documents.ToList();
            int current = documents.FindIndex(document => document.Number == m_jobsManager.CurrentDocumentNumber);
            for (int i = 1; i <= documents.Count; i++)
            {
                DiskDocument document = documents[(current + i + documents.Count) % documents.Count];
                if (!string.IsNullOrEmpty(document.DocumentInfo.ErrorMessage))
                {
                    m_jobsManager.MoveToDocument(document.Number);
                    Guid fieldId = document.DocumentInfo.InvalidIndexFieldId;
                    if (fieldId != Guid.Empty)
                    {
                        m_jobsManager.SetCurrentIndexField(fieldId);
                        if (focusField)
                        {
                            FillFields();
                            Control box = m_ui.FieldsPanel.Controls.Cast<Control>().FirstOrDefault(control => fieldId.Equals(control.Tag));
                            if (box != null)
                            {
                                box.Focus();
                            }
                        }
                    }
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Tab in the pane: the next (or previous) field's box takes the focus, after the last the
        /// first again. Returns false when no box has the focus.
        /// </summary>
        public bool SelectNextField(bool forward)
        {
            Control box = FocusedBox;
            // Tab's PreviewKeyDown has entered the box's value: leaving the box does not enter it again.
            m_filling = true;
            bool moved = box != null && m_ui.FieldsPanel.SelectNextControl(box, forward, true, false, true);
            m_filling = false;
            return moved;
        }

        /// <summary>
        /// The field's box that has the focus; null when none has it.
        /// </summary>
        private Control FocusedBox
        {
            get { return m_ui.FieldsPanel.Controls.Cast<Control>().FirstOrDefault(control => control.Tag is Guid && control.ContainsFocus); }
        }

        private static void Raise(EventHandler handler, object sender, EventArgs e)
        {
            if (handler != null)
            {
                handler(sender, e);
            }
        }

        private void JobsManager_Changed(object sender, EventArgs e)
        {
            if (m_ui.InvokeRequired)
            {
                m_ui.BeginInvoke(new EventHandler(JobsManager_Changed), sender, e);
                return;
            }
            // A value typed in comes back as IndexValueChanged while its box still has the focus:
            // the other boxes show the values it brought (a database look-up fills them). Any other
            // change (another document, batch, job or fields) fills every box anew.
            if (m_jobsManager != null && (!m_ui.FieldsPanel.ContainsFocus || !(e is IndexValueChangedEventArgs)))
            {
                FillFields();
            }
            else if (m_jobsManager != null && m_jobsManager.CurrentDocument != null)
            {
                m_filling = true;
                foreach (Control box in m_ui.FieldsPanel.Controls.Cast<Control>().Where(control => control.Tag is Guid && !control.ContainsFocus))
                {
                    IndexValueData value = m_jobsManager.CurrentDocument.GetIndexValueData((Guid)box.Tag);
                    box.Text = value == null ? string.Empty : value.Value;
                }
                m_filling = false;
            }
        }

        /// <summary>
        /// A value typed into the focused box and not yet left (a ribbon click leaves the focus
        /// there) is stored in the document it was typed for before its box goes, or its batch closes.
        /// </summary>
        private void StoreFocusedValue()
        {
            Control focused = FocusedBox;
            if (focused != null)
            {
                Box_ValueEntered(focused, EventArgs.Empty);
            }
        }

        private void JobsManager_CurrentBatchClosing(object sender, EventArgs e)
        {
            if (!m_ui.InvokeRequired)
            {
                StoreFocusedValue();
            }
        }

        /// <summary>
        /// One row an index field of the job, with the current document's value.
        /// </summary>
        private void FillFields()
        {
            StoreFocusedValue();
            m_filling = true;
            TableLayoutPanel panel = m_ui.FieldsPanel;
            panel.SuspendLayout();
            foreach (Control control in panel.Controls.Cast<Control>().ToList())
            {
                control.Dispose();
            }
            panel.RowCount = 0;
            DiskDocument document = m_jobsManager.CurrentDocument;
            m_document = document;
            IndexField[] fields = m_jobsManager.IndexFieldsList;
            if (fields != null && document != null)
            {
                foreach (IndexField field in fields)
                {
                    IndexValueData value = document.GetIndexValueData(field.Id);
                    Label label = new Label { Text = field.Label, AutoSize = true, Anchor = AnchorStyles.Left };
                    Control box;
                    if (field.FieldType == IndexFieldInfo.Type.ChoiceList)
                    {
                        ComboBox combo = new ComboBox { DropDownStyle = ComboBoxStyle.DropDown };
                        foreach (string availableValue in field.AvailableValues)
                        {
                            string tag, description;
                            m_jobsManager.CurrentJob.DefaultIndexValue.ExtractChoiceListValue(availableValue, out tag, out description);
                            combo.Items.Add(tag);
                        }
                        // A value picked from the list is the box's text only after SelectedIndexChanged.
                        combo.SelectedIndexChanged += (sender, e) => { combo.Text = Convert.ToString(combo.SelectedItem); Box_ValueEntered(sender, e); };
                        box = combo;
                    }
                    else
                    {
                        box = new TextBox { ReadOnly = field.ReadOnly };
                    }
                    box.Text = value == null ? string.Empty : value.Value;
                    box.Tag = field.Id;
                    box.Dock = DockStyle.Fill;
                    box.Validated += Box_ValueEntered;
                    box.PreviewKeyDown += Box_PreviewKeyDown;
                    if (value != null && !string.IsNullOrEmpty(value.ErrorMessage))
                    {
                        box.BackColor = Color.MistyRose;
                    }
                    panel.RowCount++;
                    panel.Controls.Add(label, 0, panel.RowCount - 1);
                    panel.Controls.Add(box, 1, panel.RowCount - 1);
                }
                // An empty last row takes the pane's free height, so each row stays as high as its box.
                panel.RowCount++;
            }
            panel.ResumeLayout();
            m_filling = false;
        }

        /// <summary>
        /// Tab and Return keep the typed value as leaving the box does.
        /// </summary>
        private void Box_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyCode == Keys.Tab || e.KeyCode == Keys.Return)
            {
                Box_ValueEntered(sender, e);
            }
        }

        private void Box_ValueEntered(object sender, EventArgs e)
        {
            Control box = (Control)sender;
            DiskDocument document = m_jobsManager == null ? null : m_document;
            if (m_filling || document == null)
            {
                return;
            }
            Guid id = (Guid)box.Tag;
            // A box left as it was filled (empty for a field with no value) stores nothing.
            IndexValueData value = document.GetIndexValueData(id);
            if ((value == null ? string.Empty : value.Value ?? string.Empty) == box.Text)
            {
                box.BackColor = SystemColors.Window;
                return;
            }
            try
            {
                if (document == m_jobsManager.CurrentDocument)
                {
                    m_jobsManager.SetIndexValue(id, box.Text, 100, true);
                }
                else
                {
                    document.SetIndexValue(id, box.Text, 100, true, true);
                }
                box.BackColor = SystemColors.Window;
            }
            catch (Exception ex)
            {
                box.BackColor = Color.MistyRose;
                LogManager.GetInstance().Log(this, ex, LogLevel2.Warning);
                EclipseMessageBox.ShowException(m_ui, ex);
            }
        }
    }
}
