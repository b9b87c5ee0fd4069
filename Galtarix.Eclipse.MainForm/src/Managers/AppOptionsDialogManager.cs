/*
 * Shows a modal dialog that edits the shared AppSettingsManager instance live in a PropertyGrid
 * and records the old value of each edit as it happens. On OK the settings are saved and
 * ApplicationSettingsChanged is raised. Any other result writes the recorded old values back in
 * reverse order. Initialize must run before the Help button is clicked, because only Initialize
 * sets the help manager.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Galtarix.Eclipse.EclipseTools;
using Galtarix.Eclipse.EclipseTools.ShortcutKey;
using Galtarix.VRS.UI.Common.Tools;
using EclipseToolsManager = Galtarix.Eclipse.EclipseTools.EclipseToolsManager;

namespace Galtarix.Eclipse.GeneralUI
{
    /// <summary>
    /// The application options dialog: the application settings in a property grid. OK keeps the
    /// changes (saved to the profile, ApplicationSettingsChanged raised), Cancel puts the old
    /// values back, Help opens the dialog's help topic.
    /// </summary>
    public class AppOptionsDialogManager
    {
        /// <summary>
        /// This is created lazily in GetInstance without locking, and one instance is shared by
        /// every caller.
        /// </summary>
        private static AppOptionsDialogManager sm_instance;

        private HelpManager m_helpManager;

        public static AppOptionsDialogManager GetInstance()
        {
            if (sm_instance == null)
            {
                sm_instance = new AppOptionsDialogManager();
            }
            return sm_instance;
        }

        public void Initialize(EclipseToolsManager eclipseToolsManager, LogManager logManager, HelpManager helpManager, ShortcutKeysManager shortcutKeysManager)
        {
            // The Help button's click handler uses this.
            m_helpManager = helpManager;
        }

        public DialogResult ShowDialog(IWin32Window owner)
        {
            AppSettingsManager settings = AppSettingsManager.GetInstance();
            // The values changed in the grid, oldest first, to put back on Cancel.
            List<KeyValuePair<PropertyDescriptor, object>> changes = new List<KeyValuePair<PropertyDescriptor, object>>();
            using (Form dialog = new Form())
            {
                dialog.Text = "Options";
                dialog.Size = new Size(520, 560);
                dialog.StartPosition = FormStartPosition.CenterParent;
                dialog.ShowInTaskbar = false;
                // The grid writes straight into the live settings object, so edits take effect
                // before OK is pressed, which is why Cancel has to undo them.
                PropertyGrid grid = new PropertyGrid { Dock = DockStyle.Fill, SelectedObject = settings };
                grid.PropertyValueChanged += delegate(object sender, PropertyValueChangedEventArgs e)
                {
                    // Each edit adds its own entry, so a property edited twice gets two entries.
                    changes.Add(new KeyValuePair<PropertyDescriptor, object>(e.ChangedItem.PropertyDescriptor, e.OldValue));
                };
                FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
                Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
                Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
                Button help = new Button { Text = "Help" };
                help.Click += delegate { m_helpManager.ShowHelp(HelpID.OptionsDialog); };
                // With right-to-left flow, the first control added sits at the right edge, so the
                // order reads Help, OK, Cancel from left to right.
                buttons.Controls.AddRange(new Control[] { cancel, ok, help });
                dialog.Controls.Add(grid);
                dialog.Controls.Add(buttons);
                dialog.AcceptButton = ok;
                dialog.CancelButton = cancel;

                // Closing from the title bar or pressing Escape returns Cancel, which takes the
                // restore path.
                DialogResult result = dialog.ShowDialog(owner);
                if (result == DialogResult.OK)
                {
                    settings.SaveSettings();
                    settings.RaiseApplicationSettingsChanged();
                }
                else
                {
                    // Going newest first matters: if a property goes A→B→C, the list holds A then
                    // B, so reverse order sets B and then A and ends at A, while forward order
                    // would end at B.
                    for (int i = changes.Count - 1; i >= 0; i--)
                    {
                        changes[i].Key.SetValue(settings, changes[i].Value);
                    }
                }
                return result;
            }
        }
    }
}
