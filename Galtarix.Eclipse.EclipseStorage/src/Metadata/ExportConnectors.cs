/*
 * A collection of export connector descriptions keyed by Guid, stored as text under the root
 * "ExportConnectors" through Stream and Load. The constructor and Deserialize each leave
 * Connectors as a dictionary rather than null. Code reading a freshly built or freshly loaded
 * instance can therefore enumerate it directly.
 */
namespace Galtarix.Eclipse.EclipseStorage.Metadata
{
   using System;
   using System.Collections.Generic;
   using System.IO;

   using Galtarix.Eclipse.Toolkit;

   public class ExportConnectors : ISerialize
   {
      public ExportConnectors()
      {
         Connectors = new Dictionary<Guid, ExportConnectorInfo>();
      }

      public Dictionary<Guid, ExportConnectorInfo> Connectors
      {
         get; set;
      }

      public int ClassVersion
      {
         get { return 1; }
      }

      public void Serialize(Serializer serializer)
      {
         serializer.WriteDictionary<Dictionary<Guid, ExportConnectorInfo>, Guid, ExportConnectorInfo>("Connectors", Connectors);
      }

      public void Deserialize(Deserializer deserializer, int classVersion)
      {
         Connectors = deserializer.ReadDictionary<Dictionary<Guid, ExportConnectorInfo>, Guid, ExportConnectorInfo>("Connectors");
         // Replaces a null result from ReadDictionary with an empty dictionary.
         if (Connectors == null)
         {
            Connectors = new Dictionary<Guid, ExportConnectorInfo>();
         }
      }

      public Stream Stream
      {
         get { return TextSerializer.WriteStream("ExportConnectors", this); }
      }

      public static ExportConnectors Load(Stream stream)
      {
         return TextDeserializer.ReadStream<ExportConnectors>(stream,"ExportConnectors", false);
      }
   }
}
