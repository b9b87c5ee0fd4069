using Galtarix.Eclipse.EclipseStorage.Metadata;
using Galtarix.Eclipse.EclipseStorage.Properties;
using Galtarix.Eclipse.EclipseStorage.Remote.Action;
using Galtarix.Eclipse.EclipseStorage.Shared;
using Galtarix.VRS.UI.Common.Tools;
using System;
using System.Collections.Generic;
using System.IO;

namespace Galtarix.Eclipse.EclipseStorage.Remote.Cache
{
  /// <summary>
  /// Cache class.
  /// </summary>
  internal class BatchImagesCache
  {
    #region Members

    // singleton instance
    private static BatchImagesCache m_oInstance;

    // root folder
    private string m_strRootFolder = string.Empty;

    // mapping table for "job-cache folder" list
    private Dictionary<string, Dictionary<string, String>> CacheFolderLkupList =
        new Dictionary<string, Dictionary<string, String>>();

    #endregion

    #region Private Methods

    private BatchImagesCache(string rootFolder)
    {
      m_strRootFolder = rootFolder;
    }

    #endregion

    #region Public Methods

    /// <summary>
    /// Must be called before Instance is used, because Instance stays null until then. Calling it
    /// again drops the existing folder mappings.
    /// </summary>
    public static void Initialize(string rootFolder)
    {
      m_oInstance = new BatchImagesCache(rootFolder);
    }

    /// <summary>
    /// Singleton instance
    /// </summary>
    public static BatchImagesCache Instance
    {
      get
      {
        return m_oInstance;
      }
    }

    /// <summary>
    /// Removes the cache folder of a batch.
    /// </summary>
    public void ClearCache(string jobName, string batchPath)
    {
      try
      {
        if (CacheFolderLkupList.ContainsKey(jobName))
        {
          Dictionary<string, string> batchCacheTable = CacheFolderLkupList[jobName];
          if (batchCacheTable.ContainsKey(batchPath))
          {
            string deleteFolder = batchCacheTable[batchPath];
            // Delete the batch cache folder asynchronously.
            TmpDataCleanup.UnloadFolderAndDeleteAsync(deleteFolder, Storage.StorageInfo.TempFolder);
            batchCacheTable.Remove(batchPath);
          }
        }
      }
      catch (System.Exception ex)
      {
        LogManager.GetInstance().Log(this, ex, LogLevel2.Error);
      }
    }


    /// <summary>
    /// Gets path to a specific image.
    /// </summary>
    /// <param name="JobName">The name of the job folder.</param>
    /// <param name="batchPath">The batch path.</param>
    /// <param name="ImgName">Specific image name.</param>
    /// <param name="type">Specify the kind of page image (master, output or thumbnail).</param>
    /// <returns>The path for image.</returns>
    public string GetImagePath(string JobName, string batchPath, string ImgName, PageMetaData type)
    {
      string cachefolder = GetCacheFolder(JobName, batchPath);
      // Any type other than Master or Output is placed in the thumbnail folder.
      if (type == PageMetaData.Master)
      {
        cachefolder = Paths.BatchMasterPath(cachefolder);
      }
      else if (type == PageMetaData.Output)
      {
        cachefolder = Paths.BatchOutputPath(cachefolder);
      }
      else
      {
        cachefolder = Paths.BatchThumbnailPath(cachefolder);
      }

      if (!Directory.Exists(cachefolder))
      {
        Directory.CreateDirectory(cachefolder);
      }

      return Paths.PageFilePath(cachefolder, ImgName, ShortPathConversion.Auto);
    }

    /// <summary>
    /// Gets the image
    /// </summary>
    /// <param name="JobName"></param>
    /// <param name="batchPath"></param>
    /// <param name="ImgName"></param>
    /// <param name="type"></param>
    /// <param name="cnn"></param>
    /// <returns></returns>
    public ImageCacheItem GetImage(string JobName, string batchPath, string ImgName, PageMetaData type, Connection cnn)
    {
      string imgPath = this.GetImagePath(JobName, batchPath, ImgName, type);
      ImageCacheItem ret = new ImageCacheItem();
      ret.Path = imgPath;

      // A file that already exists is a cache hit: ImageStream is then read lazily from disk and
      // no server call is made.
      if (!File.Exists(imgPath))
      {
        Stream img = null;
        try
        {
          ActionContext action = new ActionContext(() =>
          {
            cnn.ImageService.GetPageImage(batchPath, cnn.ID, ImgName, JobName, (int)type, out img);
          });
          // Setting the target lets a batch cancellation skip this download. If it is skipped, img
          // stays null and the item has a path but no file.
          action.Target = new ActionTarget(JobName, batchPath);

          ActionExecutor.Execute(action);

          if (img != null)
          {
            // The finally block closes this stream, so it is saved to file here before the close;
            // ImageStream then reads the file, as for a cache hit.
            img.SaveStreamToFile(imgPath, false);
          }
        }
        finally
        {
          if (img != null)
          {
            img.Close();
          }
        }
      }

      return ret;
    }


    /// <summary>
    /// Gets cache folder for specific job.
    /// </summary>
    /// <param name="jobName">Job name.</param>
    /// <param name="batchPath">Batch path.</param>
    /// <returns>Cache folder phisical path</returns>
    public string GetCacheFolder(string jobName, string batchPath)
    {
      if (!CacheFolderLkupList.ContainsKey(jobName))
      {
        CacheFolderLkupList.Add(jobName, new Dictionary<string, string>());
      }

      Dictionary<string, string> batchCacheTable = CacheFolderLkupList[jobName];
      if (!batchCacheTable.ContainsKey(batchPath))
      {
        // A random file name keeps folders unique per batch, even when batch paths share
        // characters that would clash in a folder name.
        batchCacheTable.Add(batchPath, Path.Combine(m_strRootFolder, Path.GetRandomFileName()));
      }

      return batchCacheTable[batchPath];
    }
    #endregion
  }
}
