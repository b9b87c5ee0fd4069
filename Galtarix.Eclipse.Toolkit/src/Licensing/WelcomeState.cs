using System;

namespace Galtarix.Eclipse.Toolkit.Licensing
{
	/// <summary>
	/// Current state of the Welcome dialog.
	/// </summary>
	public class WelcomeState
	{
		private string m_Welcome;
		private string m_Activate;
		private string m_HardwareKey;
		private string m_EvalDemo;
		private string m_Caption;
		private string m_EvalDemoButton;
		private string m_Evaluation;
		private bool m_HardwareKeyInserted;
		private bool m_HardwareKeySupported;
		private TheLicenseState m_LicenseState;
		private int m_RemainingDays;

		/// <summary>
		/// Default constructor.
		/// </summary>
		public WelcomeState()
		{
			m_Welcome = String.Empty;
			m_Activate = String.Empty;
			m_HardwareKey = String.Empty;
			m_EvalDemo = String.Empty;
			m_Caption = String.Empty;
			m_EvalDemoButton = String.Empty;
			m_Evaluation = String.Empty;
			m_HardwareKeyInserted = false;
			// A new state starts as Inactive, which leaves the activate button enabled when
			// loaded.
			m_LicenseState = TheLicenseState.Inactive;
			// Hardware key support is fixed when the state is built and has no setter; it is false
			// when the toolkit uses the VRS server.
			m_HardwareKeySupported = !ToolkitManager.UsingVrsServer;
			// Zero remaining days is the default until a caller sets a count.
			m_RemainingDays = 0;
		}

		/// <summary>
		/// Gets or sets the welcome message.
		/// </summary>
		public string Welcome
		{
			get
			{
				return m_Welcome;
			}
			set
			{
				m_Welcome = value;
			}
		}

		/// <summary>
		/// Gets or sets the activate message.
		/// </summary>
		public string Activate
		{
			get
			{
				return m_Activate;
			}
			set
			{
				m_Activate = value;
			}
		}

		/// <summary>
		/// Gets or sets the hardware key message.
		/// </summary>
		public string HardwareKey
		{
			get
			{
				return m_HardwareKey;
			}
			set
			{
				m_HardwareKey = value;
			}
		}

		/// <summary>
		/// Gets or sets the evaluation/demo message.
		/// </summary>
		public string EvalDemo
		{
			get
			{
				return m_EvalDemo;
			}
			set
			{
				m_EvalDemo = value;
			}
		}

		/// <summary>
		/// Gets or sets the caption message.
		/// </summary>
		public string Caption
		{
			get
			{
				return m_Caption;
			}
			set
			{
				m_Caption = value;
			}
		}

		/// <summary>
		/// Gets or sets the evaluation/demo button caption.
		/// </summary>
		public string EvalDemoButton
		{
			get
			{
				return m_EvalDemoButton;
			}
			set
			{
				m_EvalDemoButton = value;
			}
		}

		/// <summary>
		/// Gets or sets the evaluation label.
		/// </summary>
		public string Evaluation
		{
			get
			{
				return m_Evaluation;
			}
			set
			{
				m_Evaluation = value;
			}
		}

		/// <summary>
		/// Gets or sets the hardware key inserted indicator.
		/// </summary>
		public bool HardwareKeyInserted
		{
			get
			{
				return m_HardwareKeyInserted;
			}
			set
			{
				m_HardwareKeyInserted = value;
			}
		}

		/// <summary>
		/// Gets or sets the current license state.
		/// </summary>
		public TheLicenseState LicenseState
		{
			get
			{
				return m_LicenseState;
			}
			set
			{
				m_LicenseState = value;
			}
		}

		/// <summary>
		/// Gets the hardware key supported indicator.
		/// </summary>
		public bool HardwareKeySupported
		{
			get
			{
				return m_HardwareKeySupported;
			}
		}

		/// <summary>
		/// Gets or sets the count of remaining days.
		/// </summary>
		public int RemainingDays
		{
			get
			{
				return m_RemainingDays;
			}
			set
			{
				m_RemainingDays = value;
			}
		}
	}
}
