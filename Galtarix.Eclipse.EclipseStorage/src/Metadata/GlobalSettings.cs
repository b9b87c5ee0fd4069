/*
 * Holds the two persisted counters, the last job ID and the last document ID handed out.
 * GlobalSettingsManager loads, advances and saves them under its own root element.
 */
namespace Galtarix.Eclipse.EclipseStorage.Metadata
{
   using Galtarix.Eclipse.Toolkit;

   public class GlobalSettings : ISerialize
   {
      // Element names in the Global Settings XML
      private const string GLOBAL_SETTINGS_CURRENT_JOB_ID_ELEM = "CurrentJobID";
      /// <summary>
      /// Both element names are the stored keys, so changing either breaks the match with keys in
      /// files already written.
      /// </summary>
      private const string GLOBAL_SETTINGS_CURRENT_DOC_ID_ELEM = "CurrentDocumentID";

      public int ClassVersion
      {
         get { return 1; }
      }

      public GlobalSettings()
      {
      }

      public int CurrentJobID { get; set; }

      public int CurrentDocumentID { get; set; }

      public void Serialize(Serializer serializer)
      {
         serializer.Write(GLOBAL_SETTINGS_CURRENT_JOB_ID_ELEM, CurrentJobID);
         serializer.Write(GLOBAL_SETTINGS_CURRENT_DOC_ID_ELEM, CurrentDocumentID);
      }

      public void Deserialize(Deserializer deserializer, int classVersion)
      {
         CurrentJobID = deserializer.Read<int>(GLOBAL_SETTINGS_CURRENT_JOB_ID_ELEM);
         CurrentDocumentID = deserializer.Read<int>(GLOBAL_SETTINGS_CURRENT_DOC_ID_ELEM);
      }
   }
}
