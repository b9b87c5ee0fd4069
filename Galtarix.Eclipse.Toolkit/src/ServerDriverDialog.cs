/*
 * A Windows Forms dialog ties its buttons, text boxes, check box, radio group and status label to
 * controllers exposed by a ServerDriverManager. User edits flow from control events into each
 * controller's Value, and controller change callbacks flow back into the controls. The constructor
 * builds the controls, gives the manager this form, registers every control with its controller
 * and callback, and only then lets the manager initialize. Each change callback ends in
 * CommonChanged, which copies the controller's Enabled state to its control and the manager's
 * DialogResult to the form, while Init and Stop recolor the Go/Stop/Reset buttons and toggle the
 * tab contents.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Galtarix.Eclipse.Toolkit.Controllers;

namespace Galtarix.Eclipse.Toolkit
{
    /// <summary>
    /// This is the main dialog that the user works with.
    /// </summary>
    public class ServerDriverDialog : Form
    {
        private ServerDriverManager m_Manager;
        /// <summary>
        /// Stays false until m_Manager.Initialize has returned, so control events raised by
        /// InitializeComponent or during manager initialization are not written back into the
        /// controllers.
        /// </summary>
        private bool m_Initialized;

        /// <summary>
        /// The order matters: controls must exist before AddControl receives them, and the manager
        /// holds this form and all registrations before Initialize runs.
        /// </summary>
        public ServerDriverDialog(ServerDriverManager manager)
        {
            InitializeComponent();
            // Nothing has set Parent yet inside the constructor, so this centers the dialog on the
            // screen.
            PositionDialog();

            m_Manager = manager;
            m_Manager.Form = this;
            HookupDialogManagerControllers();

            m_Manager.Initialize();
            // From here on, the *_TextChanged and *_CheckedChanged handlers forward user edits to
            // the controllers.
            m_Initialized = true;
        }

        private void HookupDialogManagerControllers()
        {
            // Buttons register CommonChanged directly because they carry no value to copy back,
            // only an enabled state.
            m_Manager.BrowseImageFolder.AddControl(buttonBrowseImageFolder, CommonChanged);
            m_Manager.OpenSettingsFile.AddControl(buttonOpenSettingsFile, CommonChanged);
            m_Manager.SaveSettingsFile.AddControl(buttonSaveSettingsFile, CommonChanged);
            m_Manager.Go.AddControl(buttonGo, CommonChanged);
            m_Manager.Stop.AddControl(buttonStop, CommonChanged);
            m_Manager.Reset.AddControl(buttonReset, CommonChanged);

            m_Manager.Seconds.AddControl(textBoxSeconds, SecondsChanged);
            m_Manager.Minutes.AddControl(textBoxMinutes, MinutesChanged);
            m_Manager.ImageCount.AddControl(textBoxImageCount, ImageCountChanged);
            m_Manager.ImageFolder.AddControl(textBoxImageFolder, ImageFolderChanged);
            m_Manager.RandomDeliveryRate.AddControl(checkBoxRandomDelivery, DeliveryRateChanged);
            // The group box is registered rather than the radio buttons, so CommonChanged enables
            // or disables both radio buttons together through their container.
            m_Manager.RandomInputFolder.AddControl(groupBoxInputFolderSelection, InputFolderChanged);
            m_Manager.DriverStatusLabel.AddControl(labelDriverStatusText, DriverStatusChanged);
        }

        private void PositionDialog()
        {
            if (this.Parent != null)
            {
                CenterToParent();
            }
            else
            {
                CenterToScreen();
            }
        }

        /// <summary>
        /// Picks the running or idle layout from whether the image feeder thread is alive: running
        /// disables tab contents and highlights Stop, idle enables them and highlights Go and
        /// Reset. Only direct children of each tab page are toggled; nested controls follow their
        /// container.
        /// </summary>
        public void Init()
        {
            if (ScannerSource.ServerDriverSettings.ThreadImageFeeder.IsAlive)
            {
                buttonGo.BackColor = Color.White;
                buttonStop.BackColor = Color.Red;
                buttonReset.BackColor = Color.White;
                foreach (TabPage tp in tabControlMain.TabPages)
                {
                    foreach (Control c in tp.Controls)
                    {
                        c.Enabled = false;
                    }
                }
            }
            else
            {
                buttonGo.BackColor = Color.LimeGreen;
                buttonStop.BackColor = Color.White;
                buttonReset.BackColor = Color.Yellow;
                foreach (TabPage tp in tabControlMain.TabPages)
                {
                    foreach (Control c in tp.Controls)
                    {
                        c.Enabled = true;
                    }
                }
            }

            listBoxInputFolders.Items.Clear();
            listBoxInputFolders.Items.AddRange(ScannerSource.ServerDriverSettings.InputFolders.ToArray());
            // The list box is disabled in both states, so it only displays the folders and is not
            // edited here.
            listBoxInputFolders.Enabled = false;
        }

        private void buttonOpenSettingsFile_Click(object sender, EventArgs e)
        {
            m_Manager.OpenSettingsFile.Push();

            ScannerSource.ServerDriverSettings.InputFolders.Clear();
            // After the push, the settings' InputFolders list is rebuilt from the list box items,
            // so whatever the list box holds at that moment becomes the folder list.
            ScannerSource.ServerDriverSettings.InputFolders.AddRange(listBoxInputFolders.Items);
        }

        private void buttonSaveSettingsFile_Click(object sender, EventArgs e)
        {
            m_Manager.SaveSettingsFile.Push();
        }

        private void buttonBrowseImageFolder_Click(object sender, EventArgs e)
        {
            m_Manager.BrowseImageFolder.Push();
        }

        private void buttonGo_Click(object sender, EventArgs e)
        {
            // Both a source image folder and at least one input folder are required; an empty
            // folder string or an empty list stops the start.
            if (string.IsNullOrEmpty(ScannerSource.ServerDriverSettings.SourceImageFolder) ||
                ScannerSource.ServerDriverSettings.InputFolders.Count == 0)
            {
                MessageBox.Show("Sorry, cannot start without all folders being selected.", "VRS Server Driver", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                // buttonGo has DialogResult.OK and is the AcceptButton, so clicking it or pressing
                // Enter would close the modal dialog; resetting to None keeps it open after the
                // warning.
                DialogResult = DialogResult.None;
                return;
            }

            m_Manager.Go.Push();
        }

        /// <summary>
        /// Restores the idle layout (controls enabled, Go green, Reset yellow) before pushing Stop,
        /// without checking the feeder thread as Init does.
        /// </summary>
        private void buttonStop_Click(object sender, EventArgs e)
        {
            foreach (TabPage tp in tabControlMain.TabPages)
            {
                foreach (Control c in tp.Controls)
                {
                    {
                        c.Enabled = true;
                    }
                }
            }
            buttonGo.BackColor = Color.LimeGreen;
            buttonStop.BackColor = Color.White;
            buttonReset.BackColor = Color.Yellow;
            m_Manager.Stop.Push();
        }

        private void buttonReset_Click(object sender, EventArgs e)
        {
            m_Manager.Reset.Push();
        }

        private void SecondsChanged(object sender, ChangedEventArgs e)
        {
            // Setting Text raises textBoxSeconds_TextChanged, which writes the text back to the
            // controller once m_Initialized is true.
            textBoxSeconds.Text = m_Manager.Seconds.Value;
            CommonChanged(sender, e);
        }

        private void MinutesChanged(object sender, ChangedEventArgs e)
        {
            textBoxMinutes.Text = m_Manager.Minutes.Value;
            CommonChanged(sender, e);
        }

        private void ImageCountChanged(object sender, ChangedEventArgs e)
        {
            textBoxImageCount.Text = m_Manager.ImageCount.Value;
            CommonChanged(sender, e);
        }

        private void ImageFolderChanged(object sender, ChangedEventArgs e)
        {
            textBoxImageFolder.Text = m_Manager.ImageFolder.Value;
            CommonChanged(sender, e);
        }

        private void DeliveryRateChanged(object sender, ChangedEventArgs e)
        {
            checkBoxRandomDelivery.Checked = m_Manager.RandomDeliveryRate.Value;
            CommonChanged(sender, e);
        }

        private void InputFolderChanged(object sender, ChangedEventArgs e)
        {
            // Checking one radio button unchecks the other in the same group, and both raise
            // radioButton_CheckedChanged.
            if (m_Manager.RandomInputFolder.Value)
            {
                radioButtonRandom.Checked = true;
            }
            else
            {
                radioButtonOrdered.Checked = true;
            }
            CommonChanged(sender, e);
        }

        private void DriverStatusChanged(object sender, ChangedEventArgs e)
        {
            labelDriverStatusText.Text = m_Manager.DriverStatusLabel.Value;
            CommonChanged(sender, e);
        }

        /// <summary>
        /// e.Control is cast to Control, so a controller must report the WinForms control it was
        /// registered with. The cast is unchecked.
        /// </summary>
        private void CommonChanged(object sender, ChangedEventArgs e)
        {
            Control c = (Control)e.Control;
            c.Enabled = e.Controller.Enabled;
            // On a modal form, any value other than None closes the dialog with that result, so
            // the manager can end the dialog from any controller change.
            DialogResult = m_Manager.DialogResult;
        }

        /// <summary>
        /// Text is forwarded as a raw string. The only limits here are the MaxLength settings: 2
        /// characters for seconds, 4 for minutes and 7 for the image count.
        /// </summary>
        private void textBoxSeconds_TextChanged(object sender, EventArgs e)
        {
            if (m_Initialized)
            {
                m_Manager.Seconds.Value = textBoxSeconds.Text;
            }
        }

        private void textBoxMinutes_TextChanged(object sender, EventArgs e)
        {
            if (m_Initialized)
            {
                m_Manager.Minutes.Value = textBoxMinutes.Text;
            }
        }

        private void textBoxImageCount_TextChanged(object sender, EventArgs e)
        {
            if (m_Initialized)
            {
                m_Manager.ImageCount.Value = textBoxImageCount.Text;
            }
        }

        private void checkBoxRandomDelivery_CheckedChanged(object sender, EventArgs e)
        {
            if (m_Initialized)
            {
                m_Manager.RandomDeliveryRate.Value = checkBoxRandomDelivery.Checked;
            }
        }

        /// <summary>
        /// Both radio buttons share this handler and it reads radioButtonRandom rather than sender,
        /// so either event yields the current choice: true for Random, false for Ordered.
        /// </summary>
        private void radioButton_CheckedChanged(object sender, EventArgs e)
        {
            if (m_Initialized)
            {
                m_Manager.RandomInputFolder.Value = radioButtonRandom.Checked;
            }
        }

        private void textBoxImageFolder_TextChanged(object sender, EventArgs e)
        {
            if (m_Initialized)
            {
                m_Manager.ImageFolder.Value = textBoxImageFolder.Text;
            }
        }

        /// <summary>
        /// This also fires when DriverStatusChanged sets the label, so a status change is passed
        /// back into the same controller.
        /// </summary>
        private void labelDriverStatusText_TextChanged(object sender, EventArgs e)
        {
            if (m_Initialized)
            {
                m_Manager.DriverStatusLabel.Value = labelDriverStatusText.Text;
            }
        }

        #region Methods

        /// <summary>
        /// Disposes the designer component container when disposing is true, then lets Form release
        /// the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ServerDriverDialog));
            this.labelDriverStatusText = new System.Windows.Forms.Label();
            this.labelDriverStatus = new System.Windows.Forms.Label();
            this.buttonGo = new System.Windows.Forms.Button();
            this.buttonStop = new System.Windows.Forms.Button();
            this.buttonOpenSettingsFile = new System.Windows.Forms.Button();
            this.buttonSaveSettingsFile = new System.Windows.Forms.Button();
            this.buttonReset = new System.Windows.Forms.Button();
            this.tabDelivery = new System.Windows.Forms.TabPage();
            this.textBoxImageFolder = new System.Windows.Forms.TextBox();
            this.textBoxImageCount = new System.Windows.Forms.TextBox();
            this.textBoxMinutes = new System.Windows.Forms.TextBox();
            this.textBoxSeconds = new System.Windows.Forms.TextBox();
            this.buttonBrowseImageFolder = new System.Windows.Forms.Button();
            this.groupBoxInputFolderSelection = new System.Windows.Forms.GroupBox();
            this.radioButtonOrdered = new System.Windows.Forms.RadioButton();
            this.radioButtonRandom = new System.Windows.Forms.RadioButton();
            this.checkBoxRandomDelivery = new System.Windows.Forms.CheckBox();
            this.labelImages = new System.Windows.Forms.Label();
            this.labelImageCount = new System.Windows.Forms.Label();
            this.labelMinutes = new System.Windows.Forms.Label();
            this.labelTotalTime = new System.Windows.Forms.Label();
            this.labelSeconds = new System.Windows.Forms.Label();
            this.labelTimeBetween = new System.Windows.Forms.Label();
            this.tabFolderSelect = new System.Windows.Forms.TabPage();
            this.listBoxInputFolders = new System.Windows.Forms.ListBox();
            this.tabControlMain = new System.Windows.Forms.TabControl();
            this.tabDelivery.SuspendLayout();
            this.groupBoxInputFolderSelection.SuspendLayout();
            this.tabFolderSelect.SuspendLayout();
            this.tabControlMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelDriverStatusText
            // 
            this.labelDriverStatusText.Font = new System.Drawing.Font("Trebuchet MS", 14.25F);
            this.labelDriverStatusText.Location = new System.Drawing.Point(201, 132);
            this.labelDriverStatusText.Name = "labelDriverStatusText";
            this.labelDriverStatusText.Size = new System.Drawing.Size(261, 24);
            this.labelDriverStatusText.TabIndex = 7;
            this.labelDriverStatusText.Text = "Stopped";
            this.labelDriverStatusText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelDriverStatusText.TextChanged += new System.EventHandler(this.labelDriverStatusText_TextChanged);
            // 
            // labelDriverStatus
            // 
            this.labelDriverStatus.AutoSize = true;
            this.labelDriverStatus.Font = new System.Drawing.Font("Trebuchet MS", 14.25F);
            this.labelDriverStatus.Location = new System.Drawing.Point(12, 132);
            this.labelDriverStatus.Name = "labelDriverStatus";
            this.labelDriverStatus.Size = new System.Drawing.Size(183, 24);
            this.labelDriverStatus.TabIndex = 4;
            this.labelDriverStatus.Text = "Server driver status:";
            this.labelDriverStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // buttonGo
            // 
            this.buttonGo.BackColor = System.Drawing.Color.LimeGreen;
            this.buttonGo.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonGo.Font = new System.Drawing.Font("Trebuchet MS", 24F, System.Drawing.FontStyle.Bold);
            this.buttonGo.Location = new System.Drawing.Point(12, 12);
            this.buttonGo.Name = "buttonGo";
            this.buttonGo.Size = new System.Drawing.Size(110, 98);
            this.buttonGo.TabIndex = 1;
            this.buttonGo.Text = "Go";
            this.buttonGo.UseVisualStyleBackColor = false;
            this.buttonGo.Click += new System.EventHandler(this.buttonGo_Click);
            // 
            // buttonStop
            // 
            this.buttonStop.BackColor = System.Drawing.Color.Red;
            this.buttonStop.Font = new System.Drawing.Font("Trebuchet MS", 24F, System.Drawing.FontStyle.Bold);
            this.buttonStop.Location = new System.Drawing.Point(182, 12);
            this.buttonStop.Name = "buttonStop";
            this.buttonStop.Size = new System.Drawing.Size(110, 98);
            this.buttonStop.TabIndex = 2;
            this.buttonStop.Text = "Stop";
            this.buttonStop.UseVisualStyleBackColor = false;
            this.buttonStop.Click += new System.EventHandler(this.buttonStop_Click);
            // 
            // buttonOpenSettingsFile
            // 
            this.buttonOpenSettingsFile.Font = new System.Drawing.Font("Trebuchet MS", 14.25F);
            this.buttonOpenSettingsFile.Location = new System.Drawing.Point(554, 12);
            this.buttonOpenSettingsFile.Name = "buttonOpenSettingsFile";
            this.buttonOpenSettingsFile.Size = new System.Drawing.Size(124, 40);
            this.buttonOpenSettingsFile.TabIndex = 4;
            this.buttonOpenSettingsFile.Text = "Open";
            this.buttonOpenSettingsFile.UseVisualStyleBackColor = true;
            this.buttonOpenSettingsFile.Click += new System.EventHandler(this.buttonOpenSettingsFile_Click);
            // 
            // buttonSaveSettingsFile
            // 
            this.buttonSaveSettingsFile.Font = new System.Drawing.Font("Trebuchet MS", 14.25F);
            this.buttonSaveSettingsFile.Location = new System.Drawing.Point(554, 70);
            this.buttonSaveSettingsFile.Name = "buttonSaveSettingsFile";
            this.buttonSaveSettingsFile.Size = new System.Drawing.Size(124, 40);
            this.buttonSaveSettingsFile.TabIndex = 5;
            this.buttonSaveSettingsFile.Text = "Save";
            this.buttonSaveSettingsFile.UseVisualStyleBackColor = true;
            this.buttonSaveSettingsFile.Click += new System.EventHandler(this.buttonSaveSettingsFile_Click);
            // 
            // buttonReset
            // 
            this.buttonReset.BackColor = System.Drawing.Color.Yellow;
            this.buttonReset.Font = new System.Drawing.Font("Trebuchet MS", 24F, System.Drawing.FontStyle.Bold);
            this.buttonReset.Location = new System.Drawing.Point(352, 12);
            this.buttonReset.Name = "buttonReset";
            this.buttonReset.Size = new System.Drawing.Size(110, 98);
            this.buttonReset.TabIndex = 6;
            this.buttonReset.Text = "Reset";
            this.buttonReset.UseVisualStyleBackColor = false;
            this.buttonReset.Click += new System.EventHandler(this.buttonReset_Click);
            // 
            // tabDelivery
            // 
            this.tabDelivery.BackColor = System.Drawing.Color.LightGoldenrodYellow;
            this.tabDelivery.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tabDelivery.Controls.Add(this.textBoxImageFolder);
            this.tabDelivery.Controls.Add(this.textBoxImageCount);
            this.tabDelivery.Controls.Add(this.textBoxMinutes);
            this.tabDelivery.Controls.Add(this.textBoxSeconds);
            this.tabDelivery.Controls.Add(this.buttonBrowseImageFolder);
            this.tabDelivery.Controls.Add(this.groupBoxInputFolderSelection);
            this.tabDelivery.Controls.Add(this.checkBoxRandomDelivery);
            this.tabDelivery.Controls.Add(this.labelImages);
            this.tabDelivery.Controls.Add(this.labelImageCount);
            this.tabDelivery.Controls.Add(this.labelMinutes);
            this.tabDelivery.Controls.Add(this.labelTotalTime);
            this.tabDelivery.Controls.Add(this.labelSeconds);
            this.tabDelivery.Controls.Add(this.labelTimeBetween);
            this.tabDelivery.Location = new System.Drawing.Point(4, 36);
            this.tabDelivery.Name = "tabDelivery";
            this.tabDelivery.Size = new System.Drawing.Size(682, 447);
            this.tabDelivery.TabIndex = 2;
            this.tabDelivery.Text = "Delivery Options";
            // 
            // textBoxImageFolder
            // 
            this.textBoxImageFolder.Font = new System.Drawing.Font("Trebuchet MS", 11.25F);
            this.textBoxImageFolder.Location = new System.Drawing.Point(7, 49);
            this.textBoxImageFolder.Name = "textBoxImageFolder";
            this.textBoxImageFolder.ReadOnly = true;
            this.textBoxImageFolder.Size = new System.Drawing.Size(668, 25);
            this.textBoxImageFolder.TabIndex = 12;
            this.textBoxImageFolder.TextChanged += new System.EventHandler(this.textBoxImageFolder_TextChanged);
            // 
            // textBoxImageCount
            // 
            this.textBoxImageCount.Font = new System.Drawing.Font("Trebuchet MS", 9.75F);
            this.textBoxImageCount.Location = new System.Drawing.Point(220, 195);
            this.textBoxImageCount.MaxLength = 7;
            this.textBoxImageCount.Name = "textBoxImageCount";
            this.textBoxImageCount.Size = new System.Drawing.Size(70, 23);
            this.textBoxImageCount.TabIndex = 8;
            this.textBoxImageCount.Text = "1000";
            this.textBoxImageCount.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.textBoxImageCount.TextChanged += new System.EventHandler(this.textBoxImageCount_TextChanged);
            // 
            // textBoxMinutes
            // 
            this.textBoxMinutes.Font = new System.Drawing.Font("Trebuchet MS", 9.75F);
            this.textBoxMinutes.Location = new System.Drawing.Point(155, 163);
            this.textBoxMinutes.MaxLength = 4;
            this.textBoxMinutes.Name = "textBoxMinutes";
            this.textBoxMinutes.Size = new System.Drawing.Size(57, 23);
            this.textBoxMinutes.TabIndex = 5;
            this.textBoxMinutes.Text = "60";
            this.textBoxMinutes.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.textBoxMinutes.TextChanged += new System.EventHandler(this.textBoxMinutes_TextChanged);
            // 
            // textBoxSeconds
            // 
            this.textBoxSeconds.Font = new System.Drawing.Font("Trebuchet MS", 9.75F);
            this.textBoxSeconds.Location = new System.Drawing.Point(177, 95);
            this.textBoxSeconds.MaxLength = 2;
            this.textBoxSeconds.Name = "textBoxSeconds";
            this.textBoxSeconds.Size = new System.Drawing.Size(57, 23);
            this.textBoxSeconds.TabIndex = 1;
            this.textBoxSeconds.Text = "5";
            this.textBoxSeconds.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.textBoxSeconds.TextChanged += new System.EventHandler(this.textBoxSeconds_TextChanged);
            // 
            // buttonBrowseImageFolder
            // 
            this.buttonBrowseImageFolder.Font = new System.Drawing.Font("Trebuchet MS", 12F);
            this.buttonBrowseImageFolder.Location = new System.Drawing.Point(7, 3);
            this.buttonBrowseImageFolder.Name = "buttonBrowseImageFolder";
            this.buttonBrowseImageFolder.Size = new System.Drawing.Size(237, 40);
            this.buttonBrowseImageFolder.TabIndex = 11;
            this.buttonBrowseImageFolder.Text = "Select Source Image Folder";
            this.buttonBrowseImageFolder.UseVisualStyleBackColor = true;
            this.buttonBrowseImageFolder.Click += new System.EventHandler(this.buttonBrowseImageFolder_Click);
            // 
            // groupBoxInputFolderSelection
            // 
            this.groupBoxInputFolderSelection.Controls.Add(this.radioButtonOrdered);
            this.groupBoxInputFolderSelection.Controls.Add(this.radioButtonRandom);
            this.groupBoxInputFolderSelection.Font = new System.Drawing.Font("Trebuchet MS", 12F);
            this.groupBoxInputFolderSelection.Location = new System.Drawing.Point(7, 234);
            this.groupBoxInputFolderSelection.Name = "groupBoxInputFolderSelection";
            this.groupBoxInputFolderSelection.Size = new System.Drawing.Size(205, 89);
            this.groupBoxInputFolderSelection.TabIndex = 10;
            this.groupBoxInputFolderSelection.TabStop = false;
            this.groupBoxInputFolderSelection.Text = "Input folder selection";
            // 
            // radioButtonOrdered
            // 
            this.radioButtonOrdered.AutoSize = true;
            this.radioButtonOrdered.Font = new System.Drawing.Font("Trebuchet MS", 11.25F);
            this.radioButtonOrdered.Location = new System.Drawing.Point(6, 56);
            this.radioButtonOrdered.Name = "radioButtonOrdered";
            this.radioButtonOrdered.Size = new System.Drawing.Size(81, 24);
            this.radioButtonOrdered.TabIndex = 1;
            this.radioButtonOrdered.Text = "Ordered";
            this.radioButtonOrdered.UseVisualStyleBackColor = true;
            this.radioButtonOrdered.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
            // 
            // radioButtonRandom
            // 
            this.radioButtonRandom.AutoSize = true;
            this.radioButtonRandom.Checked = true;
            this.radioButtonRandom.Font = new System.Drawing.Font("Trebuchet MS", 11.25F);
            this.radioButtonRandom.Location = new System.Drawing.Point(6, 25);
            this.radioButtonRandom.Name = "radioButtonRandom";
            this.radioButtonRandom.Size = new System.Drawing.Size(81, 24);
            this.radioButtonRandom.TabIndex = 0;
            this.radioButtonRandom.TabStop = true;
            this.radioButtonRandom.Text = "Random";
            this.radioButtonRandom.UseVisualStyleBackColor = true;
            this.radioButtonRandom.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
            // 
            // checkBoxRandomDelivery
            // 
            this.checkBoxRandomDelivery.AutoSize = true;
            this.checkBoxRandomDelivery.Font = new System.Drawing.Font("Trebuchet MS", 11.25F);
            this.checkBoxRandomDelivery.Location = new System.Drawing.Point(12, 128);
            this.checkBoxRandomDelivery.Name = "checkBoxRandomDelivery";
            this.checkBoxRandomDelivery.Size = new System.Drawing.Size(629, 24);
            this.checkBoxRandomDelivery.TabIndex = 3;
            this.checkBoxRandomDelivery.Text = "Random delivery rate. If checked, time between images is upper limit (but cannot be" +
    " 0).";
            this.checkBoxRandomDelivery.UseVisualStyleBackColor = true;
            this.checkBoxRandomDelivery.CheckedChanged += new System.EventHandler(this.checkBoxRandomDelivery_CheckedChanged);
            // 
            // labelImages
            // 
            this.labelImages.AutoSize = true;
            this.labelImages.Font = new System.Drawing.Font("Trebuchet MS", 11.25F);
            this.labelImages.Location = new System.Drawing.Point(296, 196);
            this.labelImages.Name = "labelImages";
            this.labelImages.Size = new System.Drawing.Size(220, 20);
            this.labelImages.TabIndex = 9;
            this.labelImages.Text = "images (enter 0 for unlimited).";
            this.labelImages.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelImageCount
            // 
            this.labelImageCount.AutoSize = true;
            this.labelImageCount.Font = new System.Drawing.Font("Trebuchet MS", 11.25F);
            this.labelImageCount.Location = new System.Drawing.Point(7, 196);
            this.labelImageCount.Name = "labelImageCount";
            this.labelImageCount.Size = new System.Drawing.Size(207, 20);
            this.labelImageCount.TabIndex = 7;
            this.labelImageCount.Text = "Number of images to deliver:";
            this.labelImageCount.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelMinutes
            // 
            this.labelMinutes.AutoSize = true;
            this.labelMinutes.Font = new System.Drawing.Font("Trebuchet MS", 11.25F);
            this.labelMinutes.Location = new System.Drawing.Point(218, 164);
            this.labelMinutes.Name = "labelMinutes";
            this.labelMinutes.Size = new System.Drawing.Size(245, 20);
            this.labelMinutes.TabIndex = 6;
            this.labelMinutes.Text = "minutes (enter 0 for no end time).";
            this.labelMinutes.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelTotalTime
            // 
            this.labelTotalTime.AutoSize = true;
            this.labelTotalTime.Font = new System.Drawing.Font("Trebuchet MS", 11.25F);
            this.labelTotalTime.Location = new System.Drawing.Point(8, 164);
            this.labelTotalTime.Name = "labelTotalTime";
            this.labelTotalTime.Size = new System.Drawing.Size(141, 20);
            this.labelTotalTime.TabIndex = 4;
            this.labelTotalTime.Text = "Total delivery time:";
            this.labelTotalTime.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelSeconds
            // 
            this.labelSeconds.AutoSize = true;
            this.labelSeconds.Font = new System.Drawing.Font("Trebuchet MS", 11.25F);
            this.labelSeconds.Location = new System.Drawing.Point(240, 96);
            this.labelSeconds.Name = "labelSeconds";
            this.labelSeconds.Size = new System.Drawing.Size(217, 20);
            this.labelSeconds.TabIndex = 2;
            this.labelSeconds.Text = "seconds (enter 0 for no delay).";
            this.labelSeconds.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelTimeBetween
            // 
            this.labelTimeBetween.AutoSize = true;
            this.labelTimeBetween.Font = new System.Drawing.Font("Trebuchet MS", 11.25F);
            this.labelTimeBetween.Location = new System.Drawing.Point(8, 96);
            this.labelTimeBetween.Name = "labelTimeBetween";
            this.labelTimeBetween.Size = new System.Drawing.Size(163, 20);
            this.labelTimeBetween.TabIndex = 0;
            this.labelTimeBetween.Text = "Time between images:";
            this.labelTimeBetween.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tabFolderSelect
            // 
            this.tabFolderSelect.BackColor = System.Drawing.Color.LightSteelBlue;
            this.tabFolderSelect.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tabFolderSelect.Controls.Add(this.listBoxInputFolders);
            this.tabFolderSelect.Location = new System.Drawing.Point(4, 36);
            this.tabFolderSelect.Name = "tabFolderSelect";
            this.tabFolderSelect.Padding = new System.Windows.Forms.Padding(3);
            this.tabFolderSelect.Size = new System.Drawing.Size(682, 447);
            this.tabFolderSelect.TabIndex = 1;
            this.tabFolderSelect.Text = "Input Folders";
            // 
            // listBoxInputFolders
            // 
            this.listBoxInputFolders.Font = new System.Drawing.Font("Trebuchet MS", 11.25F);
            this.listBoxInputFolders.FormattingEnabled = true;
            this.listBoxInputFolders.ItemHeight = 20;
            this.listBoxInputFolders.Location = new System.Drawing.Point(7, 12);
            this.listBoxInputFolders.Name = "listBoxInputFolders";
            this.listBoxInputFolders.Size = new System.Drawing.Size(666, 424);
            this.listBoxInputFolders.TabIndex = 4;
            // 
            // tabControlMain
            // 
            this.tabControlMain.Appearance = System.Windows.Forms.TabAppearance.FlatButtons;
            this.tabControlMain.Controls.Add(this.tabFolderSelect);
            this.tabControlMain.Controls.Add(this.tabDelivery);
            this.tabControlMain.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.tabControlMain.Font = new System.Drawing.Font("Trebuchet MS", 14.25F);
            this.tabControlMain.HotTrack = true;
            this.tabControlMain.Location = new System.Drawing.Point(0, 173);
            this.tabControlMain.Name = "tabControlMain";
            this.tabControlMain.SelectedIndex = 0;
            this.tabControlMain.Size = new System.Drawing.Size(690, 487);
            this.tabControlMain.TabIndex = 0;
            // 
            // ServerDriverDialog
            // 
            this.AcceptButton = this.buttonGo;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientSize = new System.Drawing.Size(690, 660);
            this.Controls.Add(this.buttonReset);
            this.Controls.Add(this.buttonSaveSettingsFile);
            this.Controls.Add(this.labelDriverStatusText);
            this.Controls.Add(this.buttonOpenSettingsFile);
            this.Controls.Add(this.buttonStop);
            this.Controls.Add(this.buttonGo);
            this.Controls.Add(this.labelDriverStatus);
            this.Controls.Add(this.tabControlMain);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ServerDriverDialog";
            this.ShowInTaskbar = false;
            this.Text = "VRS Server Test Driver";
            this.tabDelivery.ResumeLayout(false);
            this.tabDelivery.PerformLayout();
            this.groupBoxInputFolderSelection.ResumeLayout(false);
            this.groupBoxInputFolderSelection.PerformLayout();
            this.tabFolderSelect.ResumeLayout(false);
            this.tabControlMain.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button buttonGo;
        private System.Windows.Forms.Button buttonStop;
        private System.Windows.Forms.Button buttonOpenSettingsFile;
        private System.Windows.Forms.Button buttonSaveSettingsFile;
        private System.Windows.Forms.Label labelDriverStatus;
        private System.Windows.Forms.Label labelDriverStatusText;
        private System.Windows.Forms.Button buttonReset;
        private System.Windows.Forms.TabPage tabDelivery;
        private System.Windows.Forms.TextBox textBoxImageFolder;
        private System.Windows.Forms.TextBox textBoxImageCount;
        private System.Windows.Forms.TextBox textBoxMinutes;
        private System.Windows.Forms.TextBox textBoxSeconds;
        private System.Windows.Forms.Button buttonBrowseImageFolder;
        private System.Windows.Forms.GroupBox groupBoxInputFolderSelection;
        private System.Windows.Forms.RadioButton radioButtonOrdered;
        private System.Windows.Forms.RadioButton radioButtonRandom;
        private System.Windows.Forms.CheckBox checkBoxRandomDelivery;
        private System.Windows.Forms.Label labelImages;
        private System.Windows.Forms.Label labelImageCount;
        private System.Windows.Forms.Label labelMinutes;
        private System.Windows.Forms.Label labelTotalTime;
        private System.Windows.Forms.Label labelSeconds;
        private System.Windows.Forms.Label labelTimeBetween;
        private System.Windows.Forms.TabPage tabFolderSelect;
        private System.Windows.Forms.ListBox listBoxInputFolders;
        private System.Windows.Forms.TabControl tabControlMain;
    }
}
