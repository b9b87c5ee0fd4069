/*
 * Stores the value given for one index field of a document, together with the page, selected area,
 * OCR zone, confidence and error shown for it, and round-trips it through the toolkit serializer.
 * Fields are read back according to the stored class version, with fixed defaults for fields the
 * data is too old to contain.
 */
using System;
using System.Drawing;
using Galtarix.Eclipse.Toolkit;


namespace Galtarix.Eclipse.EclipseStorage.Metadata
{
    public class IndexValueData : ISerialize
    {
        public Guid Id
        {
            get { return m_Id; }
        }
        
        public string Value
        {
            get { return m_Value;  }
            // AutoIndexed follows each assignment: any non-null value sets it false and null sets
            // it true. Deserialize writes the field directly, so the stored flag is kept as read.
            set { m_Value = value; m_AutoIndexed = m_Value == null; }
        }

        public string ErrorMessage
        {
            get { return m_ErrorMessage; }
            set { m_ErrorMessage = value; }
        }

        public int ViewingPage
        {
            get { return m_ViewingPage; }
            set { m_ViewingPage = value; }
        }

        public Rectangle SelectedArea
        {
            get { return m_SelectedArea; }
            set { m_SelectedArea = value; }
        }

        public OCRZoneInfo ZoneInfo
        {
            get { return m_ZoneInfo; }
            set { m_ZoneInfo = value; }
        }

        public bool AutoIndexed
        {
            get { return m_AutoIndexed; }
        }

        public int Confidence
        {
            get { return m_Confidence; }
            set { m_Confidence = value; }
        }

        public IndexValueData(Guid id )
        {
            m_Id = id;
        }
  
        public IndexValueData Clone() {
            // MemberwiseClone shares reference fields, so ZoneInfo is replaced by its own Clone to
            // keep edits on the copy's zone from reaching the original.
            IndexValueData result = MemberwiseClone() as IndexValueData;
            if (result != null && this.ZoneInfo != null) {
                result.ZoneInfo = this.ZoneInfo.Clone();
            }
            return result;
        }

        public IndexValueData()
        {
        }

        #region ISerialize Members

        public void Serialize(Serializer serializer)
        {
            serializer.Write( "Id", m_Id );
            serializer.Write( "Value", m_Value );
            serializer.Write( "ViewingPage", m_ViewingPage );
            serializer.Write( "SelectedArea", m_SelectedArea );
            serializer.Write( "ZoneInfo", m_ZoneInfo);
            serializer.Write("AutoIndexed", m_AutoIndexed);
            serializer.Write("Confidence", m_Confidence);
            serializer.Write( "IsOdbc", m_IsOdbc );
            serializer.Write( "ErrorMessage", m_ErrorMessage );
        }

        public int ClassVersion
        {
            get { return 6; }
        }

        /// <summary>
        /// Example: version 3 data reads ZoneInfo and AutoIndexed from the stream but gets
        /// Confidence 100, IsOdbc false and a null ErrorMessage; version 1 data also gets a new
        /// OCRZoneInfo and AutoIndexed false, unlike the true a new instance starts with.
        /// </summary>
        public void Deserialize( Deserializer deserializer, int classVersion )
        {
            m_Id = deserializer.Read<Guid>("Id");
            m_Value = deserializer.Read<string>("Value");
            m_ViewingPage = deserializer.Read<int>("ViewingPage");
            m_SelectedArea = deserializer.Read<Rectangle>("SelectedArea");
            m_ZoneInfo = classVersion >= 2 ? deserializer.Read<OCRZoneInfo>( "ZoneInfo" ) : new OCRZoneInfo();
            m_AutoIndexed = classVersion >= 3 ? deserializer.Read<bool>("AutoIndexed") : false;
            m_Confidence = classVersion >= 4 ? deserializer.Read<int>("Confidence") : 100;
            m_IsOdbc = classVersion >= 5 ? deserializer.Read<bool>( "IsOdbc" ) : false;
            m_ErrorMessage = classVersion >= 6 ? deserializer.Read<string>( "ErrorMessage" ) : null;
        }
        #endregion

        #region Members

        private Guid m_Id = Guid.Empty;
        private string m_Value;
        private string m_ErrorMessage;
        private int m_ViewingPage;
        private Rectangle m_SelectedArea = Rectangle.Empty;
        private OCRZoneInfo m_ZoneInfo = new OCRZoneInfo();
        /// <summary>
        /// Starts true, so an entry whose Value was never assigned counts as auto-indexed.
        /// </summary>
        private bool m_AutoIndexed = true;
        private int m_Confidence = 100;
        private bool m_IsOdbc = false;

        public bool IsOdbc {
            get { return m_IsOdbc; }
            set { m_IsOdbc = value; }
        }
        #endregion

    }
}
