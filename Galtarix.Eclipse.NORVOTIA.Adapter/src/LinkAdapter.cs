/*
 * Holds one link as plain settable values and persists them through the ISerialize contract under
 * the fixed names Source, SourceType and Destination.
 */
using System;
using System.Runtime.InteropServices;
using Galtarix.Eclipse.Toolkit;

namespace Galtarix.Eclipse.NORVOTIA.Adapter
{
  [ClassInterface(ClassInterfaceType.None)]
  [Guid("0004000E-BEF2-11CF-9EB0-00AA0017B76B")]
  [ComVisible(true)]
  public class LinkAdapter : ILinkAdapter, ISerialize
  {
    public LinkAdapter()
    { }

    public string Destination
    {
      get;
      set;
    }

    public string Source
    {
      get;
      set;
    }

    public short SourceType
    {
      get;
      set;
    }

    #region ISerialize Members

    public int ClassVersion
    {
      get { return 1; }
    }

    public void Serialize(Serializer serializer)
    {
      serializer.Write("Source", Source);
      // SourceType is written as an int and cast back to short in Deserialize, so the two methods
      // must change together.
      serializer.Write("SourceType", (int)SourceType);
      serializer.Write("Destination", Destination);
    }

    /// <summary>
    /// classVersion is not inspected, because ClassVersion only ever reports 1.
    /// </summary>
    public void Deserialize(Deserializer deserializer, int classVersion)
    {
      Source = deserializer.Read<string>("Source");
      SourceType = (short)deserializer.Read<int>("SourceType");
      Destination = deserializer.Read<string>("Destination");
    }

    #endregion
  }
}
