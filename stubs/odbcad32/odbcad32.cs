// Stand-in for the Windows ODBC Data Source Administrator (odbcad32.exe): puts the DSNs that unixODBC
// knows (odbcinst -q -s) where that administrator leaves them and the program lists them, the
// SOFTWARE\ODBC\ODBC.INI keys of Mono's registry: user DSNs under HKEY_CURRENT_USER (~/.mono/registry),
// system DSNs under HKEY_LOCAL_MACHINE (/etc/mono/registry). Run: csharp stubs/odbcad32/odbcad32.cs
using System.Diagnostics;
using Microsoft.Win32;

static class OdbcAdministrator
{
	static string Odbcinst(string arguments)
	{
		var info = new ProcessStartInfo("odbcinst", arguments) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
		using (var process = Process.Start(info))
		{
			string output = process.StandardOutput.ReadToEnd();
			process.WaitForExit();
			return process.ExitCode == 0 ? output : string.Empty;
		}
	}

	/// <summary>Each DSN of unixODBC's user (-h) or system (-l) list into the registry key's ODBC.INI.</summary>
	public static void Add(string scope, RegistryKey root)
	{
		foreach (string name in Odbcinst("-q -s " + scope).Split('\n').Where(line => line.StartsWith("[")).Select(line => line.Trim().Trim('[', ']')))
		{
			string driver = string.Empty;
			using (RegistryKey dsn = root.CreateSubKey(@"SOFTWARE\ODBC\ODBC.INI\" + name))
			{
				foreach (string line in Odbcinst("-q -s " + scope + " -n \"" + name + "\"").Split('\n').Where(line => line.Contains("=")))
				{
					string key = line.Substring(0, line.IndexOf('=')).Trim(), value = line.Substring(line.IndexOf('=') + 1).Trim();
					dsn.SetValue(key, value);
					if (key.Equals("Driver", StringComparison.OrdinalIgnoreCase))
						driver = value;
				}
			}
			using (RegistryKey list = root.CreateSubKey(@"SOFTWARE\ODBC\ODBC.INI\ODBC Data Sources"))
				list.SetValue(name, driver);
			Console.WriteLine("{0}: {1} ({2})", root.Name, name, driver);
		}
	}
}

OdbcAdministrator.Add("-h", Registry.CurrentUser);
OdbcAdministrator.Add("-l", Registry.LocalMachine);
