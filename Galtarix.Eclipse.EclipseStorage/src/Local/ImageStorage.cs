/*
 * Resolves, saves, reads, copies and deletes page image files, sending every path through
 * GetPageImagePath so each member uses one location per batch path, image name and page type. The
 * AppMode given at construction decides whether that path uses short-path conversion. Reads copy
 * the file into memory with a bounded retry, and writes refresh the file's security settings
 * through Utilities.UpdateSecurityFile.
 */
using Galtarix.Eclipse.CommonException;
using Galtarix.Eclipse.EclipseStorage.Shared;
using Galtarix.VRS.UI.Common.Tools;
using System;
using System.IO;
using System.Threading;
using Utilities = Galtarix.VRS.UI.Common.Tools.Utilities;

namespace Galtarix.Eclipse.EclipseStorage.Local
{
  internal class ImageStorage : IImageStorage
  {
    #region Members

    /// <summary>
    /// The mode is kept for the object's lifetime; AppMode.Server switches GetPageImagePath to
    /// ShortPathConversion.Off.
    /// </summary>
    public ImageStorage(Shared.StorageInfo inf, AppMode mode)
    {
      _info = inf;
      m_AppMode = mode;
    }

    #endregion Members

    #region Methods

    public string SavePageImage(Stream imageData, string JobName, string batchPath, string ImgName, bool overWrite, PageMetaData type)
    {
      string imagePath = GetPageImagePath(JobName, batchPath, ImgName, type);
      imageData.SaveStreamToFile(imagePath, true);

      Utilities.UpdateSecurityFile(imagePath);

      return imagePath;
    }

    public string SavePageImage(string scImgPath, string JobName, string batchPath, string ImgName, bool overWrite, PageMetaData type)
    {
      string imagePath = GetPageImagePath(JobName, batchPath, ImgName, type);

      // String.Equals is an ordinal, case-sensitive comparison, so a source already at the target
      // path is returned untouched; any other source is moved by copying and then deleting it.
      if (!scImgPath.Equals(imagePath))
      {
        try
        {
          File.Copy(scImgPath, imagePath, overWrite);
          File.Delete(scImgPath);
        }
        catch (Exception)
        {
          // A failure in either the copy or the delete surfaces as JS_CANT_WRITE_IMAGE_FILE
          // carrying the target path, not the source path.
          throw ExceptionFactory.CreateException(GeneralExceptionEnum.JS_CANT_WRITE_IMAGE_FILE, new System.Collections.Generic.Dictionary<GeneralExceptionParamEnum, object>() { { GeneralExceptionParamEnum.IMAGE_PATH, imagePath } });
        }
      }
      return imagePath;
    }

    public string GetPageImage(string JobName, string batchPath, string ImgName, PageMetaData type)
    {
      return GetPageImagePath(JobName, batchPath, ImgName, type);
    }

    public Stream GetPageImageStream(string JobName, string batchPath, string ImgName, PageMetaData type)
    {
      const int MAX_RETRY_COUNT = 5; //to avoid infinite loop

      string imgPath = GetPageImagePath(JobName, batchPath, ImgName, type);

      if (File.Exists(imgPath))
      {
        MemoryStream memoryStream = null;
        // Up to five attempts open the file for shared reading; each failure is logged at DEBUG
        // and followed by a 10 ms pause, and the first attempt that copies the file breaks out of
        // the loop.
        for (int retryCount = 0; retryCount < MAX_RETRY_COUNT; ++retryCount)
        {
          try
          {
            using (FileStream fileStream = new FileStream(imgPath, FileMode.Open, FileAccess.Read, FileShare.Read)) //fileshare supports for multiple reads
            {
              if (memoryStream == null)
                memoryStream = new MemoryStream();
              fileStream.CopyTo(memoryStream);
              // Rewinds the copy so the caller reads from its start.
              memoryStream.Seek(0, SeekOrigin.Begin);
              break;
            }
          }
          catch (Exception e)
          {
            LogManager.GetInstance().Log(this, e, LogLevel2.DEBUG);
            Thread.Sleep(10);
          }
        }
        // If no attempt got the file open, memoryStream is still null and null is returned; a file
        // that does not exist throws FileNotFoundException instead.
        return memoryStream;
      }
      else
      {
        throw new FileNotFoundException(imgPath);
      }
    }

    public string GetPageImagePath(string JobName, string batchPath, string ImgName, PageMetaData type)
    {
      // Server mode asks Paths for the path without short-path conversion; every other mode asks
      // for it with conversion on.
      if (m_AppMode == AppMode.Server)
        return Paths.PageImagePath(batchPath, ImgName, type, ShortPathConversion.Off);
      else
        return Paths.PageImagePath(batchPath, ImgName, type, ShortPathConversion.On);
    }

    public void DeletePageImage(string JobName, string batchPath, string ImgName, PageMetaData type)
    {
      try
      {
        string finalPath = GetPageImagePath(JobName, batchPath, ImgName, type);
        File.Delete(finalPath);
      }
      catch (Exception e)
      {
        throw e;
      }
    }

    public string CreateOutputFromMaster(string JobName, string batchPath, string ImgName)
    {
      string outPutFilePath = this.GetPageImagePath(JobName, batchPath, ImgName, PageMetaData.Output);
      string masterFilePath = this.GetPageImagePath(JobName, batchPath, ImgName, PageMetaData.Master);
      // Copies the Output-type image over the Master-type path, overwriting an existing master,
      // and returns the master path.
      File.Copy(outPutFilePath, masterFilePath, true);
      //Make sure that the file with new content does not have read-only attribued.
      FileAttributes attribs = File.GetAttributes(masterFilePath);
      // Only the ReadOnly bit is cleared; the other attributes are written back unchanged.
      if (((attribs & FileAttributes.ReadOnly) == FileAttributes.ReadOnly))
        File.SetAttributes(masterFilePath, attribs & (~FileAttributes.ReadOnly));
      return masterFilePath;
    }

    #endregion Methods

    #region Private Members

    private Shared.StorageInfo _info = null;
    private AppMode m_AppMode = AppMode.Scanning;

    #endregion Private Members
  }
}
