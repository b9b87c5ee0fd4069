/*
 * Resolves two install paths from a fixed key under HKEY_LOCAL_MACHINE and writes a built-in
 * default back the first time a value is missing. Each public method reads through
 * GetFromMachineRegistry; when that returns null, it calls SaveToMachineRegistry and returns the
 * same default, so later calls read the stored value.
 */
using Microsoft.Win32;

namespace Galtarix.VRS.UI.Common.Tools
{
  public class RegistryUtilities
  {
    private const string m_cStrGaltarixSimpleScanKeyPath = @"Software\Galtarix\Galtarix Express\";
    private const string m_cStrApplicationPath = "ApplicationPath";
    private const string m_cStrFREnginePath = "FREnginePath";
    private const string m_cStrFREnginePathValue = @"C:\Program Files\Galtarix\Galtarix Express\Imgctls\bin\FR9";
    private const string m_cStrApplicationPathValue = @"C:\Program Files\Galtarix\Galtarix Express\Imgctls\bin";
    
    public static string ApplicationPath()
    {
      string value = GetFromMachineRegistry( m_cStrGaltarixSimpleScanKeyPath, m_cStrApplicationPath );
      // Null covers both a missing key path and a missing value name. The write that follows must
      // be allowed to create keys under HKEY_LOCAL_MACHINE, and any failure reaches the caller.
      if (value == null)
      {
        SaveToMachineRegistry( m_cStrGaltarixSimpleScanKeyPath, m_cStrApplicationPath, m_cStrApplicationPathValue );
        return m_cStrApplicationPathValue;
      }
      return value;
    }

    public static string FineReaderEnginePath()
    {
      string value = GetFromMachineRegistry( m_cStrGaltarixSimpleScanKeyPath, m_cStrFREnginePath );
      if (value == null)
      {
        SaveToMachineRegistry( m_cStrGaltarixSimpleScanKeyPath, m_cStrFREnginePath, m_cStrFREnginePathValue );
        return m_cStrFREnginePathValue;
      }
      return value;
    }

    private static void SaveToMachineRegistry( string keyPath, string keyName, string keyValue )
    {
      RegistryKey machinekey = Registry.LocalMachine;

      RegistryKey NewKey = machinekey.CreateSubKey( keyPath );
      NewKey.SetValue( keyName, keyValue );
      NewKey.Close();
      machinekey.Close();
    }

    /// <summary>
    /// Get value of a key from machine registry
    /// </summary>
    /// <param name="keyPath">Path to key</param>
    /// <param name="keyName">Key name</param>
    /// <returns>Key value, or null when the key path is missing</returns>
    private static string GetFromMachineRegistry( string keyPath, string keyName )
    {
      RegistryKey machinekey = Registry.LocalMachine;
      RegistryKey MyReg = machinekey.OpenSubKey( keyPath );
      if (MyReg == null)
        return null;
      // The cast throws InvalidCastException if the stored value is not a string, for example a
      // DWORD.
      return (string)MyReg.GetValue( keyName );
    }
  }
}
