/*
 * Holds the options for exporting scanned images, with defaults set in the field initializers.
 * EVRSUsage reads SupportOCR and SupportSuperCompression directly and passes the whole object to
 * Utilities.SetPDFSettings, SetOCRSettings and Utilities.Convert. Clone produces an independent
 * copy of every field, but the language entries themselves are shared.
 */
using Galtarix.VRS.UI.Common.IOCR;
using System;
using System.Collections.Generic;

namespace Galtarix.VRS.UI.Common.PDFSettings
{
    public class PDFExportSettings : ICloneable
    {
        #region Fields

        /// <summary>
        /// Off by default; in EVRSUsage, false marks every page to stay an image instead of being
        /// recognised.
        /// </summary>
        private bool m_SupportOCR;
        /// <summary>
        /// When true, EVRSUsage sends each exported piece through CompressPDF before appending or
        /// copying it.
        /// </summary>
        private bool m_SupportSuperCompression;
        /// <summary>
        /// Fast mode, snap-to-white and image-over-text start on, and picture detection starts off.
        /// </summary>
        private bool m_FastMode = true;
        private bool m_DetectPicture;
        private bool m_SnapToWhite = true;
        /// <summary>
        /// The quality defaults are 3, 3 and 5; the setters apply no range check, so any int is
        /// stored.
        /// </summary>
        private int m_TextQuality = 3;
        private int m_PictureQuality = 3;
        private int m_BackgroundQuality = 5;
        private bool m_ImageOverText = true;
        private ComplianceModeEnum m_PDFACompliance = ComplianceModeEnum.None;
        private PDFPictureCompressionFormat m_PictureFormat = PDFPictureCompressionFormat.JPEG;
        /// <summary>
        /// Null until assigned; no empty list is created by default.
        /// </summary>
        private List<LanguageSettings> m_SelectedLanguages;

        #endregion

        #region Properties

        public bool SupportOCR
        {
            get
            {
                return m_SupportOCR;
            }
            set
            {
                m_SupportOCR = value;
            }
        }

        public bool SupportSuperCompression
        {
            get
            {
                return m_SupportSuperCompression;
            }
            set
            {
                m_SupportSuperCompression = value;
            }
        }

        public List<LanguageSettings> SelectedLanguages
        {
            get
            {
                return m_SelectedLanguages;
            }
            // Stores the caller's list reference, so later changes to that list show through this
            // property.
            set
            {
                m_SelectedLanguages = value;
            }
        }

        public bool FastMode
        {
            get
            {
                return m_FastMode;
            }
            set
            {
                m_FastMode = value;
            }
        }

        public bool DetectPicture
        {
            get
            {
                return m_DetectPicture;
            }
            set
            {
                m_DetectPicture = value;
            }
        }

        public bool SnapToWhite
        {
            get
            {
                return m_SnapToWhite;
            }
            set
            {
                m_SnapToWhite = value;
            }
        }

        public int TextQuality
        {
            get
            {
                return m_TextQuality;
            }
            set
            {
                m_TextQuality = value;
            }
        }

        public int PictureQuality
        {
            get
            {
                return m_PictureQuality;
            }
            set
            {
                m_PictureQuality = value;
            }
        }

        public int BackgroundQuality
        {
            get
            {
                return m_BackgroundQuality;
            }
            set
            {
                m_BackgroundQuality = value;
            }
        }

        public bool ImageOverText
        {
            get
            {
                return m_ImageOverText;
            }
            set
            {
                m_ImageOverText = value;
            }
        }

        public ComplianceModeEnum PDFACompliance
        {
            get
            {
                return m_PDFACompliance;
            }
            set
            {
                m_PDFACompliance = value;
            }
        }

        public PDFPictureCompressionFormat PictureFormat
        {
            get
            {
                return m_PictureFormat;
            }
            set
            {
                m_PictureFormat = value;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Builds a new instance and copies every setting across. Any field added to this class
        /// must also be copied here, or the clone silently gets the field's default value.
        /// </summary>
        public object Clone()
        {
            PDFExportSettings cloneSettings = new PDFExportSettings();
            cloneSettings.SupportOCR = this.SupportOCR;
            cloneSettings.SupportSuperCompression = this.SupportSuperCompression;
            // The list itself is new, so adding or removing languages on the clone leaves the
            // original alone, but both lists hold the same LanguageSettings objects.
            if (this.SelectedLanguages != null)
            {
                cloneSettings.SelectedLanguages = new List<LanguageSettings>();
                foreach (LanguageSettings language in this.SelectedLanguages)
                {
                    cloneSettings.SelectedLanguages.Add(language);
                }
            }
            else
            {
                // A null language list stays null instead of becoming an empty list.
                cloneSettings.SelectedLanguages = null;
            }

            // The remaining settings are bools, ints and enums, so plain assignment yields
            // independent copies.
            cloneSettings.FastMode = this.FastMode;
            cloneSettings.DetectPicture = this.DetectPicture;
            cloneSettings.SnapToWhite = this.SnapToWhite;
            cloneSettings.TextQuality = this.TextQuality;
            cloneSettings.PictureQuality = this.PictureQuality;
            cloneSettings.BackgroundQuality = this.BackgroundQuality;
            cloneSettings.ImageOverText = this.ImageOverText;
            cloneSettings.PDFACompliance = this.PDFACompliance;
            cloneSettings.PictureFormat = this.PictureFormat;
            return cloneSettings;
        }

        #endregion
    }
}
