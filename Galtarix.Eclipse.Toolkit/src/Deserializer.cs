/*
 * Base for readers: the typed helpers Read<T>, ReadList and ReadArray all route through the
 * abstract Read and ReadCollection that each format implements.
 */
using System;
using System.Collections.Generic;

namespace Galtarix.Eclipse.Toolkit
{
  public abstract class Deserializer
  {
    public delegate void DeserializeChildMethod( string keyName, DeserializeObjectMethod deserializeObjectMethod );
    public delegate void DeserializeMethod( Deserializer deserializer );
    public delegate object DeserializeObjectMethod( Type type );

    public abstract void Read( string keyName, DeserializeMethod deserializeMethod );
    public abstract object Read( string keyName, Type type );

    public T Read<T>( string keyName )
    {
      // The unboxing cast needs Read to return a boxed T or, for reference types, null.
      return (T)Read( keyName, typeof( T ) );
    }

    public List<T> ReadList<T>( string keyName )
    {
      return ReadCollection<List<T>, T>( keyName );
    }

    public T[] ReadArray<T>( string keyName )
    {
      List<T> list = ReadCollection<List<T>, T>( keyName );
      // A null collection stays null instead of becoming an empty array.
      return list != null ? list.ToArray() : null;
    }

    public abstract Collection ReadCollection<Collection,T>( string keyName )
        where Collection : class, ICollection<T>;

    public abstract Dictionary<TKey, TValue> ReadDictionary<Dictionary, TKey, TValue>( string keyName )
        where Dictionary : class, IDictionary<TKey, TValue>;

    protected static void ExceptionHandler( Exception exc, string fileName )
    {
      // Always throws, adding the file's full path; a null or empty name leaves the path empty, as
      // for stream input.
      string fullFileName = string.IsNullOrEmpty( fileName ) ? string.Empty : System.IO.Path.GetFullPath( fileName );
      throw new SerializationException( null, exc, Resources.DeserializationFailureException, fullFileName );
    }
  }
}
