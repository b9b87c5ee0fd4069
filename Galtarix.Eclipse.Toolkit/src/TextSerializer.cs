using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Xml;

namespace Galtarix.Eclipse.Toolkit
{
  /// <summary>
  /// Serializes an object to a stream in XML format.
  /// </summary>
  public class TextSerializer : Serializer, IDisposable
  {
    #region Fields

    private string m_FileName = string.Empty;
    private bool m_Opened = false;
    private XmlDocument m_Document = null;
    private XmlNode m_Node = null;
    private Stream m_OutputStream = null;
    /// <summary>
    /// A fixed en-US culture with "." and "," separators keeps numbers the same on every machine.
    /// For example, 1.5 is always written as "1.5".
    /// </summary>
    private System.Globalization.CultureInfo m_CultureInfo = new System.Globalization.CultureInfo("EN-US");
    private string m_NumberDecimalSeparator = ".";
    private string m_NumberGroupSeparator = ",";
    #endregion

    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="TextSerializer"/> class.
    /// </summary>
    /// <param name="fileName">The name of the file to be serialized.</param>
    public TextSerializer(string fileName)
    {
      m_FileName = fileName;
      Initialize();
    }
    /// <summary>
    /// Initializes a new instance of the <see cref="TextSerializer"/> class.
    /// </summary>
    /// <param name="output">The data stream of the file to be serialized.</param>
    public TextSerializer(Stream output)
    {
      m_OutputStream = output;
      Initialize();
    }
    /// <summary>
    /// Initializes the text serializer.
    /// </summary>
    private void Initialize()
    {
      try
      {
        m_CultureInfo.NumberFormat.NumberDecimalSeparator = m_NumberDecimalSeparator;
        m_CultureInfo.NumberFormat.NumberGroupSeparator = m_NumberGroupSeparator;
        // Marked as opened first, so Close can save even a partly built document.
        m_Opened = true;
        //Create the document root
        m_Document = new XmlDocument();
        //<?xml version="1.0" encoding="utf-8"?>
        m_Document.AppendChild(m_Document.CreateXmlDeclaration("1.0", "utf-8", null));
        //<SerializedRoot>
        m_Document.AppendChild(m_Document.CreateElement("SerializedRoot"));
        // All writes start below the root element, so the saved document is SerializedRoot
        // followed by the key nodes.
        m_Node = m_Document.DocumentElement;
      }
      catch (Exception exc)
      {
        ExceptionHandler(exc, m_FileName);
      }
    }
    /// <summary>
    /// Writes the contents of a stream.
    /// </summary>
    /// <param name="keyName">The section on which to write.</param>
    /// <param name="obj">The object to be written.</param>
    /// <returns>The stream.</returns>
    public static Stream WriteStream(string keyName, object obj)
    {
      MemoryStream stream = new MemoryStream();
      try
      {
        // Disposing calls Close, which writes the XML into the stream but leaves the stream open.
        using (TextSerializer serializer = new TextSerializer(stream))
        {
          serializer.Write(keyName, obj);
        }
      }
      catch (SerializationException)
      {
        // SerializationException is thrown again as it is, so it is not wrapped a second time.
        throw;
      }
      catch (Exception exc)
      {
        ExceptionHandler(exc, string.Empty);
      }
      // The caller reads the stream from the start. The stream is never disposed here.
      stream.Seek(0, SeekOrigin.Begin); //Rewind the stream before returning
      return stream;
    }
    /// <summary>
    /// Writes the contents of a data file.
    /// </summary>
    /// <param name="fileName">The file to be written.</param>
    /// <param name="keyName">The section on which to write on the data.</param>
    /// <param name="obj">The object to be written.</param>
    public static void WriteFile(string fileName, string keyName, object obj)
    {
      try
      {
        using (TextSerializer serializer = new TextSerializer(fileName))
        {
          serializer.Write(keyName, obj);
        }
      }
      catch (SerializationException)
      {
        throw;
      }
      catch (Exception exc)
      {
        ExceptionHandler(exc, fileName);
      }
    }
    /// <summary>
    /// This function is intended to be used when serializing complex types 
    /// which are not already implemented as ISerialize types. 
    /// For example, you can use it to serialize enum types or structs.
    /// </summary>
    /// <param name="fileName">The name of the file into which to the write the data.</param>
    /// <param name="keyName">The section where the data is to be written.</param>
    /// <param name="serializeMethod">The information to be written, written in a delegate.</param>
    public static void WriteFile(string fileName, string keyName, SerializeMethod serializeMethod)
    {
      try
      {
        using (TextSerializer serializer = new TextSerializer(fileName))
        {
          serializer.Write(keyName, serializeMethod);
        }
      }
      catch (SerializationException)
      {
        throw;
      }
      catch (Exception exc)
      {
        ExceptionHandler(exc, fileName);
      }
    }
    #endregion

    #region IDisposable members

    /// <summary>
    /// Releases all resources used by this <see cref="TextSerializer"/>.
    /// </summary>
    public void Dispose()
    {
      Close();
    }
    #endregion

    #region Methods

    /// <summary>
    /// Closes the open streams or files.
    /// </summary>
    public override void Close()
    {
      //Close the file
      try
      {
        // A second Close, including Dispose after Close, throws, and that exception is wrapped as
        // a SerializationException.
        if (!m_Opened)
        {
          throw new ToolkitException(this, Resources.SerializerCloseUnopenedException);
        }
        //Even though saving to an output stream does not
        //actually close the stream, stream clean up is in
        //the responsibility of user of this serializer.
        if (m_OutputStream != null)
        {
          m_Document.Save(m_OutputStream);
        }
        else
        {
          m_Document.Save(m_FileName);
        }

        // The state is cleared only after a successful save. If the save fails, the serializer
        // still counts as open.
        m_Opened = false;
        m_Document = null;
        m_Node = null;
      }
      catch (Exception exc)
      {
        ExceptionHandler(exc, m_FileName);
      }
    }
    /// <summary>
    /// Writes an object to a serialized XML.
    /// </summary>
    /// <param name="keyName">The name of the object to serialize.</param>
    /// <param name="serializeMethod">The serialize method to invoke.</param>
    public override void Write(string keyName, SerializeMethod serializeMethod)
    {
      // The current node is saved and then restored in the finally block, so nested writes land
      // back under their parent node.
      XmlNode node = m_Node;

      try
      {
        //Add a node for the key
        m_Node = AppendKeyNode(keyName);
        //Invoke the serializer
        serializeMethod(this);
      }
      finally
      {
        //Reset the current node
        m_Node = node;
      }
    }
    /// <summary>
    /// Formats any type of otject as an XmlNode, then saves it..
    /// </summary>
    /// <param name="keyName">The name of the object to serialize.</param>
    /// <param name="obj">The object to serialize.</param>
    public override void Write(string keyName, object obj)
    {
      XmlNode node = m_Node;

      try
      {
        //Add a node for the key
        m_Node = AppendKeyNode(keyName);
        if (obj == null)
        {
          // Null is written as an empty child element named "null" under the key.
          Write("null", string.Empty);
          return;
        }
        //Handle well known types
        Type type = obj.GetType();
        // These types are written with ToString, which does not use the fixed culture. Numbers
        // below do use it.
        if ((type == typeof(string)) || (type == typeof(bool)) || (type.IsEnum) || (type == typeof(char)) || (type == typeof(Guid)))
        {
          m_Node.AppendChild(m_Document.CreateTextNode(obj.ToString()));
          return;
        }
        if (type == typeof(int))
        {
          m_Node.AppendChild(m_Document.CreateTextNode(((int)obj).ToString(m_CultureInfo)));
          return;
        }
        if (type == typeof(uint))
        {
          m_Node.AppendChild(m_Document.CreateTextNode(((uint)obj).ToString(m_CultureInfo)));
          return;
        }
        if (type == typeof(long))
        {
          m_Node.AppendChild(m_Document.CreateTextNode(((long)obj).ToString(m_CultureInfo)));
          return;
        }
        if (type == typeof(float))
        {
          m_Node.AppendChild(m_Document.CreateTextNode(((float)obj).ToString(m_CultureInfo)));
          return;
        }
        if (type == typeof(double))
        {
          m_Node.AppendChild(m_Document.CreateTextNode(((double)obj).ToString(m_CultureInfo)));
          return;
        }
        if (type == typeof(byte))
        {
          m_Node.AppendChild(m_Document.CreateTextNode(((byte)obj).ToString(m_CultureInfo)));
          return;
        }
        if (type == typeof(DateTime))
        {
          // DateTime is written as the 64-bit value from ToBinary, which keeps the Kind.
          m_Node.AppendChild(m_Document.CreateTextNode(((DateTime)obj).ToBinary().ToString()));
          return;
        }
        if (type == typeof(Size))
        {
          Size size = (Size)obj;
          Write("Width", size.Width);
          Write("Height", size.Height);
          return;
        }
        if (type == typeof(Point))
        {
          Point point = (Point)obj;
          Write("X", point.X);
          Write("Y", point.Y);
          return;
        }
        if (type == typeof(Rectangle))
        {
          Rectangle rectangle = (Rectangle)obj;
          Write("Location", rectangle.Location);
          Write("Size", rectangle.Size);
          return;
        }
        if (type == typeof(Font))
        {
          Font font = (Font)obj;
          Write("Bold", font.Bold);
          Write("Italic", font.Italic);
          Write("Name", font.Name);
          Write("Size", font.Size);
          Write("Unit", font.Unit);
          Write("Style", font.Style);
          Write("GdiCharSet", font.GdiCharSet);
          Write("GdiVerticalFont", font.GdiVerticalFont);
          return;
        }
        // ISerialize objects are written with their class name, version and a Members node. Types
        // that are not handled here throw.
        if ((type == typeof(ISerialize)) || (0 <= Array.IndexOf(type.GetInterfaces(), typeof(ISerialize))))
        {
          ISerialize serialize = obj as ISerialize;
          if (serialize != null)
          {
            Write("Class", type.Name);
            Write("Version", serialize.ClassVersion);
            // Members is nested under the key node, and the finally block restores the caller's
            // node.
            m_Node = AppendKeyNode("Members");
            serialize.Serialize(this);
            return;
          }
        }
        else
        {
          throw new ToolkitException(this, Resources.SerializerObjectTypeNotSupportedException, type.Name);
        }
      }
      finally
      {
        //Reset the current node
        m_Node = node;
      }
    }
    /// <summary>
    /// Serializes a dictionary collection to an XML.
    /// </summary>
    /// <param name="keyName">The type of object to serialize.</param>
    /// <param name="dictionary">The dictionary to serialize.</param>
    public override void WriteDictionary<Dictionary, TKey, TValue>(string keyName, Dictionary dictionary)
    {
      XmlNode node = m_Node;

      try
      {
        //Add a node for the key
        m_Node = AppendKeyNode(keyName);
        if (dictionary == null)
        {
          Write("Dictionary", "null");
          return;
        }
        // Only the short type name is written, without the generic arguments.
        Write("Dictionary", typeof(Dictionary).Name);
        //Store the dictionary in some 'Items'
        m_Node = AppendKeyNode("Items");
        int index = 0;
        foreach (KeyValuePair<TKey, TValue> entry in dictionary)
        {
          // Entries are named I0, I1 and so on, in the dictionary's enumeration order, and each is
          // written as a ListEntry.
          Write("I" + index.ToString(), new ListEntry<TKey, TValue>(entry.Key, entry.Value));
          ++index;
        }
      }
      finally
      {
        //Reset the current node
        m_Node = node;
      }
    }
    /// <summary>
    /// Serializes an ICollection to an XML.
    /// </summary>
    /// <param name="keyName">The type of object to serialize.</param>
    /// <param name="collection">The ICollection to serialize.</param>
    public override void WriteCollection<Collection, T>(string keyName, Collection collection)
    {
      XmlNode node = m_Node;

      try
      {
        //Add a node for the key
        m_Node = AppendKeyNode(keyName);
        if (collection == null)
        {
          Write("Collection", "null");
          return;
        }
        Write("Collection", typeof(Collection).Name);
        //Store the collection in some 'Items'
        m_Node = AppendKeyNode("Items");
        int index = 0;
        foreach (T item in collection)
        {
          // Items are named I0, I1 and so on, in enumeration order.
          Write("I" + index.ToString(), item);
          ++index;
        }
      }
      finally
      {
        //Reset the current node
        m_Node = node;
      }
    }
    /// <summary>
    /// Writes an XmlNode to a serialized XML.
    /// </summary>
    /// <param name="keyName">The name of the XmlNode to write.</param>
    /// <returns>The new XmlNode.</returns>
    private XmlNode AppendKeyNode(string keyName)
    {
      // The key name must be a valid XML element name, or CreateElement throws.
      return m_Node.AppendChild(m_Document.CreateElement(keyName));
    }
    #endregion
  }
}
