/*
 * Declares the COM contract for one release setup record. It exposes read-only facts about batch
 * and document classes, service pack version and file-name support. It also has settable values
 * such as name, start and end times, priority, image and text file paths, storage, connection and
 * login details, and the target table. Three collections of custom properties, links and index
 * fields are reached through it, and an Apply method takes no arguments.
 */
using System;
using System.Runtime.InteropServices;

namespace Galtarix.Eclipse.NORVOTIA.Adapter
{
  [Guid("00040001-BEF2-11CF-9EB0-00AA0017B76B")]
  [ComVisible(true)]
  public interface IReleaseSetupDataAdapter
  {
    string ProgID
    {
      get;
    }
    string Name 
    {
      get;
      set;
    }
    DateTime StartTime
    {
      get;
      set;
    }
    DateTime EndTime
    {
      get;
      set;
    }
    short Priority
    {
      get;
      set;
    }
    int ServicePackVersion
    {
      get;
    }
    string ImageFilePath
    {
      get;
      set;
    }
    int ImageType
    {
      get;
      set;
    }
    int StorageType
    {
      get;
      set;
    }
    string ConnectString
    {
      get;
      set;
    }
    string UserName
    {
      get;
      set;
    }
    string Password
    {
      get;
      set;
    }
    string TableName
    {
      get;
      set;
    }
    int BatchClassID
    {
      get;
    }
    string BatchClassName
    {
      get;
    }
    string BatchClassDescription
    {
      get;
    }
    bool BatchClassSupportsNonImageFiles
    {
      get;
    }
    int ExternalBatchClassID
    {
      get;
    }
    bool SkipFirstPage
    {
      get;
      set;
    }
    string RowSeparator
    {
      get;
    }
    bool ReleaseOriginalFileNames
    {
      get;
    }
    bool SupportOriginalFileNames
    {
      get;
    }
    int DocClassID
    {
      get;
    }
    string DocClassName
    {
      get;
    }
    bool TextFileEnabled
    {
      get;
    }
    string TextFilePath
    {
      get;
      set;
    }
    bool GaltarixPDFDocClassEnabled
    {
      get;
    }
    string GaltarixPDFPath
    {
      get;
      set;
    }
    /// <summary>
    /// Implemented in the shown code by PropertiesAdapter, which keys entries by property name;
    /// Links and IndexFields have matching classes keyed by destination and by a caller-given key.
    /// </summary>
    IPropertiesAdapter CustomProperties
    {
      get;
    }
    ILinksAdapter Links
    {
      get;
    }
    IIndexFieldsAdapter IndexFields
    {
      get;
    }
    IVariableInterfaceAdapter VariableInterface
    {
      get;
    }
    bool New
    {
      get;
      set;
    }
    void Apply();
  }
}
