/*
 * Keeps one shared imprinter counter setup for whichever scanner was last asked for. GetInstance
 * loads it from that scanner's ImprinterSettings.xml profile when nothing is cached or the scanner
 * name differs. If the file can't be read, it builds the setup from the scanner's KPM settings and
 * saves it. Before returning, it resets the counter when the counter and daily reset are both on.
 * SaveSetting writes the shared instance back to the same path, and Serialize and Deserialize
 * define its fields.
 */
using System;

namespace Galtarix.Eclipse.Toolkit.ScannerSetting
{
   [Serializable]
   public class ImprinterSettings : ISerialize
   {
      public bool IsCounterValueUsed 
      { 
         get
         {
            return _isCounterValueUsed;
         }
      }

      public int NextCounterValue { get; set; }

      public int CounterStep { get; set; }

      public string LastScanDate { get; set; }


      /// <summary>
      /// Set only by Deserialize or the object initializer; callers read it through
      /// IsCounterValueUsed.
      /// </summary>
      private bool _isCounterValueUsed;

      /// <summary>
      /// The value the counter goes back to on a daily reset; it is 1 for defaults built from the
      /// scanner.
      /// </summary>
      private int InitialValue;

      private bool _isDailyResetEnabled;

      public int ClassVersion 
      {
         get
         {
            return 1;
         }
      }
      
      public string ScannerName { get; private set; }

      /// <summary>
      /// Holds one scanner's settings at a time; LoadSetting replaces it.
      /// </summary>
      private static ImprinterSettings _imprinterSetting;

      /// <summary>
      /// Keys here must match those read in Deserialize. ScannerName is not written, so LoadSetting
      /// sets it after each read.
      /// </summary>
      public void Serialize(Serializer serializer)
      {
          serializer.Write("IsCounterValueUsed", IsCounterValueUsed);
          serializer.Write("NextCounterValue", NextCounterValue);
          serializer.Write("CounterStep", CounterStep);
          serializer.Write("InitialValue", InitialValue);
          serializer.Write("IsDailyResetEnabled", _isDailyResetEnabled);
          serializer.Write("LastScanDate", LastScanDate);
      }

      public void Deserialize(Deserializer deserializer, int classVersion)
      {
          _isCounterValueUsed = deserializer.Read<bool>("IsCounterValueUsed");
          NextCounterValue = deserializer.Read<int>("NextCounterValue");
          CounterStep = deserializer.Read<int>("CounterStep");
          InitialValue = deserializer.Read<int>("InitialValue");         
          _isDailyResetEnabled = deserializer.Read<bool>("IsDailyResetEnabled");
         LastScanDate = deserializer.Read<string>("LastScanDate");
      }

      /// <summary>
      /// The counter counts as enabled only when automatic endorsing is on. The increment mode is
      /// queried only in that case.
      /// </summary>
      public static bool IsImprinterCounterEnable(ScannerSource scannerSource)
      {
         int isAutomaticEndorsingEnabled = 0;
         KPM.GetSimpleSetting(scannerSource.SourceKPM, (int)KPM_SCANNER_SETTINGS.KPM_SET_bAUTOEAENDORSE, ref isAutomaticEndorsingEnabled, "KPM_SET_bAUTOEAENDORSE");

         if (isAutomaticEndorsingEnabled > 0)
         {
            int fieldCounterIncMode = 0;
            KPM.GetSimpleSetting(scannerSource.SourceKPM, (int)KPM_SCANNER_SETTINGS.KPM_SET_dwfCOUNTERINCMODE, ref fieldCounterIncMode, "KPM_SET_dwfCOUNTERINCMODE");
            return fieldCounterIncMode > (int)CounterIncrementMode.FieldIncremenetDisabled; // avoid magic nubmer, comparing to KIC_ECM_FIELD_PRINTED_BY_KIC_ONLY = 1
         }

         return false;
      }

      public static ImprinterSettings GetInstance(ScannerSource scannerSource)
      {
         // ScannerName acts as the cache key, so asking for a different scanner reloads from that
         // scanner's file.
         if (_imprinterSetting == null || !string.Equals(scannerSource.Name, _imprinterSetting.ScannerName))
         {
            LoadSetting(scannerSource);
         }

         if (_imprinterSetting.IsCounterValueUsed && _imprinterSetting._isDailyResetEnabled)
         {
            // Dates compare as yyyy-MM-dd strings, so the reset fires on the first call of a new
            // day. The new date stays in memory until SaveSetting runs.
            if (! _imprinterSetting.LastScanDate.Equals(DateTime.Now.ToString("yyyy-MM-dd")))
            {
               _imprinterSetting.NextCounterValue = _imprinterSetting.InitialValue;
               _imprinterSetting.LastScanDate = DateTime.Now.ToString("yyyy-MM-dd");
            }
         }

         return _imprinterSetting;
      }

      private static void LoadSetting(ScannerSource scannerSource)
      {
         string folderName = Utils.ConvertScannerNameToDirectoryName(scannerSource.Name);
         string settingPath = string.Format(@"{0}\{1}\{2}\{3}", 
            ToolkitManager.ApplicationDataDirectory, @"Scanners\Profiles", folderName, "ImprinterSettings.xml");

         try
         {
            // A missing file or any read or parse failure lands in the catch below.
            _imprinterSetting = TextDeserializer.ReadFile<ImprinterSettings>(settingPath, "ImprinterSettings");
            _imprinterSetting.ScannerName = scannerSource.Name;
         }
         catch (Exception)
         {
            // Defaults are saved at once, so the next load finds a file.
            _imprinterSetting = GetScannerImprinterSettings(scannerSource);
            SaveSetting(scannerSource);
         }
      }

      private static ImprinterSettings GetScannerImprinterSettings(ScannerSource scannerSource)
      {
         // These values stay if a KPM read throws, giving a counter of 0 and a step of 1.
         int counterValue = 0;
         int counterStep = 1;

         try
         {
            KPM.GetSimpleSetting(scannerSource.SourceKPM, (int)KPM_SCANNER_SETTINGS.KPM_SET_lCOUNTERSTARTNUMBER, ref counterValue, "KPM_SET_lCOUNTERSTARTNUMBER");
            KPM.GetSimpleSetting(scannerSource.SourceKPM, (int)KPM_SCANNER_SETTINGS.KPM_SET_lCOUNTERINCVALUE, ref counterStep, "KPM_SET_lCOUNTERINCVALUE");
         }
         catch (Exception)
         { }

         return new ImprinterSettings()
         {
            ScannerName = scannerSource.Name, 
            _isCounterValueUsed = false, 
            NextCounterValue = counterValue,
            CounterStep = counterStep,
            InitialValue = 1,
            _isDailyResetEnabled = true,
            LastScanDate = DateTime.Now.ToString("yyyy-MM-dd")
         };
      }

      public static void SaveSetting(ScannerSource scannerSource)
      {
         // Exceptions from the KPM calls or the file write are caught and dropped; callers get no
         // signal.
         try
         {
            if (_imprinterSetting != null)
            {
               // A negative counter is pushed to the scanner's start-number setting. The value the
               // scanner then reports is stored and saved in its place.
               if (_imprinterSetting.NextCounterValue < 0)
               {
                  int LatestValueNegativeNumberSet = 0;
                  KPM.SetSimpleSetting(scannerSource.SourceKPM, (int)KPM_SCANNER_SETTINGS.KPM_SET_lCOUNTERSTARTNUMBER, _imprinterSetting.NextCounterValue, "KPM_SET_lCOUNTERSTARTNUMBER");
                  KPM.GetSimpleSetting(scannerSource.SourceKPM, (int)KPM_SCANNER_SETTINGS.KPM_SET_lCOUNTERSTARTNUMBER, ref LatestValueNegativeNumberSet, "KPM_SET_lCOUNTERSTARTNUMBER");
                  _imprinterSetting.NextCounterValue = LatestValueNegativeNumberSet;
               }

               // The path must match the one LoadSetting reads.
               string folderName = Utils.ConvertScannerNameToDirectoryName(scannerSource.Name);
               string settingPath = string.Format(@"{0}\{1}\{2}\{3}", ToolkitManager.ApplicationDataDirectory, @"Scanners\Profiles", folderName, "ImprinterSettings.xml");
               TextSerializer.WriteFile(settingPath, "ImprinterSettings", _imprinterSetting);
            }
         }
         catch (Exception)
         {}
      }

   }
}
