/*
 * Hands out job IDs and ranges of document IDs that stay unique across processes by keeping the
 * last values in a settings file under the jobs and batches root. A singleton owns a named mutex,
 * one per Storage.AppMode. Each counter update runs while holding that mutex: wait, SyncSettings
 * to pick up changes from other processes, advance the counter, Save, release. The file's last
 * write time lets SyncSettings skip reloading when nothing changed.
 */
namespace Galtarix.Eclipse.EclipseStorage.Metadata
{
   using System;
   using System.IO;
   using System.Threading;

   using Galtarix.Eclipse.EclipseStorage.Shared;
   using Galtarix.Eclipse.Toolkit;

   public class GlobalSettingsManager
   {
      // Const
      private const int MAX_ID = 2000000000;

      // Elements names in the Global Settings XML
      private const string GLOBAL_SETTINGS_ROOT_ELEM = "GlobalSettings";
      private const string GLOBAL_SETTINGS_MUTEX = "IDs Generation Mutex {0}";

      private static GlobalSettingsManager m_instance = null;
      private static object m_oSingletonLock = new Object();
      /// <summary>
      /// Write time of the settings file when last loaded or created; DateTime.MinValue forces the
      /// next SyncSettings to reload.
      /// </summary>
      private DateTime m_SettingsTimeStamp = DateTime.MinValue;

      // Members
      private string m_strFilePath;
      private GlobalSettings m_settings;
      private Mutex m_InterProcLoc;

      private GlobalSettingsManager()
      {
         bool outVal;
         string strIPCMutexName = string.Format(GLOBAL_SETTINGS_MUTEX, Storage.AppMode);
         // The name embeds the application mode, so only processes in the same mode share this
         // lock and, with it, access to the same counters.
         m_InterProcLoc = new Mutex(false, strIPCMutexName, out outVal);

         m_strFilePath = Paths.GlobalSettingsFilePath(Storage.StorageInfo.JobsBatchesRootPath);
         // SyncSettings expects the mutex to be held, so the first load is done under it too.
         m_InterProcLoc.WaitOne();
         try
         {
            SyncSettings();
         }

         finally
         {
            m_InterProcLoc.ReleaseMutex();
         }
      }


      public static GlobalSettingsManager Instance
      {
         get
         {
            // The lock ensures that only one instance, and so one mutex handle, is created when
            // several threads ask at once.
            lock (m_oSingletonLock)
            {
               if (m_instance == null)
               {
                  m_instance = new GlobalSettingsManager();
               }
               return m_instance;
            }
         }
      }

      public int AcquireJobID()
      {
         m_InterProcLoc.WaitOne();
         try
         {
            SyncSettings();

            // Reaching MAX_ID resets the counter to 0, so the job ID handed out after 2000000000
            // is 1.
            if (m_settings.CurrentJobID >= MAX_ID)
            {
               m_settings.CurrentJobID = 0;
            }

            m_settings.CurrentJobID += 1;
            Save(m_strFilePath);
            return m_settings.CurrentJobID;
         }
         finally
         {
            m_InterProcLoc.ReleaseMutex();
         }
      }

      public int AcquireDocumentIDs(int docCount)
      {
         m_InterProcLoc.WaitOne();
         try
         {
            SyncSettings();

            // Resets when the range would reach MAX_ID. With CurrentDocumentID 1999999998 and
            // docCount 5, the sum passes the limit, the counter restarts at 0, and the range
            // returned is 1 to 5.
            if (m_settings.CurrentDocumentID >= MAX_ID || (m_settings.CurrentDocumentID + docCount) >= MAX_ID)
            {
               m_settings.CurrentDocumentID = 0;
            }

            // Returns the first ID of the reserved block and stores the last. Starting from 10
            // with docCount 3, the caller gets 11 and owns 11, 12 and 13, and 13 is saved.
            int retVal = m_settings.CurrentDocumentID + 1;
            m_settings.CurrentDocumentID += docCount;
            Save(m_strFilePath);
            return retVal;
         }
         finally
         {
            m_InterProcLoc.ReleaseMutex();
         }
      }

      /// <summary>
      /// Reloads only when the file's write time differs from the one last seen. A missing file is
      /// created with both counters at 0. Must be called while holding the mutex.
      /// A write time under two seconds old is not kept, so the next call reloads: a later write in
      /// the same tick of the file system's clock would leave the same time.
      /// </summary>
      private void SyncSettings()
      {
         if (File.Exists(m_strFilePath))
         {
            if (m_SettingsTimeStamp.Equals(File.GetLastWriteTime(m_strFilePath)))
            {
               return;
            }
            else
            {
               m_settings = Load(m_strFilePath);
            }
         }
         else
         {
            m_settings = new GlobalSettings();
            Save(m_strFilePath);
         }
         m_SettingsTimeStamp = File.GetLastWriteTime(m_strFilePath);
         if (DateTime.Now - m_SettingsTimeStamp < TimeSpan.FromSeconds(2))
         {
            m_SettingsTimeStamp = DateTime.MinValue;
         }
      }

      private void Save(string filePath)
      {
         using (Stream objStream = TextSerializer.WriteStream(GLOBAL_SETTINGS_ROOT_ELEM, m_settings))
         {
            objStream.SaveStreamToFile(filePath, false);
         }
      }

      private GlobalSettings Load(string filePath)
      {
         using (Stream objStream = File.Open(filePath, FileMode.Open, FileAccess.Read, FileShare.Read))
         {
            return TextDeserializer.ReadStream<GlobalSettings>(objStream, GLOBAL_SETTINGS_ROOT_ELEM, false);
         }
      }
   }
}
