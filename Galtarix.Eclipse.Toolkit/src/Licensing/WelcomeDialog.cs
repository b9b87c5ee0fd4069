/*
 * Builds a fixed-border dialog whose six labels and three buttons are driven by a
 * WelcomeDialogManager. The constructor binds each control to its manager setting with a change
 * callback, then gives the manager this form and calls Initialize. Label callbacks copy the
 * setting's value into the label text. Button callbacks copy the enabled state, and the caption
 * when one is given. Button clicks go back to the manager as a Push on the matching setting.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Galtarix.Eclipse.Toolkit.Controllers;

namespace Galtarix.Eclipse.Toolkit.Licensing
{
	/// <summary>
	/// Shows the manager's labels and buttons in a fixed-size, non-resizable dialog frame; a button
	/// push sets the dialog result through the manager.
	/// </summary>
	public class WelcomeDialog : System.Windows.Forms.Form
	{
		private WelcomeDialogManager m_DialogManager;
		private System.ComponentModel.IContainer components;
		private FlowLayoutPanel flowLayoutPanel;
		private Label labelWelcome;
		private Label labelActivate;
		private Button buttonActivate;
		private Label labelHardwareKey;
		private Button buttonHardwareKey;
		private Label labelEvalDemo;
		private Button buttonEvalDemo;
		private Label labelEvaluation;
		private Label labelRemaining;

    public WelcomeDialog(WelcomeDialogManager mgr)
    {
      // InitializeComponent must run first, because the control fields stay null until it creates
      // them, and the AddControl calls below pass those fields to the manager.
      InitializeComponent();
      m_DialogManager = mgr;
      this.Text = mgr.WelcomeState.Caption;
      mgr.WelcomeLabel.AddControl(labelWelcome, LabelChanged);
      mgr.ActivateLabel.AddControl(labelActivate, LabelChanged);
      mgr.HardwareKeyLabel.AddControl(labelHardwareKey, LabelChanged);
      mgr.EvalDemoLabel.AddControl(labelEvalDemo, LabelChanged);
      mgr.EvaluationLabel.AddControl(labelEvaluation, LabelChanged);
      mgr.RemainingLabel.AddControl(labelRemaining, LabelChanged);
      mgr.ActivateButton.AddControl(buttonActivate, ButtonChanged);
      mgr.HardwareKeyButton.AddControl(buttonHardwareKey, ButtonChanged);
      mgr.EvalDemoButton.AddControl(buttonEvalDemo, ButtonChanged);
      // Form is assigned before Initialize, so Initialize can already see this dialog.
      mgr.Form = this;
      mgr.Initialize();
    }

    /// <summary>
    /// The controller is cast to LabelSetting, so binding a label to any other setting type would
    /// throw InvalidCastException here.
    /// </summary>
    private void LabelChanged(object sender, ChangedEventArgs e)
    {
      ((Control)e.Control).Text = ((LabelSetting)e.Controller).Value;
    }

    private void ButtonChanged(object sender, ChangedEventArgs e)
    {
      Button button = (Button)e.Control;
      button.Enabled = e.Controller.Enabled;
      // Only the evaluation/demo button takes its caption from the controller.
      if (e.Controller.Name != null)
        button.Text = e.Controller.Name;
    }

    /// <summary>
    /// The click does no work of its own. It only pushes the manager's setting for this button.
    /// </summary>
    private void buttonActivate_Click(object sender, System.EventArgs e)
    {
      m_DialogManager.ActivateButton.Push();
    }

    private void buttonHardwareKey_Click(object sender, System.EventArgs e)
    {
      m_DialogManager.HardwareKeyButton.Push();
    }

    private void buttonEvalDemo_Click(object sender, System.EventArgs e)
    {
      m_DialogManager.EvalDemoButton.Push();
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
      // Managed components are released only on explicit disposal, not when called from a
      // finalizer.
      if( disposing )
      {
        // InitializeComponent never assigns components, so it stays null here unless something
        // else sets it.
        if( components != null ) 
          components.Dispose();
      }
      // base.Dispose runs on both paths, so the Form's own cleanup happens even when called from a
      // finalizer.
      base.Dispose( disposing );
    }

    #region Windows Form Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
		this.flowLayoutPanel = new FlowLayoutPanel();
		this.labelWelcome = new Label();
		this.labelActivate = new Label();
		this.buttonActivate = new Button();
		this.labelHardwareKey = new Label();
		this.buttonHardwareKey = new Button();
		this.labelEvalDemo = new Label();
		this.buttonEvalDemo = new Button();
		this.labelEvaluation = new Label();
		this.labelRemaining = new Label();
		this.flowLayoutPanel.SuspendLayout();
		this.SuspendLayout();
		// 
		// flowLayoutPanel
		// 
		this.flowLayoutPanel.Controls.AddRange(new Control[] { this.labelWelcome, this.labelActivate, this.buttonActivate, this.labelHardwareKey, this.buttonHardwareKey, this.labelEvalDemo, this.buttonEvalDemo, this.labelEvaluation, this.labelRemaining });
		this.flowLayoutPanel.Dock = DockStyle.Fill;
		this.flowLayoutPanel.FlowDirection = FlowDirection.TopDown;
		this.flowLayoutPanel.Padding = new Padding(8);
		this.flowLayoutPanel.WrapContents = false;
		this.flowLayoutPanel.Name = "flowLayoutPanel";
		foreach (Label label in new Label[] { this.labelWelcome, this.labelActivate, this.labelHardwareKey, this.labelEvalDemo, this.labelEvaluation, this.labelRemaining })
		{
			label.AutoSize = true;
			label.MaximumSize = new Size(420, 0);
		}
		// 
		// buttonActivate
		// 
		this.buttonActivate.AutoSize = true;
		this.buttonActivate.Name = "buttonActivate";
		this.buttonActivate.Text = "Activate";
		this.buttonActivate.Click += new System.EventHandler(this.buttonActivate_Click);
		// 
		// buttonHardwareKey
		// 
		this.buttonHardwareKey.AutoSize = true;
		this.buttonHardwareKey.Name = "buttonHardwareKey";
		this.buttonHardwareKey.Text = "Use Hardware Key";
		this.buttonHardwareKey.Click += new System.EventHandler(this.buttonHardwareKey_Click);
		// 
		// buttonEvalDemo
		// 
		this.buttonEvalDemo.AutoSize = true;
		this.buttonEvalDemo.Name = "buttonEvalDemo";
		this.buttonEvalDemo.Click += new System.EventHandler(this.buttonEvalDemo_Click);
		// 
		// WelcomeDialog
		// 
		this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.ClientSize = new System.Drawing.Size(441, 333);
		this.Controls.Add(this.flowLayoutPanel);
		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
		this.Name = "WelcomeDialog";
		this.Text = "WelcomeDialog";
		this.flowLayoutPanel.ResumeLayout(false);
		this.flowLayoutPanel.PerformLayout();
		this.ResumeLayout(false);
	}
		#endregion
  }
}
