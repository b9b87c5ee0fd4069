using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Galtarix.Eclipse.Toolkit.Licensing
{
	/// <summary>
	/// Holds the manager passed in. The form itself only sets a fixed-size, non-resizable dialog
	/// frame.
	/// </summary>
	public class WelcomeDialog : System.Windows.Forms.Form
	{
		private WelcomeDialogManager m_DialogManager;
		private System.ComponentModel.IContainer components;

    public WelcomeDialog(WelcomeDialogManager mgr)
    {
      InitializeComponent();
      m_DialogManager = mgr;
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
        if( components != null ) 
          components.Dispose();
      }
      base.Dispose( disposing );
    }

    #region Windows Form Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
		this.SuspendLayout();
		// 
		// WelcomeDialog
		// 
		this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.ClientSize = new System.Drawing.Size(441, 333);
		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
		this.Name = "WelcomeDialog";
		this.Text = "WelcomeDialog";
		this.ResumeLayout(false);
	}
		#endregion
  }
}
