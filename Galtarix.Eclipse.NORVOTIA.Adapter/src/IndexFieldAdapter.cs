/*
 * Holds one index field's values as a COM class that exposes only IIndexFieldAdapter, because
 * ClassInterfaceType.None generates no class interface. Name, Type and FieldID have public setters
 * for .NET callers. FieldTypeName simply returns Name.
 */
using System;
using System.Runtime.InteropServices;

namespace Galtarix.Eclipse.NORVOTIA.Adapter
{
  [ClassInterface(ClassInterfaceType.None)]
  [Guid("00040006-BEF2-11CF-9EB0-00AA0017B76B")]
  [ComVisible(true)]
  public class IndexFieldAdapter : IIndexFieldAdapter
  {
    /// <summary>
    /// A zero here means unset, and the getters report it as -1; for example, FieldTypeLength = 10
    /// reads back 10, while FieldTypeLength = 0 reads back -1.
    /// </summary>
    private short _length = 0;
    private short _precision = 0;
    private short _scale = 0;

    public IndexFieldAdapter()
    {
      // The private setters are used only here, so these four strings stay empty for the object's
      // whole life.
      FieldTypeDescription = string.Empty;
      TableName = string.Empty;
      FolderClassName = string.Empty;
      FolderIndexFieldName = string.Empty;
    }

    public string Name
    {
      get;
      set;
    }

    public short Type
    {
      get;
      set;
    }

    public int FieldID
    {
      get;
      set;
    }

    public string FieldTypeName
    {
      get { return Name; }
    }

    public string FieldTypeDescription
    {
      get;
      private set;
    }

    public short FieldTypeLength
    {
      get { return (_length == 0) ? (short)-1 : _length; }
      set { _length = value; }
    }

    public short FieldTypePrecision
    {
      get { return (_precision == 0) ? (short)-1 : _precision; }
      set { _precision = value; }
    }

    public short FieldTypeScale
    {
      get { return (_scale == 0) ? (short)-1 : _scale; }
      set { _scale = value; }
    }

    public string TableName
    {
      get;
      private set;
    }

    public string FolderClassName
    {
      get;
      private set;
    }

    public string FolderIndexFieldName
    {
      get;
      private set;
    }
  }
}
