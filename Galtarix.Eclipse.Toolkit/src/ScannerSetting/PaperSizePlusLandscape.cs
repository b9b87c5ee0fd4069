namespace Galtarix.Eclipse.Toolkit.ScannerSetting
{
  /// <summary>
  /// A paper size the scanner supports, and whether it can also take that size in landscape.
  /// Stored with the scanner's capabilities, so it serializes like the other capability values.
  /// </summary>
  public class PaperSizePlusLandscape : ISerialize
  {
    private PaperSize m_PaperSize;
    private bool m_LandscapeCapable;

    public PaperSizePlusLandscape()
    {
    }

    public PaperSizePlusLandscape(PaperSize paperSize, bool landscapeCapable)
    {
      m_PaperSize = paperSize;
      m_LandscapeCapable = landscapeCapable;
    }

    public PaperSize PaperSize { get { return m_PaperSize; } }

    public bool LandscapeCapable { get { return m_LandscapeCapable; } }

    public int ClassVersion { get { return 1; } }

    public void Serialize(Serializer serializer)
    {
      serializer.Write("PaperSize", m_PaperSize);
      serializer.Write("LandscapeCapable", m_LandscapeCapable);
    }

    public void Deserialize(Deserializer deserializer, int classVersion)
    {
      m_PaperSize = deserializer.Read<PaperSize>("PaperSize");
      m_LandscapeCapable = deserializer.Read<bool>("LandscapeCapable");
    }
  }
}
