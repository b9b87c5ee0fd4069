/*
 * Reads values back from an XML document whose root element must be SerializedRoot, with each
 * value stored in a child element named by its key. The m_Node field acts as a cursor. Each read
 * resolves key names relative to it, moves it down for nested content and restores it in a finally
 * block, so a callback or ISerialize.Deserialize sees its own element as the current node. Callers
 * start from the constructors or the static ReadFile and ReadStream helpers. The private
 * Read(XmlNode, Type) does the per-type work and recurses for composite types, collections and
 * ISerialize objects.
 */
using System;
using System.Drawing;
using System.IO;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;

namespace Galtarix.Eclipse.Toolkit
{
  public class TextDeserializer : Deserializer
  {
    private XmlDocument m_Document;
    private XmlNode m_Node;
    /// <summary>
    /// When false, the stored Class name is not compared with the requested type's name.
    /// </summary>
    private bool m_bVerifyClassMatch = true;
    /// <summary>
    /// Numbers are parsed with a fixed culture whose separators each constructor sets again, so
    /// parsing does not follow the machine's regional settings.
    /// </summary>
    private CultureInfo m_CultureInfo = new CultureInfo( "EN-US" );
    private string m_NumberDecimalSeparator = ".";
    private string m_NumberGroupSeparator = ",";

    /// <summary>
    /// Errors here become SerializationException directly; the public file constructors instead go
    /// through ExceptionHandler, which adds the full file path.
    /// </summary>
    private TextDeserializer( System.IO.Stream input, bool bVerifyClassMatch )
    {
      try
      {
        m_bVerifyClassMatch = bVerifyClassMatch;
        m_CultureInfo.NumberFormat.NumberDecimalSeparator = m_NumberDecimalSeparator;
        m_CultureInfo.NumberFormat.NumberGroupSeparator = m_NumberGroupSeparator;
        m_Document = new XmlDocument();
        // With no resolver, external DTDs or entities named in the document are not fetched.
        m_Document.XmlResolver = null;
        m_Document.Load( input );
        m_Node = m_Document.DocumentElement;
        // Any other root element is rejected, and the catch below wraps that ToolkitException.
        if ( m_Node.Name != "SerializedRoot" )
          throw new ToolkitException( this, Resources.UnexpectedDocumentElementReaderException, m_Node.Name, "SerializedRoot" );
      }
      catch ( Exception exception )
      {
        throw new SerializationException( this, exception, Resources.FailureReadingDataException );
      }
    }
    /// <summary>
    /// Unlike the stream constructor, this one leaves class-name verification at its default of
    /// true.
    /// </summary>
    private TextDeserializer( System.IO.TextReader textReader )
    {
      try
      {
        m_CultureInfo.NumberFormat.NumberDecimalSeparator = m_NumberDecimalSeparator;
        m_CultureInfo.NumberFormat.NumberGroupSeparator = m_NumberGroupSeparator;
        m_Document = new XmlDocument();
        m_Document.XmlResolver = null;
        m_Document.Load( textReader );
        m_Node = m_Document.DocumentElement;
        if ( m_Node.Name != "SerializedRoot" )
          throw new ToolkitException( this, Resources.UnexpectedDocumentElementReaderException, m_Node.Name, "SerializedRoot" );
      }
      catch ( Exception exception )
      {
        throw new SerializationException( this, exception, Resources.FailureReadingDataException );
      }
    }

    public TextDeserializer( string fileName )
    {
      try
      {
        m_CultureInfo.NumberFormat.NumberDecimalSeparator = m_NumberDecimalSeparator;
        m_CultureInfo.NumberFormat.NumberGroupSeparator = m_NumberGroupSeparator;
        m_Document = new XmlDocument();
        m_Document.XmlResolver = null;
        m_Document.Load( fileName );
        m_Node = m_Document.DocumentElement;
        if ( m_Node.Name != "SerializedRoot" )
          throw new ToolkitException( this, Resources.UnexpectedDocumentElementFileException, fileName, m_Node.Name, "SerializedRoot" );
      }
      catch ( Exception exception )
      {
        // ExceptionHandler always throws, so construction cannot finish after a failed load.
        ExceptionHandler( exception, fileName );
      }
    }

    public TextDeserializer( string fileName, bool bVerifyClassMatch )
    {
      try
      {
        m_bVerifyClassMatch = bVerifyClassMatch;
        m_CultureInfo.NumberFormat.NumberDecimalSeparator = m_NumberDecimalSeparator;
        m_CultureInfo.NumberFormat.NumberGroupSeparator = m_NumberGroupSeparator;
        m_Document = new XmlDocument();
        m_Document.XmlResolver = null;
        m_Document.Load( fileName );
        m_Node = m_Document.DocumentElement;
        if ( m_Node.Name != "SerializedRoot" )
          throw new ToolkitException( this, Resources.UnexpectedDocumentElementFileException, fileName, m_Node.Name, "SerializedRoot" );
      }
      catch ( Exception exception )
      {
        ExceptionHandler( exception, fileName );
      }
    }

    public static T ReadFile<T>( TextReader textReader, string keyName )
    {
      try
      {
        TextDeserializer deserializer = new TextDeserializer( textReader );
        return deserializer.Read<T>( keyName );
      }
      catch ( SerializationException )
      {
        // Rethrown unchanged so errors already wrapped by the constructor are not wrapped twice.
        throw;
      }
      catch ( Exception exception )
      {
        throw new SerializationException( null, exception, Resources.FailureReadingDataException );
      }
    }

    public static T ReadFile<T>( string fileName, string keyName )
    {
      try
      {
        TextDeserializer deserializer = new TextDeserializer( fileName );
        return deserializer.Read<T>( keyName );
      }
      catch ( SerializationException )
      {
        throw;
      }
      catch ( Exception exc )
      {
        ExceptionHandler( exc, fileName );
        // Never reached, because ExceptionHandler always throws; it only satisfies the compiler.
        return default( T );
      }
    }

    public static T ReadFile<T>( string fileName, string keyName, bool bVerifyClassMatch )
    {
      try
      {
        TextDeserializer deserializer = new TextDeserializer( fileName, bVerifyClassMatch );
        return deserializer.Read<T>( keyName );
      }
      catch ( SerializationException )
      {
        throw;
      }
      catch ( Exception exc )
      {
        ExceptionHandler( exc, fileName );
        return default( T );
      }
    }

    public static void ReadFile( string fileName, string keyName, DeserializeMethod deserializeMethod )
    {
      try
      {
        TextDeserializer deserializer = new TextDeserializer( fileName );
        deserializer.Read( keyName, deserializeMethod );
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

    /// <summary>
    /// Every failure, including a null stream, is caught and default(T) returned, so callers cannot
    /// tell bad data from a stored default.
    /// </summary>
    public static T ReadStream<T>( System.IO.Stream stream, string keyName, bool bVerifyClassMatch )
    {
      try
      {
        if ( stream == null )
          throw new ArgumentNullException( "stream" );

        TextDeserializer deserializer = new TextDeserializer( stream, bVerifyClassMatch );
        return deserializer.Read<T>( keyName );
      }
      catch ( Exception )
      {
        return default( T );
      }
    }

    public bool KeyNameExists( string keyName )
    {
      // The key is passed to SelectSingleNode, so it is an XPath expression relative to the
      // current node.
      return GetKeyNode( keyName ) != null;
    }

    public override void Read( string keyName, DeserializeMethod deserializeMethod )
    {
      // Throws if the key is absent; otherwise the callback runs with the key element as the
      // cursor, which is restored even when the callback throws.
      XmlNode keyNode = GetRequiredKeyNode( keyName );
      XmlNode savedNode = m_Node;
      try
      {
        m_Node = keyNode;
        deserializeMethod( this );
      }
      finally
      {
        m_Node = savedNode;
      }
    }

    public override object Read( string keyName, Type type )
    {
      return Read( GetRequiredKeyNode( keyName ), type );
    }

    /// <summary>
    /// Walks the current node's children in document order, giving the callback each element name
    /// and a function that reads that element as a given type, so keys can be handled by name.
    /// </summary>
    public void ReadChildren( DeserializeChildMethod deserializeChildMethod )
    {
      System.Collections.IEnumerator ienum = m_Node.ChildNodes.GetEnumerator();
      try
      {
        while ( ienum.MoveNext() == true )
        {
          XmlNode node = (XmlNode) ienum.Current;
          // node is declared inside the loop, so each lambda captures its own element, and
          // Read(node, type) saves and restores the cursor itself.
          deserializeChildMethod( node.Name, type => Read( node, type ) );
        }
      }
      finally
      {
        IDisposable d = ienum as IDisposable;
        if ( d != null )
          d.Dispose();
      }
    }

    /// <summary>
    /// Expects a Dictionary child whose text is "null" for a null dictionary, and an Items child
    /// holding I0, I1 and so on, each a ListEntry. The Dictionary type argument is not used to
    /// build the result.
    /// </summary>
    public override System.Collections.Generic.Dictionary<TKey, TValue> ReadDictionary<Dictionary, TKey, TValue>( string keyName )
    {
      XmlNode savedNode = m_Node;
      System.Collections.Generic.Dictionary<TKey, TValue> dictionary;
      try
      {
        m_Node = GetRequiredKeyNode( keyName );
        string s = Read<string>( "Dictionary" );
        if ( s == "null" )
        {
          return null;
        }

        m_Node = GetKeyNode( "Items" );
        System.Collections.Generic.Dictionary<TKey, TValue> result = new System.Collections.Generic.Dictionary<TKey, TValue>();
        int index = 0;
        foreach ( XmlNode node in m_Node.ChildNodes )
        {
          string keyNameCheck = "I" + index;
          // Items must be numbered from 0 without gaps: with children I0 and I2, the second fails
          // the check against I1 and reading throws.
          if ( node.Name != keyNameCheck )
            throw new ToolkitException( this, Resources.DeserializeUnexpectedIndexException, m_Node.Name, keyNameCheck );
          ListEntry<TKey, TValue> value = (ListEntry<TKey, TValue>) Read( node, typeof(ListEntry<TKey, TValue>) );
          // A repeated key makes Dictionary.Add throw ArgumentException.
          result.Add( value.Key, value.Value );
          ++index;
        }
        dictionary = result;
      }
      finally
      {
        m_Node = savedNode;
      }
      return dictionary;
    }

    public override Collection ReadCollection<Collection,T>( string keyName )
    {
      XmlNode savedNode = m_Node;
      try
      {
        // Same layout as dictionaries, with a Collection marker child in place of Dictionary.
        m_Node = GetRequiredKeyNode( keyName );
        string collectionTest = Read<string>( "Collection" );
        if ( collectionTest == "null" )
          return null;

        m_Node = GetKeyNode( "Items" );
        // Collection needs a public parameterless constructor for this call.
        Collection list = Activator.CreateInstance<Collection>();
        int index = 0;
        foreach ( XmlNode node in m_Node.ChildNodes )
        {
          string keyNameCheck = "I" + index;
          if ( node.Name != keyNameCheck )
            throw new ToolkitException( this, Resources.DeserializeUnexpectedIndexException, m_Node.Name, keyNameCheck );
          list.Add( (T)Read( node, typeof( T ) ) );
          ++index;
        }
        return list;
      }
      finally
      {
        m_Node = savedNode;
      }
    }

    private object Read( XmlNode node, Type type )
    {
      XmlNode savedNode = m_Node;
      try
      {
        // Nested reads such as Read<int>("Width") below resolve relative to this node.
        m_Node = node;
        if ( type == typeof( string ) )
          return node.InnerText;
        if ( type == typeof( int ) )
        {
          int n = 0;
          // Parse failures are silent: bad text yields 0 here, and 0, false or '\0' in the other
          // TryParse branches. NumberStyles.Any with the fixed culture accepts forms like "1,234",
          // giving 1234.
          Int32.TryParse( node.InnerText, NumberStyles.Any, m_CultureInfo, out n );
          return n;
        }
        if ( type == typeof( uint ) )
        {
          uint n = 0;
          UInt32.TryParse( node.InnerText, NumberStyles.Any, m_CultureInfo, out n );
          return n;
        }
        if ( type == typeof( long ) )
        {
          long n = 0;
          Int64.TryParse( node.InnerText, NumberStyles.Any, m_CultureInfo, out n );
          return n;
        }
        if ( type == typeof( bool ) )
        {
          bool b = false;
          Boolean.TryParse( node.InnerText, out b );
          return b;
        }
        // Enum.Parse matches names case-sensitively and throws for an unknown name.
        if ( type.IsEnum == true )
          return Enum.Parse( type, node.InnerText );
        if ( type == typeof( float ) )
        {
          float n = 0;
          Single.TryParse( node.InnerText, NumberStyles.Any, m_CultureInfo, out n );
          return n;
        }
        if ( type == typeof( double ) )
        {
          double n = 0;
          Double.TryParse( node.InnerText, NumberStyles.Any, m_CultureInfo, out n );
          return n;
        }
        if ( type == typeof( char ) )
        {
          // Char.TryParse needs exactly one character; text such as "ab" gives '\0'.
          char c = '\0';
          Char.TryParse( node.InnerText, out c );
          return c;
        }
        if ( type == typeof( byte ) )
        {
          byte n = 0;
          Byte.TryParse( node.InnerText, NumberStyles.Any, m_CultureInfo, out n );
          return n;
        }
        if ( type == typeof( Size ) )
          return new Size( Read<int>( "Width" ), Read<int>( "Height" ) );
        if ( type == typeof( Point ) )
          return new Point( Read<int>( "X" ), Read<int>( "Y" ) );
        // Rectangle is stored as nested Location and Size elements, read through the Point and
        // Size branches above.
        if ( type == typeof( Rectangle ) )
          return new Rectangle( Read<Point>( "Location" ), Read<Size>( "Size" ) );
        if ( type == typeof( Font ) )
        {
          // Each property comes from its own child element, and Style and Unit go through the enum
          // branch.
          Font font = new Font( Read<string>( "Name" ), Read<float>( "Size" ), Read<FontStyle>( "Style" ),
            Read<GraphicsUnit>( "Unit" ), Read<byte>( "GdiCharSet" ), Read<bool>( "GdiVerticalFont" ) );
          return font;
        }
        if ( type == typeof( Guid ) )
          return new Guid( node.InnerText );
        // Unlike the TryParse branches, malformed text here throws from long.Parse.
        if ( type == typeof( DateTime ) )
          return DateTime.FromBinary( long.Parse( node.InnerText ) );
        // Reached only for types not handled above; a child element named null marks a stored null
        // object.
        if ( GetKeyNode( "null" ) != null )
        {
          Read<string>( "null" );  // simply move to this key
          return null;
        }
        // For Nullable<T> the same element is read as T; a stored null has already returned above.
        if ( Serializer.IsNullableType( type ) == true )
        {
          Type argument = type.GetGenericArguments()[0];
          object obj = Read( node, argument );
          return obj;
        }
        if ( Array.IndexOf( type.GetInterfaces(), typeof( ISerialize ) ) >= 0 )
        {
          // Class holds the short type name, compared with type.Name only when verification is on.
          string className = Read<string>( "Class" );
          if ( className != type.Name && m_bVerifyClassMatch == true )
            throw new ToolkitException( this, Resources.ObjectIsWrongClassTypeException, className, type.Name );
          int dataVersion = Read<int>( "Version" );
          ISerialize serializable = (ISerialize) Activator.CreateInstance( type );
          // Data newer than the class is rejected; older data is accepted and its version passed
          // to Deserialize. For example, class version 2 reads data versions 1 and 2 but throws on
          // 3.
          if ( serializable.ClassVersion < dataVersion )
            throw new DeserializationVersionMismatchException( this, className, serializable.ClassVersion, dataVersion );
          // Deserialize sees Members as its cursor, so its own key lookups resolve inside it; the
          // finally block restores the caller's node.
          m_Node = GetRequiredKeyNode( "Members" );
          serializable.Deserialize( this, dataVersion );
          return serializable;
        }
        throw new ToolkitException( this, Resources.DeserializeObjectTypeNotSupportedException, type.Name );
      }
      finally
      {
        m_Node = savedNode;
      }
    }

    private XmlNode GetRequiredKeyNode( string keyName )
    {
      XmlNode keyNode = GetKeyNode( keyName );
      // The message names the missing key and the element searched.
      if ( keyNode == null )
        throw new ToolkitException( this, Resources.DeserializeCannotFindRequiredNodeException, keyName, m_Node.Name );
      return keyNode;
    }

    private XmlNode GetKeyNode( string keyName )
    {
      return m_Node.SelectSingleNode( keyName );
    }
  }

  /// <summary>
  /// Thrown when stored data carries a higher version than the class reports.
  /// </summary>
  public class DeserializationVersionMismatchException : ToolkitException
  {
    internal DeserializationVersionMismatchException( object sourceObject, string typeName, int classVersion, int dataVersion )
      : base( sourceObject, Resources.DeserializeDataVersionTooNewException, typeName, classVersion, dataVersion )
    {
    }
  }
}
