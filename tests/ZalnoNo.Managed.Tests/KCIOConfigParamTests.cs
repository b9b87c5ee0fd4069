/*
 * Exercises the managed wrapper over the native configuration store. Values are read back by
 * registry-style paths within the same process and by a separate program. The tests also pin down
 * how defaults, missing values and multi-value sets behave. Each test points ZALNONO_STORE at a
 * new file, so no test sees another's values.
 */
using System;
using System.Diagnostics;
using System.IO;
using KPMAPI;
using MiveZa.Exception;
using Xunit;
using ZalnoNo;

public class KCIOConfigParamTests
{
	const string Condor = @"KFXREGISTRY\Registry\HKEY_LOCAL_MACHINE\Software\Galtarix\Condor";
	const string Vrs = @"KFXREGISTRY\Registry\HKEY_LOCAL_MACHINE\Software\Galtarix Image Products\VirtualReScan";
	/// <summary>
	/// Shared by all tests in the class, while each test gets its own store file inside it.
	/// </summary>
	static readonly string Temp = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

	public KCIOConfigParamTests()
	{
		// Every test starts from an empty store of its own; the native store reads the variable on each call.
		Directory.CreateDirectory(Temp);
		Environment.SetEnvironmentVariable("ZALNONO_STORE", Path.Combine(Temp, Guid.NewGuid() + ".store"));
	}

	[Fact]
	public void StringSetByPathIsReadBackHereAndByAnotherProcess()
	{
		string dir = Path.Combine(Temp, "VirtualReScan");
		KCIOConfigParam.SetConfigParamStr(Vrs, "InstallDirectory", dir);
		Assert.Equal(dir, KCIOConfigParam.GetConfigParamStr(Vrs, "InstallDirectory"));

		// FixPackInstallUtil reads it in its own process and logs the bin folder under it.
		var psi = new ProcessStartInfo("mono", "\"" + Path.Combine(Path.GetDirectoryName(typeof(KCIOConfigParam).Assembly.Location), "FixPackInstallUtil.exe") + "\"") { UseShellExecute = false };
		// The environment is copied from this process, so the child sees the same ZALNONO_STORE;
		// temp only redirects its log into Temp.
		psi.Environment["temp"] = Temp;
		using (var p = Process.Start(psi))
			p.WaitForExit();
		Assert.Contains("Install directory = " + Path.Combine(dir, "bin"), File.ReadAllText(Path.Combine(Temp, "KXPFixPackInstallUtil.log")));
	}

	[Fact]
	public void IntDefaultAppliesOnlyWhileAbsent()
	{
		// Nothing is stored yet, so the default 9 comes back.
		KCIOConfigParam.GetConfigParamInt(Condor, "VRSQUEUECAPACITY", out int n, 9);
		Assert.Equal(9, n);
		KCIOConfigParam.SetConfigParamInt(Condor, "VRSQUEUECAPACITY", 4);
		// Once 4 is stored, the default 9 is ignored.
		KCIOConfigParam.GetConfigParamInt(Condor, "VRSQUEUECAPACITY", out n, 9);
		Assert.Equal(4, n);
	}

	[Fact]
	public void AbsentStringIsNullAndAbsentIntWithoutDefaultThrows()
	{
		Assert.Null(KCIOConfigParam.GetConfigParamStr(Condor, "EclipseLogging"));
		// Without a default, a missing integer throws instead of returning a value.
		var ex = Assert.Throws<KCIOException>(() => KCIOConfigParam.GetConfigParamInt(Condor, "VrsServers"));
		Assert.Equal(KPM.KER_NOSUCHRSRC, ex.Error);
	}

	[Fact]
	public void SetKeepsItsValuesInOrderAndSkipsEmptyOnes()
	{
		// The empty string and null are dropped, and "a" and "bc" keep their order.
		KCIOConfigParam.SetConfigParamSet(Condor + @"\Scanners", new[] { "a", "", null, "bc" });
		KCIOConfigParam.GetConfigParamSet(Condor + @"\Scanners", out string[] values);
		Assert.Equal(new[] { "a", "bc" }, values);
	}
}
