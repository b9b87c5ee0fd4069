/*
 * Runs the FixPackInstallUtil executable under mono with temp and ZALNONO_STORE pointing into a
 * fresh folder. The version is then read back through KCIOConfigParam in this process, where
 * ZALNONO_STORE is set to the same store first. The value read back must equal the executable's
 * informational version.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using Xunit;
using ZalnoNo;

public class FixPackInstallUtilTests
{
	[Fact]
	public void RunWritesTheProductVersionToTheStore()
	{
		string temp = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()), store = Path.Combine(temp, "zalnono.store");
		Directory.CreateDirectory(temp);
		Environment.SetEnvironmentVariable("ZALNONO_STORE", store);
		Assembly exe = Assembly.Load("FixPackInstallUtil");
		var psi = new ProcessStartInfo("mono", "\"" + exe.Location + "\"") { UseShellExecute = false };
		psi.Environment["temp"] = temp;
		psi.Environment["ZALNONO_STORE"] = store;
		using (var p = Process.Start(psi))
		{
			p.WaitForExit();
			Assert.Equal(0, p.ExitCode);
		}
		Assert.Equal(exe.GetCustomAttribute<AssemblyInformationalVersionAttribute>().InformationalVersion,
			KCIOConfigParam.GetConfigParamStr(@"KFXREGISTRY\Registry\HKEY_LOCAL_MACHINE\Software\Galtarix\Condor", "GaltarixVersion"));
	}
}
