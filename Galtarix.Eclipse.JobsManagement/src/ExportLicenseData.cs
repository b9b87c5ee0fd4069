/*
 * Captures the licence details once, at construction, into a string dictionary and exposes each
 * entry through a read-only property. With a software licence it reads seven values from the
 * licence manager. Otherwise it reads four from a new RegistrationState, so PartNumber,
 * ProductCode and LicenseCode are absent. The level and state from ToolkitManager are added in
 * either case. Each property looks up its key and returns an empty string when that key was never
 * added.
 */
namespace Galtarix.Eclipse.JobsManagement
{
	using System;
	using System.Collections.Generic;
	using Galtarix.Eclipse.Base;
	using Galtarix.Eclipse.Toolkit;

	[Serializable]
	public class ExportLicenseData : IApplication
	{
		#region Member Variables

		/// <summary>
		/// Keys are the property names. Each key is added at most once per construction, since
		/// Dictionary.Add throws on a duplicate key.
		/// </summary>
		private Dictionary<string, string> m_LicenseData = new Dictionary<string, string>();

		#endregion Member Variables

		#region Constructors

		public ExportLicenseData()
		{
			// The branch chooses where the values come from: the licence manager for a software
			// licence, the RegistrationState details otherwise. Values are read now, so later
			// licence changes do not show in this instance.
			if (ToolkitManager.UsingSoftwareLicense)
			{
				m_LicenseData.Add("PartNumber", ToolkitManager.TheLicenseManager.CurrentPartNumber);
				m_LicenseData.Add("SerialNumber", ToolkitManager.TheLicenseManager.CurrentSerialNumber);
				m_LicenseData.Add("ProductCode", ToolkitManager.TheLicenseManager.CurrentProductCode);
				m_LicenseData.Add("LicenseCode", ToolkitManager.TheLicenseManager.CurrentLicenseCode);
				m_LicenseData.Add("Scanner", ToolkitManager.TheLicenseManager.CurrentScanner);
				m_LicenseData.Add("ProductVersion", ToolkitManager.TheLicenseManager.CurrentProductVersion);
				m_LicenseData.Add("VrsVersion", ToolkitManager.TheLicenseManager.CurrentVrsVersion);
			}
			else
			{
				RegistrationState hardwareLicenseDetails = new RegistrationState();
				m_LicenseData.Add("SerialNumber", hardwareLicenseDetails.DongleSN);
				m_LicenseData.Add("Scanner", hardwareLicenseDetails.Scanner);
				m_LicenseData.Add("ProductVersion", hardwareLicenseDetails.EclipseVersion);
				m_LicenseData.Add("VrsVersion", hardwareLicenseDetails.VrsVersion);
			}
			m_LicenseData.Add("LicenseLevel", ToolkitManager.AboutBoxLicenseLevel());
			m_LicenseData.Add("LicenseState", ToolkitManager.AboutBoxLicenseState());
		}

		#endregion Constructors

		#region Properties

		/// <summary>
		/// Every property follows this pattern. A missing key, such as PartNumber on a hardware
		/// licence, gives an empty string. A key stored with a null value gives null, because
		/// TryGetValue still succeeds.
		/// </summary>
		public string PartNumber
		{
			get
			{
				string PartNumber;
				if (!m_LicenseData.TryGetValue("PartNumber", out PartNumber))
				{
					return string.Empty;
				}
				return PartNumber;
			}
		}

		public string SerialNumber
		{
			get
			{
				string SerialNumber;
				if (!m_LicenseData.TryGetValue("SerialNumber", out SerialNumber))
				{
					return string.Empty;
				}
				return SerialNumber;
			}
		}

		public string ProductCode
		{
			get
			{
				string ProductCode;
				if (!m_LicenseData.TryGetValue("ProductCode", out ProductCode))
				{
					return string.Empty;
				}
				return ProductCode;
			}
		}

		public string LicenseCode
		{
			get
			{
				string LicenseCode;
				if (!m_LicenseData.TryGetValue("LicenseCode", out LicenseCode))
				{
					return string.Empty;;
				}
				return LicenseCode;
			}
		}

		public string LicenseLevel
		{
			get
			{
				string LicenseLevel;
				if (!m_LicenseData.TryGetValue("LicenseLevel", out LicenseLevel))
				{
					return string.Empty;
				}
				return LicenseLevel;
			}
		}

		public string LicenseState
		{
			get
			{
				string LicenseState;
				if (!m_LicenseData.TryGetValue("LicenseState", out LicenseState))
				{
					return string.Empty;
				}
				return LicenseState;
			}
		}

		public string Scanner
		{
			get
			{
				string Scanner;
				if (!m_LicenseData.TryGetValue("Scanner", out Scanner))
				{
					return string.Empty;
				}
				return Scanner;
			}
		}

		public string ProductVersion
		{
			get
			{
				string ProductVersion;
				if (!m_LicenseData.TryGetValue("ProductVersion", out ProductVersion))
				{
					return string.Empty;
				}
				return ProductVersion;
			}
		}

		public string VrsVersion
		{
			get
			{
				string VrsVersion;
				if (!m_LicenseData.TryGetValue("VrsVersion", out VrsVersion))
				{
					return string.Empty;
				}
				return VrsVersion;
			}
		}

		#endregion Properties
	}
}
