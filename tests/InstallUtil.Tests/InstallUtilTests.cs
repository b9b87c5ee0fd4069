/*
 * Runs the built InstallUtil.exe under mono twice, first to record an installation and then to
 * clean up its files. It then checks the configuration store, the registry-backed settings and the
 * file system. The test seeds what an installed product leaves behind in a fresh temp folder and
 * points the store and the Mono registry at that folder through environment variables. It removes
 * its registry key in the finally block.
 */
using System;
using System.Diagnostics;
using System.IO;
using Galtarix.Eclipse.Toolkit;
using Microsoft.Win32;
using Xunit;
using ZalnoNo;

public class InstallUtilTests
{
	/// <summary>
	/// Starts the tool with the given arguments and temp variable, blocks until it exits and
	/// returns its exit code. The child inherits this process's other environment variables.
	/// </summary>
	static int Run(string arguments, string temp)
	{
		string exe = Path.Combine(Path.GetDirectoryName(typeof(InstallUtilTests).Assembly.Location), "InstallUtil.exe");
		var psi = new ProcessStartInfo("mono", "\"" + exe + "\" " + arguments) { UseShellExecute = false };
		psi.Environment["temp"] = temp;
		using (Process p = Process.Start(psi))
		{
			p.WaitForExit();
			return p.ExitCode;
		}
	}

	// The installer records the installation in the configuration store, then removes the files
	// that are not to stay (program databases).
	[Fact]
	public void KxpregRecordsTheInstallationAndCleanupErasesTheProgramDatabases()
	{
		string temp = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
		string install = Path.Combine(temp, "Express");
		Directory.CreateDirectory(Path.Combine(install, "bin"));
		// An empty program database that /cleanupfiles must delete.
		File.WriteAllText(Path.Combine(install, "bin", "Galtarix.Eclipse.pdb"), "");
		// These are set before the child starts, so its store and registry live in the temp
		// folder.
		Environment.SetEnvironmentVariable("ZALNONO_STORE", Path.Combine(temp, "kcio.store"));
		Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(temp, "registry"));
		// What the MSI leaves: the application's data folder and the registry values.
		Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Galtarix", "Galtarix Express 3.3"));
		string expressKey = Utils.GetExpressKeyPath(false);
		using (RegistryKey key = Registry.LocalMachine.CreateSubKey(expressKey))
		{
			key.SetValue("ApplicationPath", Path.Combine(install, "bin", "Galtarix.Eclipse.exe"));
			key.SetValue("InstallDirectory", install);
			key.SetValue("ProductCode", "{00000000-0000-0000-0000-000000000001}");
			key.SetValue("Version", "3.3");
			key.SetValue("InstallType", "CLIENT");
		}
		try
		{
			// Exit code 0 means success. The command records the CLIENT installation type and temp
			// as the database path.
			Assert.Equal(0, Run("/kxpreg /installtype:CLIENT /servername:localhost /databasepath:" + temp, temp));
			// The install folder is copied into the configuration store's registry tree.
			Assert.Equal(install, KCIOConfigParam.GetConfigParamStr(@"KFXREGISTRY\Registry\HKEY_LOCAL_MACHINE\Software\Galtarix\Condor", "Path"));
			Assert.Equal("CLIENT", Utils.GetInstallationType());
			Assert.Equal(temp, Utils.GetDatabasePath());

			Assert.Equal(0, Run("/cleanupfiles", temp));
			Assert.False(File.Exists(Path.Combine(install, "bin", "Galtarix.Eclipse.pdb")));
		}
		finally
		{
			// Passing false means no exception if the key is already gone.
			Registry.LocalMachine.DeleteSubKeyTree(expressKey, false);
		}
	}
}
