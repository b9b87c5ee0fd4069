using System;
using System.Collections.Generic;

namespace Galtarix.Eclipse.Toolkit
{
  /// <summary>
  /// Used to serialize Toolkit API objects to and from a persistent store.
  /// </summary>
  /// <seealso cref="Deserializer"/>
  public abstract class Serializer
  {
    #region Methods

    /// <summary>
    /// Writes data under a key name by invoking a serialize method.
    /// </summary>
    /// <param name="keyName">The name of the key to be written.</param>
    /// <param name="serializeMethod">The information to be written.</param>
    public abstract void Write(string keyName, SerializeMethod serializeMethod);
    /// <summary>
    /// Writes a serialized object.
    /// </summary>
    /// <param name="keyName">The name of the object.</param>
    /// <param name="obj">The object to be written.</param>
    public abstract void Write(string keyName, object obj);
    /// <summary>
    /// Writes a dictionary collection.
    /// </summary>
    /// <param name="keyName">The name of the collection.</param>
    /// <param name="dictionary">The dictionary to be written.</param>
    public abstract void WriteDictionary<Dictionary, TKey, TValue>(string keyName, Dictionary dictionary)
      where Dictionary : class, IDictionary<TKey, TValue>;
    /// <summary>
    /// Writes a collection of objects.
    /// </summary>
    /// <param name="keyName">The name of the objects.</param>
    /// <param name="collection">The collection to be written.</param>
    public abstract void WriteCollection<Collection, T>(string keyName, Collection collection) where Collection : class, ICollection<T>;
    /// <summary>
    /// Writes a list of objects.
    /// </summary>
    /// <param name="keyName">The name of the objects.</param>
    /// <param name="list">The list to be written.</param>
    public void WriteList<T>(string keyName, List<T> list)
    {
      // A list is written as a collection of its element type.
      WriteCollection<List<T>, T>(keyName, list);
    }
    /// <summary>
    /// Writes an array of objects.
    /// </summary>
    /// <param name="keyName">The name of the objects.</param>
    /// <param name="array">The array to be written.</param>
    public void WriteArray<T>(string keyName, T[] array)
    {
      // An array is written through the same collection path as a list.
      WriteCollection<T[], T>(keyName, array);
    }
    /// <summary>
    /// Closes serialization process.
    /// </summary>
    public abstract void Close();
    #endregion

    #region Helpers

    /// <summary>
    /// This never returns normally. The original exception is always wrapped with the full path of
    /// the file, which is empty when there is no file name.
    /// </summary>
    protected static void ExceptionHandler(Exception exc, string fileName)
    {
      //Make the file name fully qualified
      string name = (string.IsNullOrEmpty(fileName) ? string.Empty : System.IO.Path.GetFullPath(fileName));
      //Throw the exception
      throw new SerializationException(null, exc, Resources.SerializationFailureException, name);
    }

    public static bool IsNullableType(Type type)
    {
      // This is true only for the closed Nullable<T> types. For example, int? gives true and int
      // gives false.
      return (type.IsGenericType && type.GetGenericTypeDefinition().Equals(typeof(Nullable<>)));
    }

    public static bool IsISerialize(Type type)
    {
      // This is true when the type implements ISerialize. An interface type tested by itself gives
      // false.
      return (0 <= Array.IndexOf(type.GetInterfaces(), typeof(ISerialize)));
    }
    #endregion

    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="Serializer"/> class.
    /// </summary>
    protected Serializer() { }
    #endregion

    #region Nested Types

    /// <summary>
    /// A delegate invoked to serialize an object.
    /// </summary>
    /// <param name="serializer">The serialize for a type.</param>
    public delegate void SerializeMethod(Serializer serializer);
    #endregion
  }
}
