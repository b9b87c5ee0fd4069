using System;
using System.Windows.Forms;

using Galtarix.Eclipse.Toolkit.Controllers;

namespace Galtarix.Eclipse.Toolkit.Licensing
{
	/// <summary>
	/// Coordinates the controllers on the Welcome dialog.
	/// </summary>
	public class WelcomeDialogManager : DialogManager
	{
		private LabelSetting m_WelcomeLabel = new LabelSetting( string.Empty );
		private LabelSetting m_ActivateLabel = new LabelSetting( string.Empty );
		private LabelSetting m_HardwareKeyLabel = new LabelSetting( string.Empty );
		private LabelSetting m_EvalDemoLabel = new LabelSetting( string.Empty );
		private LabelSetting m_EvaluationLabel = new LabelSetting( string.Empty );
		private LabelSetting m_RemainingLabel = new LabelSetting( string.Empty );
		private ButtonController m_ActivateButton = new ButtonController();
		private ButtonController m_HardwareKeyButton = new ButtonController();
		private ButtonController m_EvalDemoButton = new ButtonController();

		private WelcomeState m_WelcomeState;

		/// <summary>
		/// Gets the welcome label.
		/// </summary>
		public LabelSetting WelcomeLabel
		{
			get
			{
				return m_WelcomeLabel;
			}
		}

		/// <summary>
		/// Gets the activate label.
		/// </summary>
		public LabelSetting ActivateLabel
		{
			get
			{
				return m_ActivateLabel;
			}
		}

		/// <summary>
		/// Gets the hardware key label.
		/// </summary>
		public LabelSetting HardwareKeyLabel
		{
			get
			{
				return m_HardwareKeyLabel;
			}
		}

		/// <summary>
		/// Gets the evaluation/demo label.
		/// </summary>
		public LabelSetting EvalDemoLabel
		{
			get
			{
				return m_EvalDemoLabel;
			}
		}

		/// <summary>
		/// Gets the evaluation label.
		/// </summary>
		public LabelSetting EvaluationLabel
		{
			get
			{
				return m_EvaluationLabel;
			}
		}

		/// <summary>
		/// Gets the remaining label.
		/// </summary>
		public LabelSetting RemainingLabel
		{
			get
			{
				return m_RemainingLabel;
			}
		}

		/// <summary>
		/// Gets the activate button.
		/// </summary>
		public ButtonController ActivateButton
		{
			get
			{
				return m_ActivateButton;
			}
		}

		/// <summary>
		/// Gets the hardware key button.
		/// </summary>
		public ButtonController HardwareKeyButton
		{
			get
			{
				return m_HardwareKeyButton;
			}
		}

		/// <summary>
		/// Gets the evaluation/demo button.
		/// </summary>
		public ButtonController EvalDemoButton
		{
			get
			{
				return m_EvalDemoButton;
			}
		}

		/// <summary>
		/// Gets the welcome dialog state.
		/// </summary>
		public WelcomeState WelcomeState
		{
			get
			{
				return m_WelcomeState;
			}
		}

		/// <summary>
		/// Default constructor.
		/// </summary>
		public WelcomeDialogManager()
		{
			// Registration runs inside DoInAction, so the label and button controllers are all
			// added before any change handling runs.
			DoInAction( delegate
			{ 
				//Register controllers
				AddController( this.WelcomeLabel, null );
				AddController( this.ActivateLabel, null );
				AddController( this.HardwareKeyLabel, null );
				AddController( this.EvalDemoLabel, null );
				AddController( this.EvaluationLabel, null );
				AddController( this.RemainingLabel, null );

				// Each button is bound to its own action; only these three controllers can set the
				// dialog result.
				AddController( this.ActivateButton, this.ActivateButtonAction );
				AddController( this.HardwareKeyButton, this.HardwareKeyButtonAction );
				AddController( this.EvalDemoButton, this.EvalDemoButtonAction ); 
			} );
		}

		/// <summary>
		/// Loads the current welcome dialog state.
		/// </summary>
		/// <param name="welcomeState">The welcome dialog state.</param>
		public void Load( WelcomeState welcomeState )
		{
			// The state is kept so the WelcomeState property returns what was last loaded; Load
			// must run before that property is read, or it returns null.
			m_WelcomeState = welcomeState;

			// All label and button updates are applied in one transaction rather than one by one.
			Transaction( delegate
			{ 
				this.WelcomeLabel.Value = m_WelcomeState.Welcome;
				this.ActivateLabel.Value = m_WelcomeState.Activate;
				this.HardwareKeyLabel.Value = m_WelcomeState.HardwareKey;
				this.EvalDemoLabel.Value = m_WelcomeState.EvalDemo;
				this.EvaluationLabel.Value = m_WelcomeState.Evaluation;
				// RemainingDays is shown as a plain integer string, so a default state shows "0".
				this.RemainingLabel.Value = m_WelcomeState.RemainingDays.ToString();

				// Name takes the evaluation/demo caption from the state, so that button's text can
				// vary per load.
				this.EvalDemoButton.Name = m_WelcomeState.EvalDemoButton;
				
				// Activation stays available in every license state except Error.
				this.ActivateButton.Enabled = ( m_WelcomeState.LicenseState != TheLicenseState.Error );
				// The hardware key button is enabled only when a hardware key message is present;
				// an empty or null message disables it.
				this.HardwareKeyButton.Enabled = !String.IsNullOrEmpty( m_WelcomeState.HardwareKey );
			} );
		}

		/// <summary>
		/// Action taken when the Activate pushbutton is pushed.
		/// </summary>
		/// <param name="sender">Event firer.</param>
		/// <param name="e">Changed event arguments.</param>
		private void ActivateButtonAction( Object sender, ChangedEventArgs e )
		{
			// The action fires on any change to the button, so the result is set only when the
			// change is a push.
			if( this.ActivateButton.Pushed )
			{
				// Yes means activate, No means use the hardware key, and Cancel means evaluate;
				// callers depend on this mapping.
				this.DialogResult = DialogResult.Yes;
			}
		}

		/// <summary>
		/// Action taken when the Use Hardware Key button is pushed.
		/// </summary>
		/// <param name="sender">Event firer.</param>
		/// <param name="e">Changed event arguments.</param>
		private void HardwareKeyButtonAction( Object sender, ChangedEventArgs e )
		{
			if( this.HardwareKeyButton.Pushed )
			{
				this.DialogResult = DialogResult.No;
			}
		}

		/// <summary>
		/// Action taken when the Evaluation/Demo button is pushed.
		/// </summary>
		/// <param name="sender">Event firer.</param>
		/// <param name="e">Changed event arguments.</param>
		private void EvalDemoButtonAction( Object sender, ChangedEventArgs e )
		{
			if( this.EvalDemoButton.Pushed )
			{
				this.DialogResult = DialogResult.Cancel;
			}
		}
	}
}
