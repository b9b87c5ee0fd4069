namespace Galtarix.Eclipse.Toolkit.ScannerSetting
{
  /// <summary>
  /// A paper size the scanner supports, and whether it can also take that size in landscape.
  /// </summary>
  public class PaperSizePlusLandscape
  {
    private PaperSize m_PaperSize;
    private bool m_LandscapeCapable;

    public PaperSizePlusLandscape(PaperSize paperSize, bool landscapeCapable)
    {
      m_PaperSize = paperSize;
      m_LandscapeCapable = landscapeCapable;
    }

    public PaperSize PaperSize { get { return m_PaperSize; } }

    public bool LandscapeCapable { get { return m_LandscapeCapable; } }
  }
}
