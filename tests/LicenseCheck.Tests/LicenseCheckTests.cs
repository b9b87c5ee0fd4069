/*
 * Checks the licence tool by running it as a child process under Mono and asserting on its exit
 * codes. Both installer steps, /k then /a, must return 0 and leave two CLSID keys behind. A check
 * that finds no licence folder then returns 2. The test clears those keys afterwards and puts any
 * real licence folder back. A zero GUID or an uppercase switch returns 3.
 */
using System;
using System.Diagnostics;
using System.IO;
using Microsoft.Win32;
using Xunit;

public class LicenseCheckTests
{
	/// <summary>
	/// The one GUID the tool accepts after /g; it also names the temporary registry folder.
	/// </summary>
	const string Guid = "387A05CE-7EA9-4378-84A3-A77B5FA40C30";
	const string StorageKey = @"SOFTWARE\Classes\CLSID\{47B642BD-134D-4077-9E62-7CF47FF39555}";
	const string AutomaticKey = @"SOFTWARE\Classes\CLSID\{A28E2571-B110-49DE-87F5-0494804B53EF}";

	// The machine's registry stays as it is: this process and the programs it starts keep theirs in a temporary folder.
	static LicenseCheckTests()
	{
		Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Path.GetTempPath(), "licensecheck-registry-" + Guid));
	}

	static int Run(string arguments)
	{
		string exe = Path.Combine(Path.GetDirectoryName(typeof(LicenseCheckTests).Assembly.Location), "LicenseCheck.exe");
		// The path is quoted so spaces survive. With UseShellExecute off, the child inherits
		// MONO_REGISTRY_PATH and writes to the same temporary registry this process reads.
		using (Process p = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\" " + arguments) { UseShellExecute = false }))
		{
			// ExitCode can only be read once the process has ended.
			p.WaitForExit();
			return p.ExitCode;
		}
	}

	[Fact]
	public void InstallerStepsWriteTheKeysAndTheCheckFindsNoLicence()
	{
		// A licence the program made on this machine is set aside for the test.
		string licensing = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Galtarix", "Galtarix Express Licensing");
		bool licensed = Directory.Exists(licensing);
		if (licensed)
			Directory.Move(licensing, licensing + ".test");
		try
		{
			Assert.Equal(0, Run("/g " + Guid + " /k Express"));
			Assert.Equal(0, Run("/g " + Guid + " /a Express"));
			Assert.NotNull(Registry.LocalMachine.OpenSubKey(StorageKey));
			// The /a step must store the key's default value as an integer, which boxes to int.
			Assert.IsType<int>(Registry.LocalMachine.OpenSubKey(AutomaticKey).GetValue(""));
			Assert.Equal(2, Run("/g " + Guid + " /n \"Galtarix Express\""));
		}
		finally
		{
			// With false, a key that the failed steps never wrote does not throw, so cleanup still
			// reaches the folder restore.
			Registry.LocalMachine.DeleteSubKeyTree(StorageKey, false);
			Registry.LocalMachine.DeleteSubKeyTree(AutomaticKey, false);
			if (licensed)
				Directory.Move(licensing + ".test", licensing);
		}
	}

	[Theory]
	[InlineData("/g 00000000-0000-0000-0000-000000000000 /n \"Galtarix Express\"")]
	[InlineData("/G " + Guid + " /n \"Galtarix Express\"")]
	public void AWrongGuidOrArgumentShapeReturns3(string arguments)
	{
		Assert.Equal(3, Run(arguments));
	}
}
