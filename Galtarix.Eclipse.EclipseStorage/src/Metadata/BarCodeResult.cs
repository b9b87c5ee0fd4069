using System;
using Galtarix.Eclipse.Toolkit;

namespace Galtarix.Eclipse.EclipseStorage.Metadata
{
  /// <summary>
  /// Barcode result.
  /// </summary>
  public class BarCodeResult : ISerialize
  {
    //class version
    private const int ClsVersion = 2;
    /// <summary>
    /// Current class version.
    /// </summary>
    public int ClassVersion { get { return ClsVersion; } }


    private int m_FromBarCode;

    private BarcodeTypeFlags _barcodeType;


    /// <summary>
    /// Get barcode type.
    /// </summary>
    public int FromBarCode
    {
      get { return m_FromBarCode; }
    }

    /// <summary>
    /// Gets the value of barcode result
    /// </summary>
    public string Value
    {
      get { return m_Value; }
    }

    /// <summary>
    /// Type of barcode.
    /// </summary>
    public BarcodeTypeFlags BarcodeType
    {
      get { return this._barcodeType; }
    }



    /// <summary>
    /// Member variable for barcode result value.
    /// </summary>
    private string m_Value = string.Empty;


    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="fromBarCode"></param>
    /// <param name="value"></param>
    /// <param name="type"></param>
    public BarCodeResult(int fromBarCode, string value, BarcodeTypeFlags type)
    {
      m_FromBarCode = fromBarCode;
      m_Value = value;
      this._barcodeType = type;
    }

    /// <summary>
    /// Default construtor.
    /// </summary>
    public BarCodeResult()
    { }

    /// <summary>
    /// Serialize function.
    /// </summary>
    /// <param name="serializer"></param>
    public void Serialize(Serializer serializer)
    {
      // The field names and their order must match Deserialize. Adding a field needs a higher
      // ClsVersion and a version check when reading.
      serializer.Write("FromBarCode", this.m_FromBarCode);
      serializer.Write("Value", this.m_Value);
      serializer.Write("Type", this._barcodeType);
    }

    /// <summary>
    /// Deserialize function.
    /// </summary>
    /// <param name="deserializer"></param>
    /// <param name="classVersion"></param>
    public void Deserialize(Deserializer deserializer, int classVersion)
    {
      this.m_FromBarCode = deserializer.Read<System.Int32>("FromBarCode");
      this.m_Value = deserializer.Read<string>("Value");
      // Type was added in class version 2. Data from older versions keeps the default flags value.
      if (classVersion >= 2)
      {
        this._barcodeType = deserializer.Read<BarcodeTypeFlags>("Type");
      }
    }
  }
}
