/*
 * Creates OmniPage OCR objects: languages are wrapped by name on each call, and the engine is
 * built lazily on first request, then returned from the instance field. Its default config uses a
 * 256x256 size and a distribution folder derived from the executing assembly's location.
 */
using System.IO;

namespace Galtarix.VRS.UI.Common.OmniPageOCR
{
  internal sealed class OmniPageEngineFactory : Galtarix.VRS.UI.Common.IOCR.OCREngineFactory
  {
    public override IOCR.OCRLanguage GetLanguage(string strName)
    {
      return new OmniPageOCRLanguage(strName);
    }
    #region OCREngineFactory overrides
    public override IOCR.IOCREngine GetOCREngine()
    {
      // The lock is static, so first-time creation is serialized across all factory instances,
      // though each instance caches its own engine.
      lock (sm_oOmniLockEngine)
      {
        if (this.m_oOmniPageEngine == null)
        {
          // gets create folder
          string strCurAssemblyFileName = System.Reflection.Assembly.GetExecutingAssembly().Location;
          System.IO.FileInfo oFI = new System.IO.FileInfo(strCurAssemblyFileName);

          // makes default config
          OmniPageConfig oOmniPageConfig = new OmniPageConfig(new System.Drawing.Size(256, 256), "", "DorvolinCSDK21.1.lcxz", false);
          // For an assembly located in folder X, this resolves to X\OmniPage\Bin.
          oOmniPageConfig.DistributionFolder = System.IO.Path.Combine(oFI.DirectoryName, "OmniPage" + "\\" + "Bin");

          this.m_oOmniPageEngine = new OmniPageEngine(oOmniPageConfig);
        }
        return m_oOmniPageEngine;
      }
    }

    protected override char[] GetKeyChars()
    {
      char[] arrCode = "LICENSE_CODE_PLACEHOLDER".ToCharArray();
      return arrCode;
    }
    #endregion

    #region helpers
    private static object sm_oOmniLockEngine = new object();

    #endregion

    private IOCR.IOCREngine m_oOmniPageEngine;
  }
}
