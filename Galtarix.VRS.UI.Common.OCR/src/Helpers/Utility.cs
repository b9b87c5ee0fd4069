/*
 * Static helpers that map document settings and export types onto engine values. A fixed table of
 * four language internal names is built once, when the class is first used.
 * HasHieroglyphicLanguages uses it to report whether any language in a DocumentProperties is in
 * the table; it stops at the first match and returns false for an empty list.
 * GetFRFileExportFormat maps both PDF and PDFA to the engine's PDF format, maps PPTX and XLSX to
 * their own formats, and maps every other type to FEF_NONE.
 */
using System;
using System.Collections;
using System.Linq;
using System.Drawing;
using System.Drawing.Imaging;
using Galtarix.VRS.UI.Common.OCR.Exceptions;
using Galtarix.VRS.UI.Common.OCR.Resources;


namespace Galtarix.VRS.UI.Common.OCR.Helpers
{
  internal class Utility
  {
    /// <summary>
    /// Keys and values are the same strings, so only key lookup matters. Matching is
    /// case-sensitive, so "japanese" would not match "Japanese".
    /// </summary>
    private static Hashtable m_oPredefinedHieroglyphicLangs = GetHieroglyphicLanguages();

    public static Hashtable GetHieroglyphicLanguages()
    {
      return new Hashtable()
      {
        { "ChinesePRC", "ChinesePRC" },
        { "ChineseTaiwan", "ChineseTaiwan" },
        { "Japanese", "Japanese" },
        { "Korean", "Korean" }
      };
    }

    public static bool HasHieroglyphicLanguages(DocumentProperties settings)
    {
      bool bHasHieroglyphicLanguage = false;

      foreach (var language in settings.Languages)
      {
        if (m_oPredefinedHieroglyphicLangs.ContainsKey(language.InternalName))
        {
          bHasHieroglyphicLanguage = true;
          break;
        }
      }

      return bHasHieroglyphicLanguage;
    }


    public static FREngine.FileExportFormatEnum GetFRFileExportFormat(FileExportFormatType fileType)
    {
      FREngine.FileExportFormatEnum frFileFormat = FREngine.FileExportFormatEnum.FEF_NONE;

      switch(fileType)
      {
        case FileExportFormatType.PDFA:
        case FileExportFormatType.PDF:
          frFileFormat = FREngine.FileExportFormatEnum.FEF_PDF;
          break;
        case FileExportFormatType.PPTX:
          frFileFormat = FREngine.FileExportFormatEnum.FEF_PPTX;
          break;
        case FileExportFormatType.XLSX:
          frFileFormat = FREngine.FileExportFormatEnum.FEF_XLSX;
          break;
        default:
          frFileFormat = FREngine.FileExportFormatEnum.FEF_NONE;
          break;
      }
      return frFileFormat;
    }

    /// <summary>
    /// The true flag makes any call site fail to compile. The body appends a graphic block whose
    /// rectangle covers the full page layout.
    /// </summary>
    [Obsolete("", true)]
    public static void CreateFullPageImageBlock(FREngine.IEngine engine, FREngine.FRPage page)
    {
      FREngine.Layout layout = null;
      FREngine.Region region = null;
      FREngine.LayoutBlocks layoutBlocks = null;
      layout = page.Layout;
      region = engine.CreateRegion();
      region.AddRect(0, 0, layout.Width, layout.Height);
      layoutBlocks = layout.Blocks;
      layoutBlocks.AddNew(FREngine.BlockTypeEnum.BT_GRAPHIC, region, layoutBlocks.Count);
    }
  }
}
