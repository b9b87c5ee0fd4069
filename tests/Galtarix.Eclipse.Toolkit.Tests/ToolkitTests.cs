using System;
using System.IO;
using System.Windows.Forms;
using Galtarix.Eclipse.Toolkit;
using Galtarix.Eclipse.Toolkit.Licensing;
using Microsoft.Win32;
using Xunit;

public class ToolkitTests
{
	const string ExpressKey = @"SOFTWARE\Classes\CLSID\{47B642BD-134D-4077-9E62-7CF47FF39555}";

	/// <summary>A fresh configuration store and application name; message boxes are answered OK.</summary>
	internal static void NewInstallation()
	{
		Environment.SetEnvironmentVariable("ZALNONO_STORE", Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".store"));
		ToolkitManager.ApplicationName = "Toolkit Test " + Guid.NewGuid().ToString("N");
		ToolkitManager.CallerId = "Express";
		ToolkitManager.MessageBoxShowMethod = (owner, text, caption, buttons, icon, button) => DialogResult.OK;
	}

	// The first start after installation shows the welcome dialog; its evaluation/demo button
	// starts the trial, or the demo when the trial period is already over.
	[Theory]
	[InlineData(30, EclipseLicenseLevel.Evaluation)]
	[InlineData(0, EclipseLicenseLevel.Demo)]
	public void FirstStartWelcomesIntoTheTrialOrTheDemo(int trialDays, EclipseLicenseLevel level)
	{
		NewInstallation();
		ToolkitManager.ApplicationTrialPeriod = trialDays;
		int welcomes = 0;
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
			Assert.Equal(1, welcomes);
			Assert.Equal(level, ToolkitManager.GetLicenseLevel(false));
		}
		finally
		{
			ToolkitManager.TerminateToolkit();
			Registry.LocalMachine.DeleteSubKeyTree(ExpressKey, false);
			Directory.Delete(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Galtarix", ToolkitManager.ApplicationName + " Licensing"), true);
		}
	}
}
