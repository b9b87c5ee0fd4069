/*
 * Runs the product activation dialog: a Windows Forms window that shows and collects the user and
 * product details, plus a manager that holds one controller per control and the activation rules.
 * The manager's Load must run before the dialog is built, because the constructor reads the OEM
 * name from the activation state that Load stores. The constructor binds each control to its
 * controller so that controller changes repaint the control and text box edits write back to the
 * controller. A button click first copies the entry values into the shared ActivationState and
 * then pushes the button's controller. The matching manager action validates, activates, updates
 * or cancels through the licence manager and sets a DialogResult, using None where the outcome
 * failed or the dialog is meant to stay open.
 */
using System;
using System.ComponentModel;
using System.Resources;
using System.Windows.Forms;
using Galtarix.Eclipse.Toolkit.Controllers;
using Galtarix.Eclipse.Toolkit.Licensing;
using Galtarix.Eclipse.Toolkit.ActivationServer;

namespace Galtarix.Eclipse.Toolkit
{
  /// <summary>
  /// The GUI used for Galtarix Express product activation.
  /// </summary>
  public class ActivationDialog : System.Windows.Forms.Form
  {
    /// <summary>
    /// Kept so that SaveEntries and the click handlers can reach the controllers and the activation
    /// state after construction.
    /// </summary>
    private ActivationDialogManager m_DialogManager;

    /// <summary>
    /// Basic GUI constructor.
    /// </summary>
    /// <param name="mgr"></param>
    public ActivationDialog( ActivationDialogManager mgr )
    {
      // Must run first: it creates the table, tooltip, licence code controls and buttons that
      // AddField and the AddControl calls below use.
      InitializeComponent();

      m_DialogManager = mgr;
      // Throws if Load has not been called on the manager, because ActivationState is only set
      // there.
      this.Text = String.Format( Resources.ActivateCaption, mgr.ActivationState.OEMName );

      // Entry fields are text boxes whose edits go back into their controllers; the product
      // information is shown as labels.
      AddField( "textBoxUserName", "Name:", mgr.UserName, true );
      AddField( "textBoxCompany", "Company:", mgr.Company, true );
      AddField( "textBoxEmail", "E-mail:", mgr.Email, true );
      AddField( "textBoxPartNumber", "Part number:", mgr.PartNumber, true );
      AddField( "textBoxSerialNumber", "Serial number:", mgr.SerialNumber, true );
      AddField( "textBoxProductCode", "Product code:", mgr.ProductCode, true );
      // These last four rows are labels with no TextChanged hook, so their values only flow from
      // controller to screen.
      AddField( "labelVersion", "Version:", mgr.Version, false );
      AddField( "labelVrsVersion", "VRS version:", mgr.VrsVersion, false );
      AddField( "labelScanner", "Scanner:", mgr.Scanner, false );
      AddField( "labelMachineID", "Machine ID:", mgr.MachineID, false );
      // The licence code controls are not built by AddField, so they get no caption cell; they are
      // placed by hand and span both columns below.
      mgr.LicenseCodeLabel.AddControl( labelLicenseCode, FieldChanged );
      mgr.LicenseCodeLabelActive.AddControl( labelLicenseCodeActive, FieldChanged );
      mgr.LicenseCode.AddControl( textBoxLicenseCode, FieldChanged );
      // Same two-way pattern AddField uses for entry fields: each edit becomes LicenseCode.Value.
      textBoxLicenseCode.TextChanged += delegate { mgr.LicenseCode.Value = textBoxLicenseCode.Text; };
      // The table fills its cells in the order controls are added, so these four come after all
      // the field rows.
      tableLayoutPanel.Controls.Add( labelLicenseCode );
      tableLayoutPanel.Controls.Add( labelLicenseCodeActive );
      tableLayoutPanel.Controls.Add( textBoxLicenseCode );
      tableLayoutPanel.Controls.Add( flowLayoutPanelButtons );
      foreach ( Control control in new Control[] { labelLicenseCode, labelLicenseCodeActive, textBoxLicenseCode, flowLayoutPanelButtons } )
      {
        // With a span of 2, each of the four takes a whole row instead of one of the two columns.
        tableLayoutPanel.SetColumnSpan( control, 2 );
      }

      // Each button follows its controller for enabled state, tooltip and, for Activate, caption.
      mgr.ActivateButton.AddControl( buttonActivate, ButtonChanged );
      mgr.CancelButton.AddControl( buttonCancel, ButtonChanged );
      mgr.ProdInfoHelpButton.AddControl( buttonProdInfoHelp, ButtonChanged );
      mgr.LicenseCodeHelpButton.AddControl( buttonLicenseCodeHelp, ButtonChanged );
      // The manager gets its form only after every control above has been bound, and Initialize is
      // the last step of construction.
      mgr.Form = this;
      mgr.Initialize();
    }

    /// <summary>
    /// Adds a caption and the control that shows the setting; an entry field's edits set the
    /// setting's value.
    /// </summary>
    private void AddField( string name, string caption, StringSetting setting, bool entry )
    {
      // The caption goes into the auto-sized first column, anchored left so it does not stretch.
      Label label = new Label();
      label.AutoSize = true;
      label.Anchor = AnchorStyles.Left;
      label.Text = caption;
      // Entry fields become editable text boxes; all other fields become plain labels.
      Control control = entry ? (Control)new TextBox() : new Label();
      control.Name = name;
      control.Dock = DockStyle.Fill;
      if ( entry )
      {
        // Every keystroke writes the text to the setting. The setting can then call FieldChanged
        // for this control, which does not write the text back because the two already match.
        control.TextChanged += delegate { setting.Value = control.Text; };
      }
      // FieldChanged copies the setting's value, enabled state, tooltip and read-only flag onto
      // the control whenever the setting changes.
      setting.AddControl( control, FieldChanged );
      // Adding the caption first puts it in column 0 and the control beside it in column 1.
      tableLayoutPanel.Controls.Add( label );
      tableLayoutPanel.Controls.Add( control );
    }

    /// <summary>
    /// The cast below throws if a controller bound to this handler is not a Setting&lt;string&gt;.
    /// </summary>
    private void FieldChanged( object sender, ChangedEventArgs e )
    {
      Control control = (Control)e.Control;
      Setting<string> setting = (Setting<string>)e.Controller;
      // Comparing first avoids setting Text to the value it already holds, which would raise
      // TextChanged again and reset the caret of a text box being typed in.
      if ( control.Text != setting.Value )
      {
        control.Text = setting.Value;
      }
      control.Enabled = setting.Enabled;
      toolTip.SetToolTip( control, setting.Tooltip );
      TextBox textBox = control as TextBox;
      if ( textBox != null )
      {
        // Labels have no ReadOnly, so that flag is applied only when the control is a text box.
        textBox.ReadOnly = setting.ReadOnly;
      }
    }

    private void ButtonChanged( object sender, ChangedEventArgs e )
    {
      Button button = (Button)e.Control;
      button.Enabled = e.Controller.Enabled;
      toolTip.SetToolTip( button, e.Controller.Tooltip );
      // Only the Activate/Update button takes its caption from the controller.
      if ( e.Controller.Name != null )
      {
        // When the controller's Name is null, the button keeps its designer caption, such as
        // "Cancel".
        button.Text = e.Controller.Name;
      }
    }

    /// <summary>
    /// The manager acts on the activation state, so the entered values go there before a push.
    /// </summary>
    private void SaveEntries()
    {
      // Only the seven editable values are copied. Version, VRS version, scanner and machine ID
      // stay as Load put them.
      ActivationState state = m_DialogManager.ActivationState;
      state.UserName = m_DialogManager.UserName.Value;
      state.Company = m_DialogManager.Company.Value;
      state.Email = m_DialogManager.Email.Value;
      state.PartNumber = m_DialogManager.PartNumber.Value;
      state.SerialNumber = m_DialogManager.SerialNumber.Value;
      state.ProductCode = m_DialogManager.ProductCode.Value;
      state.LicenseCode = m_DialogManager.LicenseCode.Value;
    }

    private void buttonActivate_Click( object sender, EventArgs e )
    {
      // Saving comes before Push because ActivateButtonAction reads the e-mail and other entries
      // from the activation state, not from the controllers.
      SaveEntries();
      m_DialogManager.ActivateButton.Push();
    }

    private void buttonCancel_Click( object sender, EventArgs e )
    {
      // Cancel also saves, because CancelButtonAction copies the state into the pending licence
      // before reporting the cancel.
      SaveEntries();
      m_DialogManager.CancelButton.Push();
    }

    private void buttonProdInfoHelp_Click( object sender, EventArgs e )
    {
      // The help buttons skip SaveEntries; their actions only set DialogResult to None.
      m_DialogManager.ProdInfoHelpButton.Push();
    }

    private void buttonLicenseCodeHelp_Click( object sender, EventArgs e )
    {
      m_DialogManager.LicenseCodeHelpButton.Push();
    }

    #region Windows Form Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this.toolTip = new ToolTip( this.components );
      this.tableLayoutPanel = new TableLayoutPanel();
      this.labelLicenseCode = new Label();
      this.labelLicenseCodeActive = new Label();
      this.textBoxLicenseCode = new TextBox();
      this.flowLayoutPanelButtons = new FlowLayoutPanel();
      this.buttonActivate = new Button();
      this.buttonCancel = new Button();
      this.buttonProdInfoHelp = new Button();
      this.buttonLicenseCodeHelp = new Button();
      this.tableLayoutPanel.SuspendLayout();
      this.flowLayoutPanelButtons.SuspendLayout();
      this.SuspendLayout();
      //
      // tableLayoutPanel
      //
      this.tableLayoutPanel.ColumnCount = 2;
      this.tableLayoutPanel.ColumnStyles.Add( new ColumnStyle( SizeType.AutoSize ) );
      this.tableLayoutPanel.ColumnStyles.Add( new ColumnStyle( SizeType.Percent, 100F ) );
      this.tableLayoutPanel.Dock = DockStyle.Fill;
      this.tableLayoutPanel.Padding = new Padding( 8 );
      this.tableLayoutPanel.Name = "tableLayoutPanel";
      //
      // labelLicenseCode, labelLicenseCodeActive: one of them holds the text above the licence code
      //
      this.labelLicenseCode.AutoSize = true;
      this.labelLicenseCode.Name = "labelLicenseCode";
      this.labelLicenseCodeActive.AutoSize = true;
      this.labelLicenseCodeActive.Name = "labelLicenseCodeActive";
      //
      // textBoxLicenseCode
      //
      this.textBoxLicenseCode.Dock = DockStyle.Fill;
      this.textBoxLicenseCode.Name = "textBoxLicenseCode";
      //
      // flowLayoutPanelButtons
      //
      this.flowLayoutPanelButtons.AutoSize = true;
      this.flowLayoutPanelButtons.Controls.AddRange( new Control[] { this.buttonActivate, this.buttonCancel, this.buttonProdInfoHelp, this.buttonLicenseCodeHelp } );
      this.flowLayoutPanelButtons.Dock = DockStyle.Fill;
      this.flowLayoutPanelButtons.Name = "flowLayoutPanelButtons";
      //
      // buttonActivate
      //
      this.buttonActivate.AutoSize = true;
      this.buttonActivate.Name = "buttonActivate";
      this.buttonActivate.Click += new EventHandler( this.buttonActivate_Click );
      //
      // buttonCancel
      //
      this.buttonCancel.AutoSize = true;
      this.buttonCancel.Name = "buttonCancel";
      this.buttonCancel.Text = "Cancel";
      this.buttonCancel.Click += new EventHandler( this.buttonCancel_Click );
      //
      // buttonProdInfoHelp
      //
      this.buttonProdInfoHelp.AutoSize = true;
      this.buttonProdInfoHelp.Name = "buttonProdInfoHelp";
      this.buttonProdInfoHelp.Text = "Product Information Help";
      this.buttonProdInfoHelp.Click += new EventHandler( this.buttonProdInfoHelp_Click );
      //
      // buttonLicenseCodeHelp
      //
      this.buttonLicenseCodeHelp.AutoSize = true;
      this.buttonLicenseCodeHelp.Name = "buttonLicenseCodeHelp";
      this.buttonLicenseCodeHelp.Text = "License Code Help";
      this.buttonLicenseCodeHelp.Click += new EventHandler( this.buttonLicenseCodeHelp_Click );
      //
      // ActivationDialog
      //
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size( 480, 420 );
      // Cancel is left to the Cancel button, which runs the manager's cancel rules.
      this.ControlBox = false;
      this.Controls.Add( this.tableLayoutPanel );
      this.FormBorderStyle = FormBorderStyle.FixedDialog;
      this.Name = "ActivationDialog";
      this.StartPosition = FormStartPosition.CenterParent;
      this.Text = "ActivationDialog";
      this.flowLayoutPanelButtons.ResumeLayout( false );
      this.flowLayoutPanelButtons.PerformLayout();
      this.tableLayoutPanel.ResumeLayout( false );
      this.tableLayoutPanel.PerformLayout();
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
        // Disposing the container also disposes the tooltip, which was created with it.
        components.Dispose();
      }
      base.Dispose( disposing );
    }

    #region Instance Data
    private System.ComponentModel.IContainer components = null;
    private ToolTip toolTip;
    private TableLayoutPanel tableLayoutPanel;
    private Label labelLicenseCode;
    private Label labelLicenseCodeActive;
    private TextBox textBoxLicenseCode;
    private FlowLayoutPanel flowLayoutPanelButtons;
    private Button buttonActivate;
    private Button buttonCancel;
    private Button buttonProdInfoHelp;
    private Button buttonLicenseCodeHelp;
    #endregion
  }

  /// <summary>
  /// A class containing the settings for the controllers present on
  /// this GUI (ActivationDialog).  This class also contains the
  /// validation rules for this GUI.
  /// </summary>
  public class ActivationDialogManager : DialogManager
  {
    /// <summary>
    /// Basic constructor.
    /// </summary>
    public ActivationDialogManager()
      : base()
    {
      // Every controller is registered inside one DoInAction call.
      DoInAction( delegate
      {
        // Entry fields
        AddController( UserName );
        AddController( Company );
        AddController( Email );
        AddController( PartNumber );
        AddController( SerialNumber );
        AddController( ProductCode );
        AddController( Version );
        AddController( VrsVersion );
        AddController( Scanner );
        AddController( MachineID );
        AddController( LicenseCode );
        AddController( LicenseCodeLabel );
        AddController( LicenseCodeLabelActive );

        // Buttons
        AddController( ActivateButton, new EventHandler<ChangedEventArgs>( ActivateButtonAction ) );
        // Each button action below checks Pushed before acting.
        AddController( CancelButton, new EventHandler<ChangedEventArgs>( CancelButtonAction ) );
        AddController( ProdInfoHelpButton, new EventHandler<ChangedEventArgs>( ProdInfoHelpButtonAction ) );
        AddController( LicenseCodeHelpButton, new EventHandler<ChangedEventArgs>( LicenseCodeHelpButtonAction ) );
      } );
    }

    /// <summary>
    /// The state information for this GUI session.
    /// </summary>
    public ActivationState ActivationState
    {
      get
      {
        // Null until Load is called.
        return m_ActivationState;
      }
    }

    #region Controllers
    /// <summary>
    /// The controller for the user name entry field.
    /// </summary>
    public StringSetting UserName
    {
      get
      {
        return m_UserName;
      }
    }

    /// <summary>
    /// The controller for the company entry field.
    /// </summary>
    public StringSetting Company
    {
      get
      {
        return m_Company;
      }
    }

    /// <summary>
    /// The controller for the email address entry field.
    /// </summary>
    public StringSetting Email
    {
      get
      {
        return m_Email;
      }
    }

    /// <summary>
    /// The controller for the part number entry field.
    /// </summary>
    public StringSetting PartNumber
    {
      get
      {
        return m_PartNumber;
      }
    }

    /// <summary>
    /// The controller for the part number field two entry field.
    /// </summary>
    public StringSetting PartNumber2
    {
      get
      {
        return m_PartNumber2;
      }
    }
    
    /// <summary>
    /// The controller for the part number field three entry field.
    /// </summary>
    public StringSetting PartNumber3
    {
      get
      {
        return m_PartNumber3;
      }
    }

    /// <summary>
    /// The controller for the serial number entry field.
    /// </summary>
    public StringSetting SerialNumber
    {
      get
      {
        return m_SerialNumber;
      }
    }

    /// <summary>
    /// The controller for the product code entry field.
    /// </summary>
    public StringSetting ProductCode
    {
      get
      {
        return m_ProductCode;
      }
    }

    /// <summary>
    /// The controller for the product version field.
    /// </summary>
    public StringSetting Version
    {
      get
      {
        return m_Version;
      }
    }

    /// <summary>
    /// The controller for the VRS version field.
    /// </summary>
    public StringSetting VrsVersion
    {
      get
      {
        return m_VrsVersion;
      }
    }

    /// <summary>
    /// The controller for the scanner model field.
    /// </summary>
    public StringSetting Scanner
    {
      get
      {
        return m_Scanner;
      }
    }

    /// <summary>
    /// The controller for the machine ID field.
    /// </summary>
    public StringSetting MachineID
    {
      get
      {
        return m_MachineID;
      }
    }

    /// <summary>
    /// The controller for the license code entry field.
    /// </summary>
    public StringSetting LicenseCode
    {
      get
      {
        return m_LicenseCode;
      }
    }

    /// <summary>
    /// The controller for the label above the license code field that exists when
    /// the product has not been activated.
    /// </summary>
    public LabelSetting LicenseCodeLabel
    {
      get
      {
        return m_LicenseCodeLabel;
      }
    }

    /// <summary>
    /// The controller for the label above the license code field that exists when
    /// the product has been activated.
    /// </summary>
    public LabelSetting LicenseCodeLabelActive
    {
      get
      {
        return m_LicenseCodeLabelActive;
      }
    }

    /// <summary>
    /// The controller for the Activate button.
    /// </summary>
    public ButtonController ActivateButton
    {
      get
      {
        return m_ActivateButton;
      }
    }

    /// <summary>
    /// The controller for the Cancel button.
    /// </summary>
    public ButtonController CancelButton
    {
      get
      {
        return m_CancelButton;
      }
    }

    /// <summary>
    /// The controller for the Product Information Help button.
    /// </summary>
    public ButtonController ProdInfoHelpButton
    {
      get
      {
        return m_ProdInfoHelpButton;
      }
    }

    /// <summary>
    /// The controller for the License Code Help button.
    /// </summary>
    public ButtonController LicenseCodeHelpButton
    {
      get
      {
        return m_LicenseCodeHelpButton;
      }
    }
    #endregion

    #region Public Methods
    /// <summary>
    /// Loads the initial settings from either the license in use by the application
    /// that's trying to activate or from a new license to display to the user in the
    /// activation GUI.
    /// </summary>
    /// <param name="activationState">The state of the application's license at the time of this call</param>
    public void Load( ActivationState activationState )
    {
      // Everything Load fills in is written onto this state object, and SaveEntries and the
      // actions later read and write the same object.
      m_ActivationState = activationState;

      // With a licence in use, only the seven entry values come from the current licence. Version,
      // VRS version, scanner and machine ID are left as the caller set them, and
      // m_LicenseToActivate stays null.
      if ( m_ActivationState.LicenseInUse )
      {
        m_ActivationState.UserName = ToolkitManager.TheLicenseManager.CurrentUserName;
        m_ActivationState.Company = ToolkitManager.TheLicenseManager.CurrentCompanyName;
        m_ActivationState.Email = ToolkitManager.TheLicenseManager.CurrentEmail;
        m_ActivationState.PartNumber = ToolkitManager.TheLicenseManager.CurrentPartNumber;
        m_ActivationState.SerialNumber = ToolkitManager.TheLicenseManager.CurrentSerialNumber;
        m_ActivationState.ProductCode = ToolkitManager.TheLicenseManager.CurrentProductCode;
        m_ActivationState.LicenseCode = ToolkitManager.TheLicenseManager.CurrentLicenseCode;
      }
      else
      {
        // A fresh licence is kept for later validation, activation or cancel. Its being non-null
        // is what sends CancelButtonAction down the new-licence branch.
        m_LicenseToActivate = ToolkitManager.TheLicenseManager.GetNewLicense();
        m_ActivationState.UserName = m_LicenseToActivate.UserName;
        m_ActivationState.Company = m_LicenseToActivate.CompanyName;
        m_ActivationState.Email = m_LicenseToActivate.Email;
        m_ActivationState.PartNumber = m_LicenseToActivate.PartNumber;
        m_ActivationState.SerialNumber = m_LicenseToActivate.SerialNumber;
        m_ActivationState.ProductCode = m_LicenseToActivate.ProductCode;
        m_ActivationState.LicenseCode = m_LicenseToActivate.LicenseCode;
        m_ActivationState.Scanner = m_LicenseToActivate.Scanner;
        m_ActivationState.MachineID = m_LicenseToActivate.MachineID;
        m_ActivationState.Version = m_LicenseToActivate.ProductVersion;
        m_ActivationState.VrsVersion = m_LicenseToActivate.VrsVersion;
      }

      // All controller writes in Load are made inside one Transaction call.
      Transaction( delegate
      {
        UserName.Value = m_ActivationState.UserName;
        Company.Value = m_ActivationState.Company;
        Email.Value = m_ActivationState.Email;
        Version.Value = m_ActivationState.Version;
        VrsVersion.Value = m_ActivationState.VrsVersion;
        Scanner.Value = m_ActivationState.Scanner;
        MachineID.Value = m_ActivationState.MachineID;

        // The same button reads Update for an active licence. ActivateButtonAction also branches
        // on LicenseActive, sending that case to UpdateLicenseInformation instead of activation.
        if ( m_ActivationState.LicenseActive )
        {
          ActivateButton.Name = Resources.ButtonText_Update;
        }
        else
        {
          ActivateButton.Name = Resources.ButtonText_Activate;
        }

        PartNumber.Value = m_ActivationState.PartNumber;
        SerialNumber.Value = m_ActivationState.SerialNumber;
        ProductCode.Value = m_ActivationState.ProductCode;
        LicenseCode.Value = m_ActivationState.LicenseCode;

        // With a licence in use, the product identification fields are locked and their tooltips
        // cleared, since those values come from the licence already installed.
        if ( m_ActivationState.LicenseInUse == true )
        {
          PartNumber.ReadOnly = true;
          PartNumber2.ReadOnly = true;
          PartNumber3.ReadOnly = true;
          SerialNumber.ReadOnly = true;
          ProductCode.ReadOnly = true;
          PartNumber.Tooltip = "";
          PartNumber2.Tooltip = "";
          PartNumber3.Tooltip = "";
          SerialNumber.Tooltip = "";
          ProductCode.Tooltip = "";

          // Example: a licence in use but not yet active (LicenseActive false) leaves the licence
          // code editable, with its entry tooltip. An active one locks it and clears the tooltip.
          LicenseCode.ReadOnly = m_ActivationState.LicenseActive;
          LicenseCode.Tooltip = m_ActivationState.LicenseActive ? "" : String.Format( Resources.ActivationLicenseCodeTooltip, m_ActivationState.OEMName );
        }
        else
        {
          PartNumber.Tooltip = string.Format( Resources.ActivationPartNumber1Tooltip, m_ActivationState.OEMName );
          PartNumber2.Tooltip = string.Format( Resources.ActivationPartNumber2Tooltip, m_ActivationState.OEMName );
          PartNumber3.Tooltip = string.Format( Resources.ActivationPartNumber3Tooltip, m_ActivationState.OEMName );
          SerialNumber.Tooltip = String.Format( Resources.ActivationSerialNumberTooltip, m_ActivationState.OEMName );
          ProductCode.Tooltip = String.Format( Resources.ActivationProductCodeTooltip, m_ActivationState.OEMName );
          LicenseCode.Tooltip = String.Format( Resources.ActivationLicenseCodeTooltip, m_ActivationState.OEMName );
        }

        // Exactly one of the two labels gets text, chosen by LicenseActive. Both stay in the
        // layout, and the other one shows nothing.
        LicenseCodeLabel.Value = m_ActivationState.LicenseActive ? String.Empty : Resources.ActivationLicenseCodeLabel;
        LicenseCodeLabelActive.Value = m_ActivationState.LicenseActive ? Resources.ActivationLicenseCodeLabelActive : String.Empty;

        if ( m_ActivationState.LicenseInUse == true )
        {
          // Product information help is turned off whenever those fields are locked.
          ProdInfoHelpButton.Enabled = false;
          ProdInfoHelpButton.Tooltip = "";
        }

        if ( m_ActivationState.LicenseActive == true )
        {
          // Licence code help is turned off once the code is active and read-only.
          LicenseCodeHelpButton.Enabled = false;
          LicenseCodeHelpButton.Tooltip = "";
        }
      } );
    }
    #endregion

    #region Private Methods

    /// <summary>
    /// Validate the input given by the user based on the license they're
    /// attempting to activate or the license that's currently in use.
    /// </summary>
    /// <param name="useCurrentLicense">
    ///   True = license to validate is license in use.
    ///   False = license to validate is input from user.
    /// </param>
    /// <returns>A return code that indicates any input or license errors.</returns>
    private LicenseValidationError ValidateInput( bool useCurrentLicense )
    {
      // Checks the product identification first, then the licence code. It shows a message box for
      // each error except an empty code.
      LicenseValidationError returnValue;

      // Check the product identification first, then the license code
      returnValue = useCurrentLicense ? ToolkitManager.TheLicenseManager.ValidateProductCode() : ToolkitManager.TheLicenseManager.ValidateProductCode( m_LicenseToActivate );

      // A product identification error is shown and returned at once, without checking the licence
      // code.
      if ( returnValue != LicenseValidationError.NoError )
      {
        ToolkitMessageBox.Show( String.Format( Resources.ProductIdentificationInvalidError, ToolkitManager.GetEnumString( returnValue ) ), Resources.ProductIdentificationInvalidCaption, MessageBoxButtons.OK, MessageBoxIcon.Error );
      }
      else
      {
        returnValue = useCurrentLicense ? ToolkitManager.TheLicenseManager.ValidateLicenseCode() : ToolkitManager.TheLicenseManager.ValidateLicenseCode( m_LicenseToActivate );

        if ( returnValue == LicenseValidationError.LicenseCodeEmpty )
        {
          // An empty licence code counts as success, so DoLicenseActivation still goes on to
          // ActivateLicense or RetryActivation.
          returnValue = LicenseValidationError.NoError;
        }
        else if ( returnValue == LicenseValidationError.LicenseCodeDeactivated )
        {
          // A deactivated code gets its own message and is returned as an error, so
          // DoLicenseActivation stops.
          ToolkitMessageBox.Show( Resources.LicenseCodeDeactivatedError, Resources.LicenseCodeDeactivatedCaption, MessageBoxButtons.OK, MessageBoxIcon.Error );
        }
        else if ( returnValue != LicenseValidationError.NoError )
        {
          ToolkitMessageBox.Show( String.Format( Resources.LicenseCodeInvalidError, ToolkitManager.GetEnumString( returnValue ) ), Resources.LicenseCodeInvalidCaption, MessageBoxButtons.OK, MessageBoxIcon.Error );
        }
      }
      // Returns NoError or the single error found. DoLicenseActivation gives special handling only
      // to LicenseCodeInvalid.
      return returnValue;
    }

    /// <summary>
    /// Update the user name, company and email address of the active license.
    /// </summary>
    private void UpdateLicenseInformation()
    {
      string message = string.Empty;
      // Only the name, company and e-mail are sent. The result is reported here and not returned,
      // so the caller closes with OK either way.
      LicError ret = ToolkitManager.TheLicenseManager.UpdateUserInformation( m_ActivationState.UserName, m_ActivationState.Company, m_ActivationState.Email, out message );

      if ( ret == LicError.OK )
      {
        ToolkitMessageBox.Show( String.Format( Resources.UpdatedUserInformation, m_ActivationState.OEMName ), Resources.UpdatedCaption, MessageBoxButtons.OK, MessageBoxIcon.Information );
      }
      else
      {
        string caption, body;
        if ( ret == LicError.NoConnection )
        {
          caption = Resources.UpdateConnectionFailedCaption;
          // The no-connection text is formatted with the message returned by the call.
          body = String.Format( Resources.LicenseServerNoConnectionError, message );
        }
        else
        {
          caption = Resources.UpdateFailedCaption;
          // LicenseServerError takes the error name, a separator and the message. An empty message
          // passes two empty strings, so no blank line is added.
          body = String.IsNullOrEmpty( message ) ?
                 String.Format( Resources.LicenseServerError, ToolkitManager.GetEnumString( ret ), String.Empty, String.Empty ) :
                 String.Format( Resources.LicenseServerError, ToolkitManager.GetEnumString( ret ), Environment.NewLine, message );
        }

        ToolkitMessageBox.Show( body, caption, MessageBoxButtons.OK, MessageBoxIcon.Error );
      }
    }

    /// <summary>
    /// Activate the proper Galtarix product license.
    /// </summary>
    private bool DoLicenseActivation()
    {
      // Returns true when the dialog may close: activation succeeded, or the user cancelled while
      // still in the grace period. All other paths return false.
      bool keepGoing = true;
      string errMsg = String.Empty;
      string caption = string.Empty;
      string body = string.Empty;
      LicError ret = LicError.OK;
      LicenseValidationError validateRet = LicenseValidationError.NoError;

      // In the grace period the installed licence is retried: the user details and code are saved
      // to it first, and validation runs against it.
      if ( m_ActivationState.LicenseInGrace == true )
      {
        ToolkitManager.TheLicenseManager.SaveUserInformation( m_ActivationState.UserName, m_ActivationState.Company, m_ActivationState.Email, m_ActivationState.LicenseCode );

        validateRet = ValidateInput( true );

        if ( validateRet != LicenseValidationError.NoError )
        {
          keepGoing = false;
        }
        else
        {
          ret = ToolkitManager.TheLicenseManager.RetryActivation( out errMsg );
        }
      }
      else
      {
        // Otherwise the saved entries are copied onto the new licence from Load, so
        // ValidateInput(false) and ActivateLicense see what the user typed.
        m_LicenseToActivate.UserName = m_ActivationState.UserName;
        m_LicenseToActivate.CompanyName = m_ActivationState.Company;
        m_LicenseToActivate.Email = m_ActivationState.Email;
        m_LicenseToActivate.PartNumber = m_ActivationState.PartNumber;
        m_LicenseToActivate.SerialNumber = m_ActivationState.SerialNumber;
        m_LicenseToActivate.ProductCode = m_ActivationState.ProductCode;
        m_LicenseToActivate.LicenseCode = m_ActivationState.LicenseCode;

        validateRet = ValidateInput( false );

        if ( validateRet != LicenseValidationError.NoError )
        {
          keepGoing = false;
        }
        else
        {
          ret = ToolkitManager.TheLicenseManager.ActivateLicense( m_LicenseToActivate, out errMsg );
        }
      }

      // keepGoing is still true here only when validation passed, so ret holds the server result.
      if ( keepGoing )
      {
        while ( true )
        {
          // The loop ends either on success or when the user picks Cancel in the failure box.
          // Retry asks the licence manager again and loops.
          if ( ret == LicError.OK )
          {
            ToolkitMessageBox.Show( string.Format( Resources.ActivationSuccessful, ToolkitManager.TheLicenseManager.CurrentProductName, ToolkitManager.TheLicenseManager.LicenseLevelString(), Utils.c_LRM + ToolkitManager.TheLicenseManager.CurrentLicenseCode ), string.Format( Resources.ActivationSuccessfulCaption, ToolkitManager.TheLicenseManager.CurrentProductName ), MessageBoxButtons.OK, MessageBoxIcon.Information );
            break;
          }
          else
          {
            if ( ret == LicError.NoConnection )
            {
              caption = Resources.ActivateConnectionFailedCaption;
              body = String.Format( Resources.LicenseServerNoConnectionError, errMsg );
            }
            else
            {
              caption = Resources.ActivateFailedCaption;
              body = String.IsNullOrEmpty( errMsg ) ?
                     String.Format( Resources.LicenseServerError, ToolkitManager.GetEnumString( ret ), String.Empty, String.Empty ) :
                     String.Format( Resources.LicenseServerError, ToolkitManager.GetEnumString( ret ), Environment.NewLine, errMsg );
            }

            // A failed attempt offers Retry or Cancel, with Retry as the default.
            DialogResult result = ToolkitMessageBox.Show( body, caption, MessageBoxButtons.RetryCancel, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1 );

            if ( result == DialogResult.Cancel )
            {
              if ( ret == LicError.NoConnection )
              {
                // After a cancelled attempt with no connection, an activation file is generated
                // and shown in ActivationNoConnectionDialog.
                ActivationNoConnectionDialogManager dialogMgr = new ActivationNoConnectionDialogManager();

                // The file is stored on the state before the other manager's Load, which reads
                // LicenseFile from it.
                m_ActivationState.LicenseFile = ToolkitManager.TheLicenseManager.GenerateActivateFile();
                dialogMgr.Load( m_ActivationState );

                Form current = ToolkitManager.CreateActivationNoConnectionDialog( dialogMgr );
                result = (ToolkitManager.CurrentControl != null) ? 
                          current.ShowDialog( ToolkitManager.CurrentControl ) : current.ShowDialog();
              }

              if ( ToolkitManager.TheLicenseManager.InGracePeriod )
              {
                ToolkitMessageBox.Show( String.Format( Resources.ActivationReminderOk, ToolkitManager.TheLicenseManager.DaysRemaining, ToolkitManager.TheLicenseManager.CurrentProductName ), String.Format( Resources.GracePeriodNoticeCaption, ToolkitManager.TheLicenseManager.CurrentProductName ), MessageBoxButtons.OK, MessageBoxIcon.Warning );
              }

              // Example: cancelling while InGracePeriod is true returns true, and the dialog
              // closes with OK. Otherwise it returns false, and the button action sets None.
              keepGoing = ToolkitManager.TheLicenseManager.InGracePeriod;
              break;
            }
            else
            {
              ret = ToolkitManager.TheLicenseManager.RetryActivation( out errMsg );
            }
          }
        }
      }
      else if ( validateRet == LicenseValidationError.LicenseCodeInvalid )
      {
        // Only an invalid licence code leads here. If the user answers Yes, the code is
        // deactivated. keepGoing stays false whatever happens.
        if ( DialogResult.Yes == ToolkitMessageBox.Show( Resources.LicenseCodeInvalidHelp, Resources.LicenseCodeInvalidCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1 ) )
        {
          string activateFile = string.Empty;

          ret = ToolkitManager.TheLicenseManager.DeactivateLicense( m_ActivationState.LicenseCode, m_ActivationState.SerialNumber, m_ActivationState.OEMName, out activateFile, out errMsg );

          if ( ret == LicError.OK )
          {
            ToolkitMessageBox.Show( Resources.LicenseDeactivated, string.Format( Resources.DeactivationCaption, m_ActivationState.OEMName ), MessageBoxButtons.OK, MessageBoxIcon.Information );
          }
          else
          {
            if ( ret == LicError.NoConnection )
            {
              caption = Resources.DeactivateConnectionFailedCaption;
              body = String.Format( Resources.LicenseServerNoConnectionError, errMsg );
            }
            else
            {
              caption = Resources.DeactivateFailedCaption;
              body = String.IsNullOrEmpty( errMsg ) ?
                     String.Format( Resources.LicenseServerError, ToolkitManager.GetEnumString( ret ), String.Empty, String.Empty ) :
                     String.Format( Resources.LicenseServerError, ToolkitManager.GetEnumString( ret ), Environment.NewLine, errMsg );
            }

            ToolkitMessageBox.Show( body, caption, MessageBoxButtons.OK, MessageBoxIcon.Error );

            // Without a connection, a deactivation file is built from the activateFile value
            // returned by DeactivateLicense and shown in a second dialog.
            if ( ret == LicError.NoConnection )
            {
              DeactivationNoConnectionDialogManager dialogMgr = new DeactivationNoConnectionDialogManager();
              DeactivationState state = new DeactivationState();

              state.LicenseFile = ToolkitManager.TheLicenseManager.GenerateDeactivateFile( activateFile );
              dialogMgr.Load( state );

              Form current = ToolkitManager.CreateDeactivationNoConnectionDialog( dialogMgr );
              if ( ToolkitManager.CurrentControl != null )
              {
                current.ShowDialog( ToolkitManager.CurrentControl );
              }
              else
              {
                current.ShowDialog();
              }
            }
          }
        }
      }

      // False from any validation failure or from the deactivation path.
      return keepGoing;
    }

    /// <summary>
    /// Defines the action taken when the user presses the Activate or Update button.
    /// </summary>
    /// <param name="sender">Who sent the event</param>
    /// <param name="e">Any event arguments passed</param>
    private void ActivateButtonAction( object sender, ChangedEventArgs e )
    {
      // The e-mail is checked first. An invalid address shows an error and keeps the result at
      // None without touching the licence.
      if ( ActivateButton.Pushed )
      {
        DialogResult result = DialogResult.OK;

        if ( !ToolkitManager.EmailValid( m_ActivationState.Email ) )
        {
          ToolkitMessageBox.Show( Resources.EmailAddressInvalidError, Resources.EmailAddressInvalidCaption, MessageBoxButtons.OK, MessageBoxIcon.Error );
          result = DialogResult.None;
        }
        else if ( m_ActivationState.LicenseActive == true )
        {
          // An active licence only has its user details updated, and the result stays OK whatever
          // the update returned.
          UpdateLicenseInformation();
        }
        else if ( DoLicenseActivation() == false )
        {
          result = DialogResult.None;
        }

        // OK when the e-mail was valid and the update ran or activation returned true. None
        // otherwise.
        DialogResult = result;
      }
    }

    /// <summary>
    /// Defines the action taken when the user presses the Cancel button.
    /// </summary>
    /// <param name="sender">Who sent the event</param>
    /// <param name="e">Any event arguments passed</param>
    private void CancelButtonAction( object sender, ChangedEventArgs e )
    {
      // A pending new licence (no licence in use) gets the saved entries copied onto it and is
      // reported through ActivationCancelled. The result stays Cancel.
      if ( CancelButton.Pushed )
      {
        DialogResult result = DialogResult.Cancel;

        if ( m_LicenseToActivate != null )
        {
          m_LicenseToActivate.UserName = m_ActivationState.UserName;
          m_LicenseToActivate.CompanyName = m_ActivationState.Company;
          m_LicenseToActivate.Email = m_ActivationState.Email;
          m_LicenseToActivate.PartNumber = m_ActivationState.PartNumber;
          m_LicenseToActivate.SerialNumber = m_ActivationState.SerialNumber;
          m_LicenseToActivate.ProductCode = m_ActivationState.ProductCode;
          m_LicenseToActivate.LicenseCode = m_ActivationState.LicenseCode;

          ToolkitManager.TheLicenseManager.ActivationCancelled( m_LicenseToActivate );
        }
        else if ( ToolkitManager.TheLicenseManager.InGracePeriod )
        {
          // In the grace period with days left (zero counts), a reminder is shown and the result
          // stays Cancel.
          if ( ToolkitManager.TheLicenseManager.DaysRemaining >= 0 )
          {
            ToolkitMessageBox.Show( String.Format( Resources.ActivationReminderOk, ToolkitManager.TheLicenseManager.DaysRemaining, ToolkitManager.TheLicenseManager.CurrentProductName ), String.Format( Resources.ActivationReminderCaption, ToolkitManager.TheLicenseManager.CurrentProductName ), MessageBoxButtons.OK, MessageBoxIcon.Warning );
          }
          else
          {
            result = ToolkitMessageBox.Show( String.Format( Resources.GracePeriodExpired, ToolkitManager.ApplicationGracePeriod, ToolkitManager.TheLicenseManager.CurrentProductName ), String.Format( Resources.GracePeriodExpiredCaption, ToolkitManager.TheLicenseManager.CurrentProductName ), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1 );
            // Example: DaysRemaining is -1 and the user answers Yes to the expired prompt, so the
            // result becomes None. No gives Cancel.
            result = ( result == DialogResult.Yes ) ? DialogResult.None : DialogResult.Cancel;
          }
        }

        DialogResult = result;
      }
    }

    // Product information help
    private void ProdInfoHelpButtonAction( object sender, ChangedEventArgs e )
    {
      if ( ProdInfoHelpButton.Pushed )
      {
        // Sets only the result to None. Nothing else happens on this push.
        DialogResult = DialogResult.None;
      }
    }

    // License code help
    private void LicenseCodeHelpButtonAction( object sender, ChangedEventArgs e )
    {
      if ( LicenseCodeHelpButton.Pushed )
      {
        // Like the product information help action, this only sets the result to None.
        DialogResult = DialogResult.None;
      }
    }
    #endregion

    #region Instance Data
    // For dealing with the product information
    private ActivationState m_ActivationState;
    /// <summary>
    /// Null when Load found a licence in use. The non-grace branch of DoLicenseActivation and
    /// CancelButtonAction's first branch rely on it being set otherwise.
    /// </summary>
    private ExpressLicense m_LicenseToActivate;

    // Entry fields
    private StringSetting m_UserName = new StringSetting( String.Empty );
    /// <summary>
    /// Every setting starts as an empty string until Load assigns it.
    /// </summary>
    private StringSetting m_Company = new StringSetting( String.Empty );
    private StringSetting m_Email = new StringSetting( String.Empty );
    private StringSetting m_PartNumber = new StringSetting( String.Empty );
    private StringSetting m_PartNumber2 = new StringSetting( String.Empty );
    private StringSetting m_PartNumber3 = new StringSetting( String.Empty );
    private StringSetting m_SerialNumber = new StringSetting( String.Empty );
    private StringSetting m_ProductCode = new StringSetting( String.Empty );
    private StringSetting m_Version = new StringSetting( String.Empty );
    private StringSetting m_VrsVersion = new StringSetting( String.Empty );
    private StringSetting m_Scanner = new StringSetting( String.Empty );
    private StringSetting m_MachineID = new StringSetting( String.Empty );
    private StringSetting m_LicenseCode = new StringSetting( String.Empty );
    private LabelSetting m_LicenseCodeLabel = new LabelSetting( String.Empty );
    private LabelSetting m_LicenseCodeLabelActive = new LabelSetting( String.Empty );

    // Buttons
    private ButtonController m_ActivateButton = new ButtonController();
    /// <summary>
    /// One controller per button. The dialog binds them to the buttons and the constructor attaches
    /// the actions.
    /// </summary>
    private ButtonController m_CancelButton = new ButtonController();
    private ButtonController m_ProdInfoHelpButton = new ButtonController();
    private ButtonController m_LicenseCodeHelpButton = new ButtonController();
    #endregion
  }
}
