using Galtarix.Eclipse.CommonException;
using Galtarix.Eclipse.EclipseStorage.Remote.Action;
using Galtarix.Eclipse.EclipseStorage.Shared;
using Galtarix.VRS.UI.Common.Tools;
using System;
using System.IO;
using System.ServiceModel;
using System.Drawing;

namespace Galtarix.Eclipse.EclipseStorage.Remote
{
    using Cache;

    /// <summary>
    /// Image Storage Proxy makes sure to propagate all image transfers
    /// to the server and the/an ematch client as needed.
    /// </summary>
    internal class ImageStorageProxy : IImageStorage
    {
        #region - data members -

        /// <summary>
        /// Writes go to the local cache file first and are then uploaded; reads go through the
        /// shared cache, which fetches from the server.
        /// </summary>
        private Connection _conn;
        private BatchImagesCache _cache;
        private string ConnectionID
        {
            get
            {
                return this._conn.ID;
            }
        }

        #endregion

        #region - constructors -
        /// <summary>
        /// Initializes a new instance of ImageStorageProxy.
        /// </summary>
        /// <param name="conn">Connection to use by proxy</param>
        public ImageStorageProxy( Connection conn )
        {
            _conn = conn;
            _cache = BatchImagesCache.Instance;
        }

        #endregion

        #region IImageStorage Members

        /// <summary>
        /// SavePageImage - save page image to server.
        /// </summary>
        /// <param name="imageData"></param>
        /// <param name="JobName"></param>
        /// <param name="ImgName"></param>
        /// <returns></returns>
        public string SavePageImage(Stream imageData, string JobName, string batchPath, string ImgName, bool overWrite, PageMetaData type)
        {
            // The cache path depends on job, batch, image name and page type, so each type of a
            // page has its own file.
            string imagePath = _cache.GetImagePath( JobName, batchPath, ImgName, type );
            try
            {
                // The local copy is written before the upload, so it exists even when the upload
                // fails.
                StreamExts.SaveStreamToFile( imageData, imagePath, true );
                Utilities.UpdateSecurityFile( imagePath );
                // The save left the stream at its end; the upload sends it from the start.
                imageData.Seek( 0, SeekOrigin.Begin );

                ActionContext ac = new ActionContext( () =>
                {
                    this._conn.ImageService.SavePageImage( batchPath, ConnectionID, ImgName, JobName, imageData.Length, (Int32)type, overWrite, imageData );
                } );
                ac.Target = new ActionTarget( JobName, batchPath );
                ac.PreRetryAction = () =>
                {
                    try
                    {
                        if ( imageData != null )
                        {
                            //next upload should start from pos 0, else
                            //we get an upload issue.
                            imageData.Seek( 0, SeekOrigin.Begin );
                        }
                    }
                    catch
                    {
                        //do absolutely nothing here.
                    }
                };
                ActionExecutor.Execute( ac );
            }
            finally
            {
                // The caller's stream is always closed, even after a failed upload; callers must
                // not use it afterwards.
                imageData.Close();
            }
            return imagePath;
        }

        /// <summary>
        /// Save an already locally exisitng image to the connected repository.
        /// </summary>
        /// <param name="scImgPath"></param>
        /// <param name="JobName"></param>
        /// <param name="ImgName"></param>
        /// <returns></returns>
        public string SavePageImage( string scImgPath, string JobName, string batchPath, string ImgName, bool overWrite, PageMetaData type )
        {
            string imagePath = _cache.GetImagePath( JobName, batchPath, ImgName, type );
            //remove possibly existing files
            if ( !scImgPath.Equals( imagePath ) )
            {
                if ( System.IO.File.Exists( imagePath ) )
                {
                    System.IO.File.Delete( imagePath );
                }
                //move the already locally scanned image into the needed place
                System.IO.File.Move( scImgPath, imagePath );
            }

            // The file is opened read-only and held open across all retries, then closed once the
            // upload ends.
            using ( FileStream image = new FileStream( imagePath, FileMode.Open, FileAccess.Read ) )
            {
                ActionContext ac = new ActionContext( () =>
                {
                    this._conn.ImageService.SavePageImage( batchPath, ConnectionID, ImgName, JobName, image.Length, (Int32)type, overWrite, image );
                } );
                ac.Target = new ActionTarget( JobName, batchPath );
                ac.PreRetryAction = () =>
                {
                    try
                    {
                        if ( image != null )
                        {
                            //next upload should start from pos 0, else
                            //we get an upload issue.
                            image.Seek( 0, SeekOrigin.Begin );
                        }
                    }
                    catch
                    {
                        //do absolutely nothing here.
                    }
                };
                ActionExecutor.Execute( ac );
            }
            return imagePath;
        }

        /// <summary>
        /// Receive page image from image repository.
        /// </summary>
        /// <param name="JobName"></param>
        /// <param name="batchPath"></param>
        /// <param name="ImgName"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public string GetPageImage( string JobName, string batchPath, string ImgName, PageMetaData type )
        {
            try
            {
                // Disposing the cache item releases it while the file at the returned path stays
                // on disk for the caller.
                using ( ImageCacheItem ici = this._cache.GetImage( JobName, batchPath, ImgName, type, _conn ) )
                {
                    return ici.Path;
                }
            }
            catch ( Exception )
            {
                // Handle fault-tolerant behavior for thumbnails, if they do not
                // exist, it is OK to return an empty string.
                if ( type == PageMetaData.Thumbnail )
                {
                    return String.Empty;
                }

                throw;
            }
        }

        public Stream GetPageImageStream(string JobName, string batchPath, string ImgName, PageMetaData type)
        {
            try
            {
                // The item is not disposed here because the caller needs its stream open; the
                // caller owns that stream.
                ImageCacheItem ici = this._cache.GetImage(JobName, batchPath, ImgName, type, _conn);
                return ici.ImageStream;
            }
            catch (Exception)
            {
                if (type == PageMetaData.Thumbnail)
                {
                    return null;
                }

                throw;
            }
        }

        /// <summary>
        /// This method gets the path to an existing page image file in the Page cache.
        /// </summary>
        /// <param name="JobName"></param>
        /// <param name="batchPath"></param>
        /// <param name="ImgName"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public string GetPageImagePath( string JobName, string batchPath, string ImgName, PageMetaData type )
        {
            return this._cache.GetImagePath( JobName, batchPath, ImgName, type );
        }

        /// <summary>
        /// Delete Page Image for given page.
        /// </summary>
        /// <param name="JobName"></param>
        /// <param name="ImgName"></param>
        /// <param name="type"></param>
        public void DeletePageImage( string JobName, string batchPath, string ImgName, PageMetaData type )
        {
            //delete the local file
            string iFile = _cache.GetImagePath( JobName, batchPath, ImgName, type );
            //removing/close handles is done by the cache
            if ( File.Exists( iFile ) )
            {
                File.Delete( iFile );
            }

            ActionContext ac = new ActionContext( () =>
            {
                    //now delete the server side image as well
                    this._conn.ImageService.DeletePageImage( ConnectionID, JobName, batchPath, ImgName, (Int32)type );
            });
            ac.Target = new ActionTarget( JobName, batchPath );
            ActionExecutor.Execute( ac );
        }

        /// <summary>
        /// This method create Output page from Master page
        /// </summary>
        public string CreateOutputFromMaster( string JobName, string batchPath, string ImgName )
        {
            ActionContext ac = new ActionContext( () =>
                {
                    this._conn.ImageService.CreateOutputFromMaster( ConnectionID, JobName, batchPath, ImgName );
                } );
            ac.Target = new ActionTarget( JobName, batchPath );
            ActionExecutor.Execute( ac );

            // Fetching Output after the server creates it refreshes the cached copy; the item is
            // released at once.
            using ( ImageCacheItem ici = this._cache.GetImage( JobName, batchPath, ImgName, PageMetaData.Output, _conn ) )
            {
                // do nothing, the cache will now this
            }

            using ( ImageCacheItem ici = this._cache.GetImage( JobName, batchPath, ImgName, PageMetaData.Master, _conn ) )
            {
                return ici.Path;
            }
        }

        #endregion IImageStorage Members
    }
}
