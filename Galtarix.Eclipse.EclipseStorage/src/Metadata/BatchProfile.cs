/*
 * Stores the state of one batch: current document, page, sheet and sequence positions, selection
 * and page-type counts, the thumbnail scroll position and a nested BatchPerformance. ProfileData
 * turns the object into a text stream under the root "DiskBatch", and Load rebuilds one from such
 * a stream, both through the toolkit serializer that calls Serialize and Deserialize. ClassVersion
 * lets Deserialize skip keys that older streams do not carry.
 */
namespace Galtarix.Eclipse.EclipseStorage.Metadata
{
   using System.IO;

   using Galtarix.Eclipse.Toolkit;

   public class BatchProfile : ISerialize
   {
      public static int DefaultDocumentNumber
      {
         get { return 1; }
      }

      public int CurrentDocumentNumber;
      public int CurrentPageNumber;
      /// <summary>
      /// A string, not an int like the other positions, initialised from DefaultDocumentNumber to
      /// "1", and stored under the key "ScanningDocumentNumber" rather than its own name.
      /// </summary>
      public string ScanningDocument = DefaultDocumentNumber.ToString();
      public int SheetNumber;
      public int PageSeqNumber;
      public int SelectedDocumentCount;
      public int SelectedPageCount;
      public int VRSDeletedPagesCount = 0;
      public int ManuallyDeletedPagesCount = 0;
      public int ColorImagesCount = 0;
      public int BitonalImagesCount = 0;
      public int GrayscaleImagesCount = 0;
      public int TotalPagesCount = 0;

      public double ThumbVScrollPosition;
      /// <summary>
      /// Created eagerly so a new profile serializes a performance block; Deserialize replaces this
      /// instance with the one it reads.
      /// </summary>
      public BatchPerformance Performance = new BatchPerformance();
      public int InvalidImageCount = 0;

      #region Constructors

      /// <summary>
      /// Required by the serializer framework - all serialized classes
      /// must have a default constructor
      /// </summary>
      public BatchProfile()
      {
      }

      #endregion Constructors

      /// <summary>
      /// Raised as keys were added: InvalidImageCount is read only from version 3 on, and the six
      /// page counters only from version 5 on.
      /// </summary>
      public int ClassVersion
      {
         get { return 5; }
      }

      public Stream ProfileData
      {
         // Builds a new stream on every access; GlobalSettingsManager.Save shows the toolkit
         // pattern of disposing such a stream with a using block.
         get { return TextSerializer.WriteStream("DiskBatch", this); }
      }

      public static BatchProfile Load(Stream stream)
      {
         return TextDeserializer.ReadStream<BatchProfile>(stream, "DiskBatch", false );
      }

      /// <summary>
      /// Writes every field whatever the version; only Deserialize looks at classVersion.
      /// </summary>
      public void Serialize(Serializer serializer)
      {
         serializer.Write("CurrentDocumentNumber", CurrentDocumentNumber);
         serializer.Write("CurrentPageNumber", CurrentPageNumber);
         serializer.Write("ScanningDocumentNumber", ScanningDocument);
         serializer.Write("SheetNumber", SheetNumber);
         serializer.Write("PageSeqNumber", PageSeqNumber);
         serializer.Write("SelectedDocumentCount", SelectedDocumentCount);
         serializer.Write("SelectedPageCount", SelectedPageCount);
         serializer.Write("ThumbVScrollPosition", ThumbVScrollPosition);
         serializer.Write("Performance", Performance);
         serializer.Write("InvalidImageCount", InvalidImageCount);
         serializer.Write("VRSDeletedPagesCount", VRSDeletedPagesCount);
         serializer.Write("ManuallyDeletedPagesCount", ManuallyDeletedPagesCount);
         serializer.Write("ColorImagesCount", ColorImagesCount);
         serializer.Write("BitonalImagesCount", BitonalImagesCount);
         serializer.Write("GrayscaleImagesCount", GrayscaleImagesCount);
         serializer.Write("TotalPagesCount", TotalPagesCount);
      }

      public void Deserialize(Deserializer deserializer, int classVersion)
      {
         CurrentDocumentNumber = deserializer.Read<int>("CurrentDocumentNumber");
         CurrentPageNumber = deserializer.Read<int>("CurrentPageNumber");
         ScanningDocument = deserializer.Read<string>("ScanningDocumentNumber");
         SheetNumber = deserializer.Read<int>("SheetNumber");
         PageSeqNumber = deserializer.Read<int>("PageSeqNumber");
         SelectedDocumentCount = deserializer.Read<int>("SelectedDocumentCount");
         SelectedPageCount = deserializer.Read<int>("SelectedPageCount");
         ThumbVScrollPosition = deserializer.Read<double>("ThumbVScrollPosition");
         Performance = deserializer.Read<BatchPerformance>("Performance");
         // A version 1 or 2 stream leaves InvalidImageCount at its initial 0. A version 4 stream
         // supplies it, but the six counters below stay 0.
         if (classVersion >= 3)
         {
            InvalidImageCount = deserializer.Read<int>("InvalidImageCount");
         }
         if (classVersion >= 5)
         {
            VRSDeletedPagesCount = deserializer.Read<int>("VRSDeletedPagesCount");
            ManuallyDeletedPagesCount = deserializer.Read<int>("ManuallyDeletedPagesCount");
            ColorImagesCount = deserializer.Read<int>("ColorImagesCount");
            BitonalImagesCount = deserializer.Read<int>("BitonalImagesCount");
            GrayscaleImagesCount = deserializer.Read<int>("GrayscaleImagesCount");
            TotalPagesCount = deserializer.Read<int>("TotalPagesCount");
         }
      }
   }
}
