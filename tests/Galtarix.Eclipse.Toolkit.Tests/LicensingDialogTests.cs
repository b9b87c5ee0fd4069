using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using Galtarix.Eclipse.Toolkit;
using Galtarix.Eclipse.Toolkit.Licensing;
using Xunit;

public class LicensingDialogTests
{
	// A first start shows the real welcome dialog with the texts of its state; its evaluation/demo
	// button, with no trial period, starts the demo.
	[Fact]
	public void WelcomeDialogShowsItsStateAndItsDemoButtonStartsTheDemo()
	{
		WelcomeState state = null;
		List<string> texts = null;
		FirstStart(0, dialog =>
		{
			if (dialog is WelcomeDialog)
			{
				state = welcome.WelcomeState;
				texts = All(dialog).Select(c => c.Text).ToList();
				All(dialog).OfType<Button>().Single(b => b.Text == state.EvalDemoButton).PerformClick();
			}
		}, () =>
		{
			Assert.Equal(EclipseLicenseLevel.Demo, ToolkitManager.GetLicenseLevel(false));
		});
		Assert.Contains(state.Activate, texts);
		Assert.Contains(state.EvalDemo, texts);
		Assert.Contains(state.Evaluation, texts);
	}

	// The welcome dialog's Activate button opens the activation dialog; activating what is entered
	// there is refused by the activation server, and the dialog stays open until it is cancelled.
	[Fact]
	public void ActivationFromTheWelcomeDialogReportsTheServersRefusal()
	{
		var messages = new List<string>();
		bool stillOpen = false;
		FirstStart(30, dialog =>
		{
			if (dialog is WelcomeDialog)
				Click(dialog, "Activate");
			else if (dialog is ActivationDialog)
			{
				ToolkitManager.MessageBoxShowMethod = (owner, text, caption, buttons, icon, button) =>
				{
					messages.Add(caption + ": " + text);
					return buttons == MessageBoxButtons.RetryCancel ? DialogResult.Cancel : DialogResult.OK;
				};
				var productCode = new StringBuilder(260);
				GetProductCode("KX-DS00-0001", "12345", productCode);
				Enter(dialog, "textBoxUserName", "User");
				Enter(dialog, "textBoxCompany", "Company");
				Enter(dialog, "textBoxEmail", "user@example.com");
				Enter(dialog, "textBoxPartNumber", "KX-DS00-0001");
				Enter(dialog, "textBoxSerialNumber", "12345");
				Enter(dialog, "textBoxProductCode", productCode.ToString());
				Click(dialog, "Activate");
				stillOpen = dialog.DialogResult == DialogResult.None;
				Click(dialog, "Cancel");
			}
		}, () => { });
		Assert.Contains(messages, m => m.StartsWith("Activate failed") && m.Contains("refused"));
		Assert.True(stillOpen);
	}

	WelcomeDialogManager welcome;

	[DllImport("KAdminServices.dll", EntryPoint = "KAdminServics_GetProductCode")]
	static extern void GetProductCode(string partNumber, string serialNumber, StringBuilder productCode);

	/// <summary>
	/// The first start after installation with the program's own welcome and activation dialogs,
	/// each answered from a timer while it is shown.
	/// </summary>
	void FirstStart(int trialDays, Action<Form> answer, Action check)
	{
		ToolkitTests.NewInstallation();
		ToolkitManager.ApplicationTrialPeriod = trialDays;
		var otherActivation = ToolkitManager.CreateActivationDialog;
		ToolkitManager.CreateWelcomeDialog = manager => new WelcomeDialog(welcome = manager);
		ToolkitManager.CreateActivationDialog = manager => new ActivationDialog(manager);
		var answered = new HashSet<Form>();
		Exception failure = null;
		var timer = new Timer { Interval = 100 };
		timer.Tick += delegate
		{
			foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f.Visible && f.Modal && answered.Add(f)).ToList())
			{
				// A dialog the answer cannot take is closed, and the test fails with the reason.
				try { answer(dialog); }
				catch (Exception e) { failure = failure ?? e; dialog.Close(); }
			}
		};
		GaltarixLicenseManager.InstallGrantRegistryPermissions("387A05CE-7EA9-4378-84A3-A77B5FA40C30", "Express");
		ToolkitManager.InitializeToolkit();
		timer.Start();
		try
		{
			ToolkitManager.InitializeLicenseAndRegistration();
			Assert.Null(failure);
			check();
		}
		finally
		{
			timer.Dispose();
			ToolkitManager.CreateActivationDialog = otherActivation;
			ToolkitTests.EndInstallation();
		}
	}

	static IEnumerable<Control> All(Control parent)
	{
		return parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));
	}

	static void Click(Form dialog, string text)
	{
		All(dialog).OfType<Button>().Single(b => b.Text == text).PerformClick();
	}

	static void Enter(Form dialog, string name, string text)
	{
		dialog.Controls.Find(name, true).Single().Text = text;
	}
}
