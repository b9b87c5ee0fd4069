using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using Galtarix.Eclipse.Toolkit;
using Galtarix.Eclipse.Toolkit.Licensing;
using Microsoft.Win32;
using Xunit;

// The Toolkit keeps its state in statics, so its tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ToolkitTests
{
	const string ExpressKey = @"SOFTWARE\Classes\CLSID\{47B642BD-134D-4077-9E62-7CF47FF39555}";

	// The machine's registry stays as it is: the tests keep theirs in a temporary folder.
	static ToolkitTests()
	{
		Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Path.GetTempPath(), "toolkit-registry-" + Guid.NewGuid().ToString("N")));
	}

	/// <summary>A fresh configuration store and application name; message boxes are answered OK.</summary>
	internal static void NewInstallation()
	{
		Environment.SetEnvironmentVariable("ZALNONO_STORE", Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".store"));
		ToolkitManager.ApplicationName = "Toolkit Test " + Guid.NewGuid().ToString("N");
		ToolkitManager.CallerId = "Express";
		ToolkitManager.MessageBoxShowMethod = (owner, text, caption, buttons, icon, button) => DialogResult.OK;
		// A welcome dialog that the test does not answer takes the demo.
		ToolkitManager.CreateWelcomeDialog = manager =>
		{
			Form form = new WelcomeDialog(manager);
			form.Shown += delegate { manager.EvalDemoButton.Push(); };
			return form;
		};
	}

	// The first start after installation shows the welcome dialog; its evaluation/demo button
	// starts the trial, or the demo when the trial period is already over.
	[Theory]
	[InlineData(30, EclipseLicenseLevel.Evaluation)]
	[InlineData(0, EclipseLicenseLevel.Demo)]
	public void FirstStartWelcomesIntoTheTrialOrTheDemo(int trialDays, EclipseLicenseLevel level)
	{
		FirstStart(trialDays, () =>
		{
			Assert.Equal(1, welcomes);
			Assert.Equal(level, ToolkitManager.GetLicenseLevel(false));
		});
	}

	// Activation goes to the activation server, which refuses; the offline activation file is
	// written. Registration and deactivation answer that they are not available for this licence.
	[Fact]
	public void ActivationIsRefusedAndOfflineActivationWritesItsFile()
	{
		var messages = new List<string>();
		FirstStart(30, () =>
		{
			ToolkitManager.MessageBoxShowMethod = (owner, text, caption, buttons, icon, button) =>
			{
				messages.Add(caption + ": " + text);
				return buttons == MessageBoxButtons.RetryCancel ? DialogResult.Cancel : DialogResult.OK;
			};
			ToolkitManager.CreateActivationDialog = manager =>
			{
				Form form = new ActivationDialog(manager);
				manager.Form = form;
				form.Shown += (s, e) =>
				{
					ActivationState state = manager.ActivationState;
					state.UserName = "User";
					state.Company = "Company";
					state.Email = "user@example.com";
					state.PartNumber = "KX-DS00-0001";
					state.SerialNumber = "12345";
					var productCode = new StringBuilder(260);
					GetProductCode(state.PartNumber, state.SerialNumber, productCode);
					state.ProductCode = productCode.ToString();
					manager.Initialize();
					manager.ActivateButton.Push();
					manager.CancelButton.Push();
				};
				return form;
			};
			ActivationUI.DisplayActivationDialog(false);
			Assert.Contains(messages, m => m.StartsWith("Activate failed") && m.Contains("refused"));
			// Asking for activation ends the trial; refused, the program is left in the demo.
			Assert.Equal(EclipseLicenseLevel.Demo, ToolkitManager.GetLicenseLevel(false));

			string file = ToolkitManager.TheLicenseManager.GenerateActivateFile();
			Assert.Equal("Activate.txt", Path.GetFileName(file));
			Assert.Contains(ToolkitManager.TheLicenseManager.CurrentMachineId, File.ReadAllText(file));

			messages.Clear();
			RegistrationUI.DisplayRegistrationDialog();
			DeactivationUI.DisplayDeactivationDialog();
			Assert.Collection(messages, m => Assert.StartsWith("Registration unavailable", m), m => Assert.Contains("no license of", m));
		});
	}

	int welcomes;

	// A Changed handler reads the value the setting had before the change.
	[Fact]
	public void ATypedSettingKeepsItsOldValue()
	{
		var setting = new Galtarix.Eclipse.Toolkit.Controllers.Setting<int>(1);
		setting.Initialize();
		object old = null;
		setting.Changed += delegate { old = setting.OldValueObject; };
		setting.Value = 2;
		Assert.Equal(1, old);
		setting.Value = 3;
		Assert.Equal(2, old);
	}

	class Scanner : ScannerSource
	{
		public Scanner(int kpm) : base(new ScannerInfo { Certified = true, ScannerName = "s" }) { m_SourceKPM = kpm; }
	}

	// A resolution in its bit-flag form reads back as the same resolution.
	[Fact]
	public void AResolutionComesBackFromItsFlagForm()
	{
		var dpis = new[] { Galtarix.Eclipse.Toolkit.ScannerSetting.DPI.DPI100, Galtarix.Eclipse.Toolkit.ScannerSetting.DPI.DPI150, Galtarix.Eclipse.Toolkit.ScannerSetting.DPI.DPI200 };
		Assert.Equal(dpis, dpis.Select(dpi => Galtarix.Eclipse.Toolkit.ScannerSetting.ScannerSettings.IntToDPI(Galtarix.Eclipse.Toolkit.ScannerSetting.ScannerSettings.DPIToInt(dpi))).ToArray());
	}

	// Outside Condor mode a certified scanner gets the feeder speed the settings ask for.
	[Fact]
	public void ACertifiedScannerGetsItsFeederSpeed()
	{
		int kpm = 0, speed = 0;
		KPM.KPM_ProcessCreate("Kpm310", null, ref kpm);
		KPM.SourceKPM = kpm;
		ScannerSource.CurrentScanner = new Scanner(kpm);
		try
		{
			new Galtarix.Eclipse.Toolkit.ScannerSetting.ScannerSettings { FeederSpeed = Galtarix.Eclipse.Toolkit.ScannerSetting.FeederSpeed.Slow }.SetScannerSettings();
			KPM.GetSimpleSetting(kpm, KPM.KPM_SET_dwScanningSpeed, ref speed, "speed");
			Assert.Equal(1, speed);
		}
		finally
		{
			ScannerSource.CurrentScanner = null;
			KPM.CleanupSourceKPM();
		}
	}

	// A thumbnail saved as WMF is a metafile of the bitmap's size.
	[Fact]
	public void AThumbnailSavedAsWmfIsAMetafile()
	{
		string file = ThumbnailUtility.SaveThumbnailAsWmf(new System.Drawing.Bitmap(20, 10), Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".bmp"));
		using (var image = System.Drawing.Image.FromFile(file))
			Assert.Equal((System.Drawing.Imaging.ImageFormat.Wmf.Guid, 20, 10), (image.RawFormat.Guid, image.Width, image.Height));
	}

	// A thumbnail saved as Exif is a JPEG file.
	[Fact]
	public void AThumbnailSavedAsExifIsAJpegFile()
	{
		string file = ThumbnailUtility.SaveThumbnailAsExif(new System.Drawing.Bitmap(20, 10), Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".bmp"));
		using (var image = System.Drawing.Image.FromFile(file))
			Assert.Equal(System.Drawing.Imaging.ImageFormat.Jpeg.Guid, image.RawFormat.Guid);
	}

	// Plain barcode or annotation text is used as is; Base64 of UTF-8 text is decoded.
	[Fact]
	public void PlainTextIsNotTakenForBase64()
	{
		byte[] bytes;
		Assert.Equal((false, false, true), ("TEST".IsBase64(out bytes), "ABCD".IsBase64(out bytes), "WsO8cmljaA==".IsBase64(out bytes)));
		Assert.Equal("Z\u00fcrich", Encoding.UTF8.GetString(bytes));
	}

	// The product code that comes with a part and serial number (the licence code stays refused).
	[DllImport("KAdminServices.dll", EntryPoint = "KAdminServics_GetProductCode")]
	static extern void GetProductCode(string partNumber, string serialNumber, StringBuilder productCode);

	/// <summary>The first start after installation, the welcome dialog answered with its evaluation/demo button.</summary>
	void FirstStart(int trialDays, Action check)
	{
		NewInstallation();
		ToolkitManager.ApplicationTrialPeriod = trialDays;
		ToolkitManager.CreateWelcomeDialog = manager =>
		{
			Form form = new Form();
			manager.Form = form;
			form.Shown += (s, e) => { welcomes++; manager.Initialize(); manager.EvalDemoButton.Push(); };
			return form;
		};
		// What the installer leaves: the licence storage key, no licence yet.
		GaltarixLicenseManager.InstallGrantRegistryPermissions("387A05CE-7EA9-4378-84A3-A77B5FA40C30", "Express");
		ToolkitManager.InitializeToolkit();
		try
		{
			ToolkitManager.InitializeLicenseAndRegistration();
			check();
		}
		finally
		{
			EndInstallation();
		}
	}

	/// <summary>Stops the Toolkit and removes the licence storage of the installation.</summary>
	internal static void EndInstallation()
	{
		ToolkitManager.TerminateToolkit();
		Registry.LocalMachine.DeleteSubKeyTree(ExpressKey, false);
		Directory.Delete(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Galtarix", ToolkitManager.ApplicationName + " Licensing"), true);
	}
}
