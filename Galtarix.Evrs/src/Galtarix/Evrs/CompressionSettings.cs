/*
 * Holds image-compression options as plain mutable state: twelve private fields with defaults and
 * one public property per field, each getter returning its field and each setter storing the given
 * value unchanged. Nothing here checks ranges or ties one option to another, so a fresh instance
 * carries the defaults below until a caller overwrites them.
 */
using System.Drawing.Imaging;

namespace Galtarix.Evrs
{
    public class CompressionSettings
    {
        private bool m_PictureDetection = true;
        /// <summary>
        /// The three integer levels start at 3 and accept any int, negative values included,
        /// because the setters do no clamping.
        /// </summary>
        private int m_PictureQuality = 3;
        private int m_BackgroundQuality = 3;
        private int m_Sensitivity = 3;
        private bool m_PdfA = false;
        private bool m_WhiteBalance = false;
        /// <summary>
        /// Fractional defaults; the setters store NaN or infinity as readily as any other double.
        /// </summary>
        private double m_Jbig2Quality = 0.82;
        private double m_Jbig2Weight = 1.0;
        private bool m_UseJp2ForPictures = false;
        private bool m_UseJp2ForLr = true;
        private bool m_UseJbig2 = true;
        /// <summary>
        /// MaskType starts at 1, with no limit on the values assigned to it later.
        /// </summary>
        private int m_MaskType = 1;

        public bool PictureDetection
        {
            get { return m_PictureDetection; }
            set { m_PictureDetection = value; }
        }

        public int PictureQuality
        {
            get { return m_PictureQuality; }
            set { m_PictureQuality = value; }
        }

        public int BackgroundQuality
        {
            get { return m_BackgroundQuality; }
            set { m_BackgroundQuality = value; }
        }

        public int Sensitivity
        {
            get { return m_Sensitivity; }
            set { m_Sensitivity = value; }
        }

        public bool PdfA
        {
            get { return m_PdfA; }
            set { m_PdfA = value; }
        }

        public bool WhiteBalance
        {
            get { return m_WhiteBalance; }
            set { m_WhiteBalance = value; }
        }

        public double Jbig2Quality
        {
            get { return m_Jbig2Quality; }
            set { m_Jbig2Quality = value; }
        }

        public double Jbig2Weight
        {
            get { return m_Jbig2Weight; }
            set { m_Jbig2Weight = value; }
        }

        public bool UseJp2ForPictures
        {
            get { return m_UseJp2ForPictures; }
            set { m_UseJp2ForPictures = value; }
        }

        public bool UseJp2ForLr
        {
            get { return m_UseJp2ForLr; }
            set { m_UseJp2ForLr = value; }
        }

        public bool UseJbig2
        {
            get { return m_UseJbig2; }
            set { m_UseJbig2 = value; }
        }

        public int MaskType
        {
            get { return m_MaskType; }
            set { m_MaskType = value; }
        }

    }
}
