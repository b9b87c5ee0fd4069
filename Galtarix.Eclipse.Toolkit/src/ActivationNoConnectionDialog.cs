using System;
using System.ComponentModel;
using System.Windows.Forms;
using Galtarix.Eclipse.Toolkit.Controllers;

namespace Galtarix.Eclipse.Toolkit
{
  /// <summary>
  /// The GUI used to indicate to the user that activation failed due to no 
  /// connection to the license server.
  /// </summary>
  public class ActivationNoConnectionDialog : Form
  {
    private ActivationNoConnectionDialogManager m_DialogManager;

    /// <summary>
    /// Basic constructor that calls InitializeComponent.
    /// </summary>
    /// <param name="mgr"></param>
    public ActivationNoConnectionDialog( ActivationNoConnectionDialogManager mgr )
    {
      InitializeComponent();

      m_DialogManager = mgr;
      this.Text = Resources.ActivateConnectionFailedCaption;
      mgr.LicenseFile.AddControl( textBoxLicenseFile, LicenseFileChanged );
      mgr.OKButton.AddControl( buttonOK );
      mgr.Form = this;
      mgr.Initialize();
    }

    private void LicenseFileChanged( object sender, ChangedEventArgs e )
    {
      textBoxLicenseFile.Text = m_DialogManager.LicenseFile.Value;
    }

    private void buttonOK_Click( object sender, EventArgs e )
    {
      m_DialogManager.OKButton.Push();
    }

    #region Designer generated code
    /// <summary>
    /// ActivationNoConnectionDialog
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this.flowLayoutPanel = new FlowLayoutPanel();
      this.labelLicenseFile = new Label();
      this.textBoxLicenseFile = new TextBox();
      this.buttonOK = new Button();
      this.flowLayoutPanel.SuspendLayout();
      this.SuspendLayout();
      //
      // flowLayoutPanel
      //
      this.flowLayoutPanel.Controls.AddRange( new Control[] { this.labelLicenseFile, this.textBoxLicenseFile, this.buttonOK } );
      this.flowLayoutPanel.Dock = DockStyle.Fill;
      this.flowLayoutPanel.FlowDirection = FlowDirection.TopDown;
      this.flowLayoutPanel.Padding = new Padding( 8 );
      this.flowLayoutPanel.WrapContents = false;
      this.flowLayoutPanel.Name = "flowLayoutPanel";
      //
      // labelLicenseFile
      //
      this.labelLicenseFile.AutoSize = true;
      this.labelLicenseFile.Name = "labelLicenseFile";
      this.labelLicenseFile.Text = "License file:";
      //
      // textBoxLicenseFile
      //
      this.textBoxLicenseFile.Name = "textBoxLicenseFile";
      this.textBoxLicenseFile.ReadOnly = true;
      this.textBoxLicenseFile.Width = 400;
      //
      // buttonOK
      //
      this.buttonOK.Name = "buttonOK";
      this.buttonOK.Text = "OK";
      this.buttonOK.Click += new EventHandler( this.buttonOK_Click );
      //
      // ActivationNoConnectionDialog
      //
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size( 430, 110 );
      this.Controls.Add( this.flowLayoutPanel );
      this.FormBorderStyle = FormBorderStyle.FixedDialog;
      this.Name = "ActivationNoConnectionDialog";
      this.StartPosition = FormStartPosition.CenterParent;
      this.Text = "ActivationNoConnectionDialog";
      this.flowLayoutPanel.ResumeLayout( false );
      this.flowLayoutPanel.PerformLayout();
      this.ResumeLayout( false );
    }
    #endregion

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
      if ( disposing && components != null )
      {
        components.Dispose();
      }
      base.Dispose( disposing );
    }

    #region Instance Data
    private IContainer components = null;
    private FlowLayoutPanel flowLayoutPanel;
    private Label labelLicenseFile;
    private TextBox textBoxLicenseFile;
    private Button buttonOK;
    #endregion
  }

  /// <summary>
  /// A class containing the settings for the controllers present on
  /// this GUI (ActivationNoConnectionDialog).  This class also contains 
  /// the validation rules for this GUI.
  /// </summary>
  public class ActivationNoConnectionDialogManager : DialogManager
  {
    /// <summary>
    /// Basic constructor.
    /// </summary>
    public ActivationNoConnectionDialogManager()
      : base()
    {
      // The file field is bound without a handler; only the OK button has an action.
      DoInAction( delegate
      {
        // Label fields
        AddController( LicenseFile );

        // Buttons
        AddController( OKButton, new EventHandler<ChangedEventArgs>( OKButtonAction ) );
      } );
    }

    #region Controllers

    /// <summary>
    /// The controller for the license file field.
    /// </summary>
    public StringSetting LicenseFile
    {
      get
      {
        return m_LicenseFile;
      }
    }

    /// <summary>
    /// The controller for the OK button.
    /// </summary>
    public ButtonController OKButton
    {
      get
      {
        return m_OKButton;
      }
    }
    #endregion

    #region Public Methods
    /// <summary>
    /// Loads the license file to be used with this no-connection activation process.
    /// </summary>
    /// <param name="activationState">The state information for this GUI session</param>
    public void Load( ActivationState activationState )
    {
      // Set the strings
      LicenseFile.Value = activationState.LicenseFile;
    }
    #endregion

    #region Private Methods
    /// <summary>
    /// Defines the action taken when the user presses the OK button.
    /// </summary>
    /// <param name="sender">Who sent the event</param>
    /// <param name="e">Any event arguments passed</param>
    private void OKButtonAction( object sender, ChangedEventArgs e )
    {
      // Act only on the push, not on other changes to the button's state.
      if ( OKButton.Pushed )
      {
        DialogResult = DialogResult.OK;
      }
    }
    #endregion
    
    #region Instance Data
    private StringSetting m_LicenseFile = new StringSetting( String.Empty );

    private ButtonController m_OKButton = new ButtonController();
    #endregion
  }
}
