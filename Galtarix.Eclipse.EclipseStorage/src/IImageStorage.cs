using System.IO;

namespace Galtarix.Eclipse.EclipseStorage
{
    /// <summary>
    /// Page image access.
    /// </summary>
    public interface IImageStorage
    {
        /// <summary>
        /// Save image file
        /// </summary>
        /// <param name="imageData"></param>
        /// <param name="JobName"></param>
        /// <param name="batchPath"></param>
        /// <param name="ImgName"></param>
        /// <param name="overWrite"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        string SavePageImage(Stream imageData, string JobName, string batchPath, string ImgName, bool overWrite, PageMetaData type);

        /// <summary>
        /// Save image file
        /// </summary>
        /// <param name="scImgPath"></param>
        /// <param name="JobName"></param>
        /// <param name="batchPath"></param>
        /// <param name="ImgName"></param>
        /// <param name="overWrite"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        string SavePageImage(string scImgPath, string JobName, string batchPath, string ImgName, bool overWrite, PageMetaData type);

        /// <summary>
        /// Get image file
        /// </summary>
        /// <param name="JobName"></param>
        /// <param name="batchPath"></param>
        /// <param name="ImgName"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        string GetPageImage(string JobName, string batchPath, string ImgName, PageMetaData type);

        /// <summary>
        /// Get image file as Stream
        /// </summary>
        /// <param name="JobName"></param>
        /// <param name="batchPath"></param>
        /// <param name="ImgName"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        Stream GetPageImageStream(string JobName, string batchPath, string ImgName, PageMetaData type);

        /// <summary>
        /// Get image file path
        /// </summary>
        /// <param name="JobName"></param>
        /// <param name="batchPath"></param>
        /// <param name="ImgName"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        string GetPageImagePath(string JobName, string batchPath, string ImgName, PageMetaData type);

        /// <summary>
        /// Delete image file
        /// </summary>
        /// <param name="JobName"></param>
        /// <param name="batchPath"></param>
        /// <param name="ImgName"></param>
        /// <param name="type"></param>
        void DeletePageImage(string JobName, string batchPath, string ImgName, PageMetaData type);

        /// <summary>
        /// Create Output image from master on demand for exports
        /// </summary>
        /// <param name="JobName"></param>
        /// <param name="batchPath"></param>
        /// <param name="ImgName"></param>
        /// <returns></returns>
        string CreateOutputFromMaster(string JobName, string batchPath, string ImgName);
    }
}
