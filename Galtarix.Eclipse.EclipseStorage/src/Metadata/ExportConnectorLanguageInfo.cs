/*
 * Holds one culture's texts for an export connector: Name, DisplayName, Description and the
 * culture name they apply to. Instances are values in ExportConnectorInfo.Languages, where
 * LocalizedName compares CultureInfoName with the current UI culture and its parent.
 */
namespace Galtarix.Eclipse.EclipseStorage.Metadata
{
   using Galtarix.Eclipse.Toolkit;

   public class ExportConnectorLanguageInfo : ISerialize
   {
      #region Constructors

      public ExportConnectorLanguageInfo()
      {
      }

      #endregion Constructors

      #region ISerializable Interface Members

      public string Name { get; set; }
      public string DisplayName { get; set; }
      /// <summary>
      /// Must be a name the CultureInfo constructor accepts; otherwise LocalizedName skips this
      /// entry.
      /// </summary>
      public string CultureInfoName { get; set; }
      public string Description { get; set; }

      public int ClassVersion
      {
         get { return 1; }
      }

      public void Serialize(Serializer serializer)
      {
         serializer.Write("Name", Name);
         serializer.Write("DisplayName", DisplayName);
         serializer.Write("CultureInfoName", CultureInfoName);
         serializer.Write("Description", Description);
      }

      public void Deserialize(Deserializer deserializer, int classVersion)
      {
         Name = deserializer.Read<string>("Name");
         DisplayName = deserializer.Read<string>("DisplayName");
         CultureInfoName = deserializer.Read<string>("CultureInfoName");
         Description = deserializer.Read<string>("Description");
      }

      #endregion
   }
}
