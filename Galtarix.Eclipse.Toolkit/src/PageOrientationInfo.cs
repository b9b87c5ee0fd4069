using Galtarix.Eclipse.Toolkit.Controllers;
using System.Security.Cryptography;
using System.Security.Policy;
using System.Windows.Forms;

namespace Galtarix.Eclipse.Toolkit
{
    /// <summary>
    /// Paper and content orientation of a page
    /// </summary>
    public struct PageOrientationInfo : ISerialize
    {
        /// <summary>
        /// Paper orientation value
        /// </summary>
        public ScannerSetting.PaperOrientation PaperOrientation;

        /// <summary>
        /// Content orientation value
        /// </summary>
        public Orientation ContentOrientation;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="paperOrientation">Paper orientation</param>
        /// <param name="contentOrientation">Content orientation</param>
        public PageOrientationInfo(ScannerSetting.PaperOrientation paperOrientation, Orientation contentOrientation)
        {
            PaperOrientation = paperOrientation;
            ContentOrientation = contentOrientation;
        }

        /// <summary>
        /// Equals
        /// </summary>
        /// <param name="obj">object to compare</param>
        /// <returns>true if equal, false otherwise</returns>
        public override bool Equals(object obj)
        {
            // A null or non-PageOrientationInfo argument makes this cast throw instead of
            // returning false.
            PageOrientationInfo o = (PageOrientationInfo)obj;
            return (PaperOrientation == o.PaperOrientation) && (ContentOrientation == o.ContentOrientation);
        }

        /// <summary>
        /// Get hash code
        /// </summary>
        /// <returns>hash code</returns>
        public override int GetHashCode()
        {
            // Equal values are not guaranteed the same hash code here, so hashed collections may
            // not find an equal key.
            return base.GetHashCode();
        }

        #region ISerialize Members

        /// <summary>
        /// Class version
        /// </summary>
        public int ClassVersion
        {
            // Raise this when the written fields change so Deserialize can tell older data apart
            // by classVersion.
            get { return 1; }
        }

        /// <summary>
        /// Serialize
        /// </summary>
        /// <param name="serializer">serializer</param>
        public void Serialize(Serializer serializer)
        {
            // Deserialize reads these same keys, so renaming a key here requires the matching
            // change there.
            serializer.Write("PaperOrientation", PaperOrientation);
            serializer.Write("ContentOrientation", ContentOrientation);
		}

        /// <summary>
        /// Deserialize
        /// </summary>
        /// <param name="deserializer">deserializer</param>
        /// <param name="classVersion">class version</param>
        public void Deserialize(Deserializer deserializer, int classVersion)
        {
            // classVersion is not consulted; both fields are always read as written by version 1.
            PaperOrientation = deserializer.Read<ScannerSetting.PaperOrientation>("PaperOrientation");
            ContentOrientation = deserializer.Read<Orientation>("ContentOrientation");
		}

        #endregion
    }
}
