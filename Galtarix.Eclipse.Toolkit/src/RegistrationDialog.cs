/*
 * Shows a registration form driven by a RegistrationDialogManager. The constructor builds the
 * controls, attaches each one to a controller on the manager together with a change handler, then
 * calls the manager's Initialize. Each handler copies its controller's value into the matching
 * text box, sets the control's Enabled from the controller, and copies the manager's DialogResult
 * onto the form. Button clicks and user-initiated closes are forwarded as Push calls. The Register
 * click first writes the trimmed user fields into the RegistrationState it shares with the
 * manager.
 */
using System;
using System.Windows.Forms;
using Galtarix.Eclipse.Toolkit.Controllers;

namespace Galtarix.Eclipse.Toolkit
{
  public class RegistrationDialog : Form
  {

    /// <summary>
    /// Supplies the controllers and the DialogResult the form mirrors.
    /// </summary>
    private RegistrationDialogManager m_DialogManager;
    /// <summary>
    /// The same object as the manager's RegistrationState; it is read for the caption and written
    /// by the Register click.
    /// </summary>
    private RegistrationState m_RegistrationState;

    private System.ComponentModel.IContainer components;
    private Button buttonWhy;
    private Button buttonRegister;
    private Button buttonRemind;
    private GroupBox groupBoxUserID;
    private Label labelEmail;
    private Label labelCompany;
    private Label labelName;
    private TextBox textBoxEmail;
    private TextBox textBoxCompany;
    private TextBox textBoxName;
    private GroupBox groupBoxProductID;
    private Label labelDongleSN;
    private TextBox textBoxScanner;
    private TextBox textBoxVrsVersion;
    private TextBox textBoxAppVersion;
    private TextBox textBoxDongleSN;
    private Label labelScanner;
    private Label labelVrsVersion;
    private Label labelAppVersion;

    public RegistrationDialog(RegistrationDialogManager mgr)
    {
      InitializeComponent();

      // Centres on the parent if one is set, otherwise on the screen.
      PositionDialog();

      m_RegistrationState = mgr.RegistrationState;
      m_DialogManager = mgr;
      // Hooking up before Initialize means any change notifications Initialize raises already have
      // handlers to reach the controls.
      HookupDialogManagerControllers();
      m_DialogManager.Initialize();

      // The OEMName fills the placeholder in the caption format resource.
      this.Text = string.Format(Resources.RegisterDialogCaption, m_RegistrationState.OEMName);
    }

    #region Private Methods

    private void HookupDialogManagerControllers()
    {
      // The buttons only mirror their enabled state and the dialog result, so they use
      // CommonChanged directly.
      m_DialogManager.RegisterButton.AddControl      (this.buttonRegister  , CommonChanged);
      m_DialogManager.WhyRegisterButton.AddControl   (this.buttonWhy       , CommonChanged);
      m_DialogManager.RemindLaterButton.AddControl   (this.buttonRemind    , CommonChanged);

      m_DialogManager.UserName.AddControl            (this.textBoxName     , this.NameChanged);
      m_DialogManager.Company.AddControl             (this.textBoxCompany  , this.CompanyChanged);
      m_DialogManager.Email.AddControl               (this.textBoxEmail    , this.EmailChanged);
      m_DialogManager.DongleSerialNumber.AddControl  (this.textBoxDongleSN , this.DongleSNChanged);
      m_DialogManager.EclipseVersion.AddControl      (this.textBoxAppVersion, this.AppVersionChanged);
      m_DialogManager.VrsVersion.AddControl          (this.textBoxVrsVersion,this.VrsVersionChanged);
      m_DialogManager.Scanner.AddControl             (this.textBoxScanner,   this.ScannerChanged);
    }

    private void PositionDialog()
    {
      if (this.Parent != null)
      {
        this.CenterToParent();
        return;
      }
      this.CenterToScreen();
    }

    #endregion Private Methods

    #region Windows Forms control event handlers

    private void buttonWhy_Click(object sender, EventArgs e)
    {
      this.m_DialogManager.WhyRegisterButton.Push();
    }

    private void buttonRegister_Click(object sender, EventArgs e)
    {
      // The fields are written before Push so the manager sees the current entries; the three
      // read-only fields are not copied.
      m_RegistrationState.UserName  = textBoxName.Text.Trim();
      m_RegistrationState.Company   = textBoxCompany.Text.Trim();
      m_RegistrationState.Email     = textBoxEmail.Text.Trim();
      m_RegistrationState.DongleSN  = textBoxDongleSN.Text.Trim();
      m_DialogManager.RegisterButton.Push();
    }

    private void buttonRemind_Click(object sender, EventArgs e)
    {
      this.m_DialogManager.RemindLaterButton.Push();
    }

    private void RegistrationDialog_FormClosing(object sender, FormClosingEventArgs e)
    {
      // Only closes started by the user, such as the title-bar close box or Alt+F4, count as
      // remind later; closes made by code or by Windows shutting down push nothing.
      if (e.CloseReason == CloseReason.UserClosing)
      {
        this.m_DialogManager.RemindLaterButton.Push();
      }
    }

    private void NameChanged(object sender, ChangedEventArgs e)
    {
      textBoxName.Text = m_DialogManager.UserName.Value;
      CommonChanged(sender, e);
    }

    private void CompanyChanged(object sender, ChangedEventArgs e)
    {
      textBoxCompany.Text = m_DialogManager.Company.Value;
      CommonChanged(sender, e);
    }

    private void EmailChanged(object sender, ChangedEventArgs e)
    {
      textBoxEmail.Text = m_DialogManager.Email.Value;
      CommonChanged(sender, e);
    }

    private void DongleSNChanged(object sender, ChangedEventArgs e)
    {
      textBoxDongleSN.Text = m_DialogManager.DongleSerialNumber.Value;
      CommonChanged(sender, e);
    }

    private void AppVersionChanged(object sender, ChangedEventArgs e)
    {
      textBoxAppVersion.Text = m_DialogManager.EclipseVersion.Value;
      CommonChanged(sender, e);
    }

    private void VrsVersionChanged(object sender, ChangedEventArgs e)
    {
      textBoxVrsVersion.Text = m_DialogManager.VrsVersion.Value;
      CommonChanged(sender, e);
    }

    private void ScannerChanged(object sender, ChangedEventArgs e)
    {
      textBoxScanner.Text = m_DialogManager.Scanner.Value;
      CommonChanged(sender, e);
    }

    private void CommonChanged(object sender, ChangedEventArgs e)
    {
      // e.Control is the control given to AddControl, cast back so its Enabled can follow the
      // controller's.
      Control control = (Control)e.Control;
      control.Enabled = e.Controller.Enabled;
      // On a modal form, setting any value other than None closes the dialog with that result.
      this.DialogResult = this.m_DialogManager.DialogResult;
    }

    #endregion Windows Forms control event handlers

    #region Windows Form Designer generated code

    /// <summary>
    /// Disposes the designer's component container before the base form's own cleanup.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RegistrationDialog));
      this.buttonWhy = new Button();
      this.buttonRegister = new Button();
      this.buttonRemind = new Button();
      this.groupBoxUserID = new GroupBox();
      this.textBoxEmail = new TextBox();
      this.textBoxCompany = new TextBox();
      this.textBoxName = new TextBox();
      this.labelEmail = new Label();
      this.labelCompany = new Label();
      this.labelName = new Label();
      this.groupBoxProductID = new GroupBox();
      this.labelScanner = new Label();
      this.labelVrsVersion = new Label();
      this.labelAppVersion = new Label();
      this.labelDongleSN = new Label();
      this.textBoxScanner = new TextBox();
      this.textBoxVrsVersion = new TextBox();
      this.textBoxAppVersion = new TextBox();
      this.textBoxDongleSN = new TextBox();
      this.groupBoxUserID.SuspendLayout();
      this.groupBoxProductID.SuspendLayout();
      this.SuspendLayout();
      // 
      // buttonWhy
      // 
      resources.ApplyResources(this.buttonWhy, "buttonWhy");
      this.buttonWhy.Name = "buttonWhy";
      this.buttonWhy.UseVisualStyleBackColor = true;
      this.buttonWhy.Click += new EventHandler(this.buttonWhy_Click);
      // 
      // buttonRegister
      // 
      resources.ApplyResources(this.buttonRegister, "buttonRegister");
      this.buttonRegister.Name = "buttonRegister";
      this.buttonRegister.UseVisualStyleBackColor = true;
      this.buttonRegister.Click += new EventHandler(this.buttonRegister_Click);
      // 
      // buttonRemind
      // 
      this.buttonRemind.DialogResult = DialogResult.Cancel;
      resources.ApplyResources(this.buttonRemind, "buttonRemind");
      this.buttonRemind.Name = "buttonRemind";
      this.buttonRemind.UseVisualStyleBackColor = true;
      this.buttonRemind.Click += new EventHandler(this.buttonRemind_Click);
      // 
      // groupBoxUserID
      // 
      this.groupBoxUserID.Controls.Add(this.textBoxEmail);
      this.groupBoxUserID.Controls.Add(this.textBoxCompany);
      this.groupBoxUserID.Controls.Add(this.textBoxName);
      this.groupBoxUserID.Controls.Add(this.labelEmail);
      this.groupBoxUserID.Controls.Add(this.labelCompany);
      this.groupBoxUserID.Controls.Add(this.labelName);
      resources.ApplyResources(this.groupBoxUserID, "groupBoxUserID");
      this.groupBoxUserID.Name = "groupBoxUserID";
      this.groupBoxUserID.TabStop = false;
      // 
      // textBoxEmail
      // 
      resources.ApplyResources(this.textBoxEmail, "textBoxEmail");
      this.textBoxEmail.Name = "textBoxEmail";
      // 
      // textBoxCompany
      // 
      resources.ApplyResources(this.textBoxCompany, "textBoxCompany");
      this.textBoxCompany.Name = "textBoxCompany";
      // 
      // textBoxName
      // 
      resources.ApplyResources(this.textBoxName, "textBoxName");
      this.textBoxName.Name = "textBoxName";
      // 
      // labelEmail
      // 
      resources.ApplyResources(this.labelEmail, "labelEmail");
      this.labelEmail.Name = "labelEmail";
      // 
      // labelCompany
      // 
      resources.ApplyResources(this.labelCompany, "labelCompany");
      this.labelCompany.Name = "labelCompany";
      // 
      // labelName
      // 
      resources.ApplyResources(this.labelName, "labelName");
      this.labelName.Name = "labelName";
      // 
      // groupBoxProductID
      // 
      this.groupBoxProductID.Controls.Add(this.labelScanner);
      this.groupBoxProductID.Controls.Add(this.labelVrsVersion);
      this.groupBoxProductID.Controls.Add(this.labelAppVersion);
      this.groupBoxProductID.Controls.Add(this.labelDongleSN);
      this.groupBoxProductID.Controls.Add(this.textBoxScanner);
      this.groupBoxProductID.Controls.Add(this.textBoxVrsVersion);
      this.groupBoxProductID.Controls.Add(this.textBoxAppVersion);
      this.groupBoxProductID.Controls.Add(this.textBoxDongleSN);
      resources.ApplyResources(this.groupBoxProductID, "groupBoxProductID");
      this.groupBoxProductID.Name = "groupBoxProductID";
      this.groupBoxProductID.TabStop = false;
      // 
      // labelScanner
      // 
      resources.ApplyResources(this.labelScanner, "labelScanner");
      this.labelScanner.Name = "labelScanner";
      // 
      // labelVrsVersion
      // 
      resources.ApplyResources(this.labelVrsVersion, "labelVrsVersion");
      this.labelVrsVersion.Name = "labelVrsVersion";
      // 
      // labelAppVersion
      // 
      resources.ApplyResources(this.labelAppVersion, "labelAppVersion");
      this.labelAppVersion.Name = "labelAppVersion";
      // 
      // labelDongleSN
      // 
      resources.ApplyResources(this.labelDongleSN, "labelDongleSN");
      this.labelDongleSN.Name = "labelDongleSN";
      // 
      // textBoxScanner
      // 
      resources.ApplyResources(this.textBoxScanner, "textBoxScanner");
      this.textBoxScanner.Name = "textBoxScanner";
      this.textBoxScanner.ReadOnly = true;
      // 
      // textBoxVrsVersion
      // 
      resources.ApplyResources(this.textBoxVrsVersion, "textBoxVrsVersion");
      this.textBoxVrsVersion.Name = "textBoxVrsVersion";
      this.textBoxVrsVersion.ReadOnly = true;
      // 
      // textBoxAppVersion
      // 
      resources.ApplyResources(this.textBoxAppVersion, "textBoxAppVersion");
      this.textBoxAppVersion.Name = "textBoxAppVersion";
      this.textBoxAppVersion.ReadOnly = true;
      // 
      // textBoxDongleSN
      // 
      resources.ApplyResources(this.textBoxDongleSN, "textBoxDongleSN");
      this.textBoxDongleSN.Name = "textBoxDongleSN";
      // 
      // RegistrationDialog
      // 
      this.AcceptButton = this.buttonRegister;
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = AutoScaleMode.Font;
      this.CancelButton = this.buttonRemind;
      this.Controls.Add(this.groupBoxProductID);
      this.Controls.Add(this.groupBoxUserID);
      this.Controls.Add(this.buttonRemind);
      this.Controls.Add(this.buttonRegister);
      this.Controls.Add(this.buttonWhy);
      this.FormBorderStyle = FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "RegistrationDialog";
      this.ShowIcon = false;
      this.FormClosing += new FormClosingEventHandler(this.RegistrationDialog_FormClosing);
      this.groupBoxUserID.ResumeLayout(false);
      this.groupBoxUserID.PerformLayout();
      this.groupBoxProductID.ResumeLayout(false);
      this.groupBoxProductID.PerformLayout();
      this.ResumeLayout(false);
    }

    #endregion Windows Form Designer generated code
  }
}
