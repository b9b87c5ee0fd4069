/*
 * Records one barcode result, with its position, page, text and type flags, and serializes it with
 * version checks so older streams still load. Type arrived in version 2 and Page in version 3, so
 * a version 1 stream leaves both at the default value of their type.
 */
namespace Galtarix.Eclipse.EclipseStorage.Metadata
{
   using Galtarix.Eclipse.Toolkit;

   public class CachedBarCode : ISerialize
   {
      public int Position;
      public int Page;
      public string Value;
      public BarcodeTypeFlags Type;

      public int ClassVersion
      {
         get { return 3; }
      }

      #region Constructors

      /// <summary>
      /// Required by the serializer framework - all serialized classes
      /// must have a default constructor
      /// </summary>
      public CachedBarCode()
      {
      }

      /// <summary>
      /// The shorter constructors fill the missing piece with BarcodeTypeFlags.None or string.Empty
      /// and defer to the four-argument one.
      /// </summary>
      public CachedBarCode(int position, int page, string value)
         : this(position, page, value, BarcodeTypeFlags.None)
      {
      }

      public CachedBarCode(int position, int page, BarcodeTypeFlags type)
         : this(position, page, string.Empty, type)
      {
      }

      public CachedBarCode(int position, int page, string value, BarcodeTypeFlags type)
      {
         Position = position;
         Page = page;
         Value = value;
         Type = type;
      }

      #endregion Constructors

      /// <summary>
      /// Writes Type and Page unconditionally; the version checks live only in Deserialize.
      /// </summary>
      public void Serialize(Serializer serializer)
      {
         serializer.Write("Position", Position);
         serializer.Write("Value", Value);
         serializer.Write("Type", Type);
         serializer.Write("Page", Page);
      }

      public void Deserialize(Deserializer deserializer, int classVersion)
      {
         Position = deserializer.Read<int>("Position");
         Value = deserializer.Read<string>("Value");
         if (classVersion >= 2)
         {
            Type = deserializer.Read<BarcodeTypeFlags>("Type");
         }
         if (classVersion >= 3)
         {
            Page = deserializer.Read<int>("Page");
         }
      }
   }
}
