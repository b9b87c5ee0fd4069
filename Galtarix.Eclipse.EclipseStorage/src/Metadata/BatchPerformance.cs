/*
 * Holds measured figures for one batch: sheet and page counts, throughput rates, wall and CPU
 * times for the client and for servers, and the scan settings in effect, such as resolution,
 * sides, color modes, paper and rotations. Every value is stored exactly as a caller sets it, and
 * no member derives one figure from another. Rates and totals therefore stay consistent only if
 * the code filling them in keeps them so. Serialize and Deserialize carry all twenty-two fields
 * under fixed key names, and BatchProfile embeds an instance under its "Performance" key.
 */
namespace Galtarix.Eclipse.EclipseStorage.Metadata
{
   using Galtarix.Eclipse.Toolkit;
   using ScannerSetting = Galtarix.Eclipse.Toolkit.ScannerSetting;

   public class BatchPerformance : ISerialize
   {
      private int m_SheetCount = 0;
      private int m_PageCount = 0;
      /// <summary>
      /// Rate and time fields start at 0, so a batch that was never measured serializes zeros, and
      /// code dividing by any of these values must allow for 0.
      /// </summary>
      private double m_SheetsPerMinute = 0;
      private double m_PagesPerMinute = 0;
      private double m_SecondsPerSheet = 0;
      private double m_SecondsPerPage = 0;
      private double m_TotalTime = 0;
      private double m_TotalCpuTime = 0;
      private double m_PercentCPU = 0;
      /// <summary>
      /// The core and server figures are doubles, not ints, so changing their type here also
      /// changes the type Deserialize requests for those keys.
      /// </summary>
      private double m_ProcessorCores = 0;
      private double m_ServerCount = 0;
      private double m_ServerTotalTime = 0;
      private double m_ServerTotalCpuTime = 0;
      private double m_ServerPercentCPU = 0;
      private int m_ScanDPI = 0;
      private ScannerSetting.Sides m_Sides = ScannerSetting.Sides.SingleSided;
      /// <summary>
      /// None is the start value, so a batch that has not recorded its color modes says so
      /// rather than claiming a real mode; likewise no paper size and no orientation.
      /// </summary>
      private ColorMode m_OutputColorMode = ColorMode.None;
      private ColorMode m_MasterImageColorMode = ColorMode.None;
      private ScannerSetting.PaperSize m_PaperSize = ScannerSetting.PaperSize.None;
      /// <summary>
      /// Orientation starts at the enum's zero value rather than a named member, unlike the paper
      /// size, color modes and rotations.
      /// </summary>
      private ScannerSetting.PaperOrientation m_PaperOrientation = 0;
      private Rotation m_FrontSideRotation = Rotation.None;
      private Rotation m_BackSideRotation = Rotation.None;

      /// <summary>
      /// Plain get/set pairs over the fields with no validation, so negative counts or rates pass
      /// through unchanged.
      /// </summary>
      public int SheetCount
      {
         get { return m_SheetCount; }
         set { m_SheetCount = value; }
      }

      public int PageCount
      {
         get { return m_PageCount; }
         set { m_PageCount = value; }
      }

      public double SheetsPerMinute
      {
         get { return m_SheetsPerMinute; }
         set { m_SheetsPerMinute = value; }
      }

      public double PagesPerMinute
      {
         get { return m_PagesPerMinute; }
         set { m_PagesPerMinute = value; }
      }

      public double SecondsPerSheet
      {
         get { return m_SecondsPerSheet; }
         set { m_SecondsPerSheet = value; }
      }

      public double SecondsPerPage
      {
         get { return m_SecondsPerPage; }
         set { m_SecondsPerPage = value; }
      }

      public double TotalTime
      {
         get { return m_TotalTime; }
         set { m_TotalTime = value; }
      }

      public double TotalCpuTime
      {
         get { return m_TotalCpuTime; }
         set { m_TotalCpuTime = value; }
      }

      public double PercentCPU
      {
         get { return m_PercentCPU; }
         set { m_PercentCPU = value; }
      }

      public double ProcessorCores
      {
         get { return m_ProcessorCores; }
         set { m_ProcessorCores = value; }
      }

      public double ServerCount
      {
         get { return m_ServerCount; }
         set { m_ServerCount = value; }
      }

      public double ServerTotalTime
      {
         get { return m_ServerTotalTime; }
         set { m_ServerTotalTime = value; }
      }

      public double ServerTotalCpuTime
      {
         get { return m_ServerTotalCpuTime; }
         set { m_ServerTotalCpuTime = value; }
      }

      public double ServerPercentCPU
      {
         get { return m_ServerPercentCPU; }
         set { m_ServerPercentCPU = value; }
      }

      public int ScanDPI
      {
         get { return m_ScanDPI; }
         set { m_ScanDPI = value; }
      }

      public ScannerSetting.Sides Sides
      {
         get { return m_Sides; }
         set { m_Sides = value; }
      }

      public ColorMode OutputColorMode
      {
         get { return m_OutputColorMode; }
         set { m_OutputColorMode = value; }
      }

      public ColorMode MasterImageColorMode
      {
         get { return m_MasterImageColorMode; }
         set { m_MasterImageColorMode = value; }
      }

      public ScannerSetting.PaperSize PaperSize
      {
         get { return m_PaperSize; }
         set { m_PaperSize = value; }
      }

      public ScannerSetting.PaperOrientation PaperOrientation
      {
         get { return m_PaperOrientation; }
         set { m_PaperOrientation = value; }
      }

      public Rotation FrontSideRotation
      {
         get { return m_FrontSideRotation; }
         set { m_FrontSideRotation = value; }
      }

      public Rotation BackSideRotation
      {
         get { return m_BackSideRotation; }
         set { m_BackSideRotation = value; }
      }

      /// <summary>
      /// Deserialize ignores the version it is handed and reads every key. Any field added later
      /// therefore needs this number raised and its read guarded by classVersion, as
      /// BatchProfile.Deserialize does, because streams written before it lack the key.
      /// </summary>
      public int ClassVersion
      {
         get { return 1; }
      }

      /// <summary>
      /// The key strings are the stored format and each must match the string passed to Read in
      /// Deserialize. Renaming a property leaves stored data readable, but renaming a key breaks
      /// the pairing.
      /// </summary>
      public void Serialize(Serializer serializer)
      {
         serializer.Write("SheetCount", m_SheetCount);
         serializer.Write("PageCount", m_PageCount);
         serializer.Write("SheetsPerMinute", m_SheetsPerMinute);
         serializer.Write("PagesPerMinute", m_PagesPerMinute);
         serializer.Write("SecondsPerSheet", m_SecondsPerSheet);
         serializer.Write("SecondsPerPage", m_SecondsPerPage);
         serializer.Write("TotalTime", m_TotalTime);
         serializer.Write("TotalCpuTime", m_TotalCpuTime);
         serializer.Write("PercentCPU", m_PercentCPU);
         serializer.Write("ProcessorCores", m_ProcessorCores);
         serializer.Write("ServerCount", m_ServerCount);
         serializer.Write("ServerTotalTime", m_ServerTotalTime);
         serializer.Write("ServerTotalCpuTime", m_ServerTotalCpuTime);
         serializer.Write("ServerPercentCPU", m_ServerPercentCPU);
         serializer.Write("ScanDPI", m_ScanDPI);
         serializer.Write("Sides", m_Sides);
         serializer.Write("OutputColorMode", m_OutputColorMode);
         serializer.Write("MasterImageColorMode", m_MasterImageColorMode);
         serializer.Write("PaperSize", m_PaperSize);
         serializer.Write("PaperOrientation", m_PaperOrientation);
         serializer.Write("FrontSideRotation", m_FrontSideRotation);
         serializer.Write("BackSideRotation", m_BackSideRotation);
      }

      /// <summary>
      /// Reads all twenty-two keys unconditionally and overwrites every field, so the start values
      /// above matter only for objects that are never loaded.
      /// </summary>
      public void Deserialize(Deserializer deserializer, int classVersion)
      {
         m_SheetCount = deserializer.Read<int>("SheetCount");
         m_PageCount = deserializer.Read<int>("PageCount");
         m_SheetsPerMinute = deserializer.Read<double>("SheetsPerMinute");
         m_PagesPerMinute = deserializer.Read<double>("PagesPerMinute");
         m_SecondsPerSheet = deserializer.Read<double>("SecondsPerSheet");
         m_SecondsPerPage = deserializer.Read<double>("SecondsPerPage");
         m_TotalTime = deserializer.Read<double>("TotalTime");
         m_TotalCpuTime = deserializer.Read<double>("TotalCpuTime");
         m_PercentCPU = deserializer.Read<double>("PercentCPU");
         m_ProcessorCores = deserializer.Read<double>("ProcessorCores");
         m_ServerCount = deserializer.Read<double>("ServerCount");
         m_ServerTotalTime = deserializer.Read<double>("ServerTotalTime");
         m_ServerTotalCpuTime = deserializer.Read<double>("ServerTotalCpuTime");
         m_ServerPercentCPU = deserializer.Read<double>("ServerPercentCPU");
         m_ScanDPI = deserializer.Read<int>("ScanDPI");
         // Enum fields are read back with their own enum types, so these types must be the same
         // ones Serialize wrote.
         m_Sides = deserializer.Read<ScannerSetting.Sides>("Sides");
         m_OutputColorMode = deserializer.Read<ColorMode>("OutputColorMode");
         m_MasterImageColorMode = deserializer.Read<ColorMode>("MasterImageColorMode");
         m_PaperSize = deserializer.Read<ScannerSetting.PaperSize>("PaperSize");
         m_PaperOrientation = deserializer.Read<ScannerSetting.PaperOrientation>("PaperOrientation");
         m_FrontSideRotation = deserializer.Read<Rotation>("FrontSideRotation");
         m_BackSideRotation = deserializer.Read<Rotation>("BackSideRotation");
      }
   }
}
