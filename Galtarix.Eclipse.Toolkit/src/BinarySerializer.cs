/*
 * Writes objects and collections to a file or a memory stream in a positional binary form, where
 * each value starts with a one-byte null flag and key names are not stored. WriteFile and
 * WriteStream each build an instance and make one top-level Write call. They rethrow
 * SerializationException unchanged and pass any other exception to ExceptionHandler. Write picks a
 * branch by runtime type: an ISerialize object writes its class version and then its own members
 * back through this instance, and collections and dictionaries call Write for each element. A
 * reader must consume the bytes in exactly the order they were written.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;

namespace Galtarix.Eclipse.Toolkit
{
  public class BinarySerializer : Serializer, IDisposable
  {
    private readonly System.IO.BinaryWriter m_Writer;
    private readonly System.IO.Stream m_Stream;
    /// <summary>
    /// Set only by the stream constructor; when true, Dispose closes neither the writer nor the
    /// stream, so the caller still owns the stream.
    /// </summary>
    private bool m_bKeepStreamOpened;

    private BinarySerializer( string fileName )
    {
      // FileMode.Create truncates an existing file, and FileShare.None blocks other handles while
      // writing.
      this.m_Stream = (Stream) new System.IO.FileStream( fileName, FileMode.Create, FileAccess.Write, FileShare.None );
      this.m_Writer = new System.IO.BinaryWriter( this.m_Stream );
    }
    private BinarySerializer( System.IO.Stream outputStream )
    {
      this.m_Stream = outputStream;
      this.m_bKeepStreamOpened = true;
      this.m_Writer = new System.IO.BinaryWriter( this.m_Stream );
    }

    public void Dispose()
    {
      // WriteStream relies on this early return, so its MemoryStream is still usable after the
      // using block.
      if ( m_bKeepStreamOpened == true )
        return;

      m_Writer.Close();
      m_Stream.Close();
    }

    public static void WriteFile( string fileName, string keyName, object obj )
    {
      try
      {
        using ( BinarySerializer deserializer = new BinarySerializer( fileName ) )
        {
          deserializer.Write( keyName, obj );
        }
      }
      catch ( SerializationException )
      {
        throw;
      }
      catch ( Exception exc )
      {
        ExceptionHandler( exc, fileName );
      }
    }

    public static void WriteFile( string fileName, string keyName, SerializeMethod serializeMethod )
    {
      try
      {
        using ( BinarySerializer deserializer = new BinarySerializer( fileName ) )
        {
          deserializer.Write( keyName, serializeMethod );
        }
      }
      catch ( SerializationException )
      {
        throw;
      }
      catch ( Exception exc )
      {
        ExceptionHandler( exc, fileName );
      }
    }

    public static System.IO.Stream WriteStream( string keyName, object obj )
    {
      // The stream outlives the serializer and is returned to the caller.
      MemoryStream stream = new MemoryStream();
      try
      {
        using ( BinarySerializer deserializer = new BinarySerializer( stream ) )
        {
          deserializer.Write( keyName, obj );
        }
      }
      catch ( SerializationException )
      {
        throw;
      }
      catch ( Exception exc )
      {
        ExceptionHandler( exc, string.Empty );
      }
      // Rewinds so the caller reads from the first byte written.
      stream.Seek( 0, System.IO.SeekOrigin.Begin );
      return stream;
    }

    /// <summary>
    /// The key name is ignored; the callback writes its values in sequence through this serializer.
    /// </summary>
    public override void Write( string keyName, SerializeMethod serializeMethod )
    {
      serializeMethod( this );
    }

    public override void Write( string keyName, Object obj )
    {
      // True means no payload follows, so a null object takes one byte.
      m_Writer.Write( obj == null );
      if ( obj == null )
        return;
      Type type = obj.GetType();

      // Tested before any type check, so every ISerialize implementation uses its own Serialize.
      if ( obj is ISerialize )
      {
        ISerialize ser = (ISerialize) obj;
        // The class version comes before the members so a reader knows which layout follows.
        this.m_Writer.Write( ser.ClassVersion );
        ser.Serialize( this );
      }
      else if ( type == typeof(string) )
        this.m_Writer.Write( (string)obj );
      else if ( type.IsEnum == true )
        this.m_Writer.Write( obj.ToString() );
      else if ( type == typeof(int) )
        this.m_Writer.Write( (int)obj );
      else if ( type == typeof(uint) )
        this.m_Writer.Write( (uint)obj );
      else if ( type == typeof(long) )
        this.m_Writer.Write( (long)obj );
      else if ( type == typeof(bool) )
        this.m_Writer.Write( (bool)obj );
      else if ( type == typeof(float) )
        this.m_Writer.Write( (float)obj );
      else if ( type == typeof(double) )
        this.m_Writer.Write( (double)obj );
      else if ( type == typeof(char) )
        this.m_Writer.Write( (char)obj );
      else if ( type == typeof(byte) )
        this.m_Writer.Write( (byte)obj );
      else if ( type == typeof(Size) )
      {
        Size size = (Size)obj;
        this.m_Writer.Write( size.Width );
        this.m_Writer.Write( size.Height );
      }
      else if ( type == typeof(Point) )
      {
        // Value types are written field by field; for example Point(3, 4) becomes the flag byte
        // and two 4-byte ints, nine bytes in all.
        Point point = (Point) obj;
        this.m_Writer.Write( point.X );
        this.m_Writer.Write( point.Y );
      }
      else if ( type == typeof(Rectangle) )
      {
        Rectangle rectangle = (Rectangle) obj;
        this.m_Writer.Write( rectangle.X );
        this.m_Writer.Write( rectangle.Y );
        this.m_Writer.Write( rectangle.Width );
        this.m_Writer.Write( rectangle.Height );
      }
      else if ( type == typeof(Font) )
      {
        // Style and Unit are written as enum names, then the character set as a byte and the
        // vertical flag as a bool, in this fixed order.
        Font font = (Font)obj;
        this.m_Writer.Write( font.Name );
        this.m_Writer.Write( font.Size );
        this.m_Writer.Write( font.Style.ToString() );
        this.m_Writer.Write( font.Unit.ToString() );
        this.m_Writer.Write( font.GdiCharSet );
        this.m_Writer.Write( font.GdiVerticalFont );
      }
      else if ( type == typeof(Guid) )
        this.m_Writer.Write( obj.ToString() );
      else if ( type == typeof(DateTime) )
        m_Writer.Write( ((DateTime)obj).ToBinary() );
      else
        throw new ToolkitException( this, Resources.SerializerObjectTypeNotSupportedException, type.Name );
    }

    public override void WriteCollection<Collection,T>( string keyName, Collection collection )
    {
      // Layout is null flag, Int32 count, then each element with its own null flag; a list of two
      // ints takes 1 + 4 + 2 × (1 + 4) = 15 bytes.
      this.m_Writer.Write( collection == null );
      if ( collection == null )
        return;
      this.m_Writer.Write( collection.Count );
      foreach ( T obj in collection )
        this.Write( string.Empty, (object)obj );
    }

    public override void WriteDictionary<Dictionary, TKey, TValue>( String keyName, Dictionary dictionary )
    {
      this.m_Writer.Write( dictionary == null );
      if ( dictionary == null )
        return;
      this.m_Writer.Write( dictionary.Count );
      // Each pair is wrapped in a ListEntry and written through Write.
      foreach ( KeyValuePair<TKey, TValue> keyValuePair in dictionary )
        this.Write( string.Empty, new ListEntry<TKey, TValue>( keyValuePair.Key, keyValuePair.Value ) );
    }

    /// <summary>
    /// Releasing the writer and stream is left to Dispose.
    /// </summary>
    public override void Close()
    {
    }
  }
}
