/*
 * Shows a fixed dialog with a cycling marquee bar, a status label and a Cancel button, and turns
 * the first cancel request into one RequestCancellation event. Button clicks, and Enter or Escape
 * while the button is visible, all go through FireRequestCancellation, which sets IsCancelling,
 * disabling the button, before raising the event. Later requests are ignored until a caller sets
 * IsCancelling back to false.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace Galtarix.VRS.UI.Common.Tools
{
	public class WaitingMarqueeDialog : XtraForm
	{
		#region Member Variables

		private bool									m_bRequestCancellation = false;

		private IContainer								components = null;

		private DevExpress.XtraEditors.MarqueeProgressBarControl marqueeProgressBarControl;
		internal System.Windows.Forms.Timer				timerShowWaitingMarqueeDialog;
		public DevExpress.XtraEditors.SimpleButton		cancelButton;
		public DevExpress.XtraEditors.LabelControl		StatusLabel;

		#endregion // Member Variables

		#region Events

		public event EventHandler						RequestCancellation;

		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods.",
			Justification="To avoid excessive code bloat no null check needed.")]		
		public void FireRequestCancellation(object sender, EventArgs e)
		{
			// With no subscriber the request is dropped without setting IsCancelling, so the
			// button stays enabled.
			if (RequestCancellation != null)
			{
				if(this.IsCancelling)
				{
					// We are trying to cancel already, ignore
					return;
				}

				this.IsCancelling = true;
				cancelButton.Enabled = false;
				RequestCancellation(sender, e);
			}
		}

		#endregion

		#region Constructor

		public WaitingMarqueeDialog()
		{
			InitializeComponent();
		}

		#endregion

		#region Overriden Methods

		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			// Keyboard requests pass null as the event arguments, so RequestCancellation handlers
			// cannot rely on e.
			if (cancelButton.Visible && (keyData.Equals(Keys.Return) ||
				keyData.Equals(Keys.Escape)))
			{
				// Request cancellation when Enter or Escape is pressed while this dialog is open
				// with its Cancel button.
				FireRequestCancellation(this, null);
			}

			// Always treat that this key was handled by setting it to true; otherwise, the form will close when Esc is pressed.
			return true;
		}

		#endregion

		#region Properties

		/// <summary>
		/// The setter keeps the Cancel button enabled only while the flag is false, so setting
		/// false re-arms cancellation.
		/// </summary>
		public bool IsCancelling
		{
			get { return m_bRequestCancellation; }
			set
			{
				m_bRequestCancellation = value;
				cancelButton.Enabled = !value;
			}
		}

		#endregion

		#region Events of contained contained objects

		private void cancelButton_Click(object sender, System.EventArgs e)
		{
			FireRequestCancellation(sender, e);
		}
		
		#endregion	

		#region Protected Methods

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		[SuppressMessage("Microsoft.Usage", "CA2213", Justification="Fields are disposed within conditional logic.")]
		protected override void Dispose(bool disposing)
		{
			// components owns the timer; child controls are disposed by the base form through
			// Controls.
			if (disposing && (components != null))
			{
				this.components.Dispose();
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
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WaitingMarqueeDialog));
			this.marqueeProgressBarControl = new DevExpress.XtraEditors.MarqueeProgressBarControl();
			this.timerShowWaitingMarqueeDialog = new System.Windows.Forms.Timer(this.components);
			this.cancelButton = new DevExpress.XtraEditors.SimpleButton();
			this.StatusLabel = new DevExpress.XtraEditors.LabelControl();
			((System.ComponentModel.ISupportInitialize)(this.marqueeProgressBarControl.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// marqueeProgressBarControl
			// 
			resources.ApplyResources(this.marqueeProgressBarControl, "marqueeProgressBarControl");
			this.marqueeProgressBarControl.Name = "marqueeProgressBarControl";
			this.marqueeProgressBarControl.Properties.MarqueeAnimationSpeed = 50;
			this.marqueeProgressBarControl.Properties.ProgressAnimationMode = DevExpress.Utils.Drawing.ProgressAnimationMode.Cycle;
			// 
			// cancelButton
			// 
			resources.ApplyResources(this.cancelButton, "cancelButton");
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
			// 
			// StatusLabel
			// 
			resources.ApplyResources(this.StatusLabel, "StatusLabel");
			this.StatusLabel.AutoEllipsis = true;
			this.StatusLabel.Name = "StatusLabel";
			// 
			// WaitingMarqueeDialog
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.StatusLabel);
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.marqueeProgressBarControl);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.KeyPreview = true;
			this.ControlBox = false;
			this.ShowInTaskbar = false;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "WaitingMarqueeDialog";
			this.ShowIcon = false;
			((System.ComponentModel.ISupportInitialize)(this.marqueeProgressBarControl.Properties)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
