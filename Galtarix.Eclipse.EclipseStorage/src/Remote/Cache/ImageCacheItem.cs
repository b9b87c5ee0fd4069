using System;
using System.IO;

namespace Galtarix.Eclipse.EclipseStorage.Remote.Cache
{
  /// <summary>
  /// Image cachecitem class.
  /// </summary>
  internal class ImageCacheItem : IDisposable
  {
    /// <summary>
    /// Gets/sets the image path.
    /// </summary>
    public string Path  // local path on cache
    {
      get;
      set;
    }

    /// <summary>
    /// Gets the image stream.
    /// </summary>
    public Stream ImageStream
    {
      // Returns the held stream when one is set. Otherwise it loads a new in-memory copy of the
      // cached file on every read, which the caller then owns.
      get
      {
        if (_stream != null)
        {
          return _stream;
        }
        else if (!String.IsNullOrEmpty(this.Path) && File.Exists(this.Path))
        {
          MemoryStream mem = null;

          using (FileStream fs = new FileStream(this.Path, FileMode.Open, FileAccess.Read, FileShare.Read))
          {
            mem = new MemoryStream();
            fs.CopyTo(mem);
            mem.Seek(0, SeekOrigin.Begin);
          }

          return mem;
        }

        return null;
      }
      set
      {
        // Closes the stream being replaced. Passing null releases it, and later reads then come
        // from the file.
        if (_stream != null)
        {
          _stream.Close();
        }

        _stream = value;
      }
    }

    private Stream _stream=null;

    /// <summary>
    /// IDisposable implementation.
    /// </summary>
    public void Dispose()
    {
      // Closes only the held stream. Copies already returned from the file belong to their
      // callers.
      if (_stream != null)
      {
        _stream.Close();
      }
    }
  }
}
