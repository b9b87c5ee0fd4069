/*
 * Declares the read-only COM contract for one index field. It covers the field's name, type code,
 * numeric ID, type name and description, length, precision and scale, and the table and folder
 * names tied to it.
 */
using System;
using System.Runtime.InteropServices;

namespace Galtarix.Eclipse.NORVOTIA.Adapter
{
  [Guid("00040005-BEF2-11CF-9EB0-00AA0017B76B")]
  [ComVisible(true)]
  public interface IIndexFieldAdapter
  {
    string Name
    {
      get;
    }
    short Type
    {
      get;
    }
    int FieldID
    {
      get;
    }
    string FieldTypeName
    {
      get;
    }
    string FieldTypeDescription
    {
      get;
    }
    short FieldTypeLength
    {
      get;
    }
    short FieldTypePrecision
    {
      get;
    }
    short FieldTypeScale
    {
      get;
    }
    string TableName
    {
      get;
    }
    string FolderClassName
    {
      get;
    }
    string FolderIndexFieldName
    {
      get;
    }
  }
}
