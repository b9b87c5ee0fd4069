/*
 * Writes comma-separated index files. CreateIndex writes one file per document. In batch mode
 * StartIndex, AppendIndex for each document, and EndIndex add documents to one file. FileProcess
 * does the writing, using the delimiter, the quoting flag and an Encoding built from the settings'
 * EncodingType. Before every write or sample, EnforceCSVSettings sets the delimiter to a comma and
 * turns quoting off, so stored values for those two never reach the output. Setup reads only the
 * encoding number, and no setup form is shown.
 */
using System;
using Galtarix.Eclipse.Base;
using System.Collections.Generic;
using System.Web;
using Galtarix.VRS.UI.Common.BasicExporters.Settings;
using System.IO;
using Galtarix.VRS.UI.Common.Tools;
using Galtarix.VRS.UI.Common.BasicExporters.UI;
using System.Windows.Forms;
using Galtarix.VRS.UI.Common.BasicExporters.Utilities;
using System.Text;
using Galtarix.VRS.UI.Common.BasicExporters.Properties;

namespace Galtarix.VRS.UI.Common.BasicExporters.IndexGenerators
{
    public class BasicCSVIndexGenerator : IBatchIndexGenerator, IDocumentIndexGenerator
    {
        private static readonly Guid m_Id = new Guid("{56A301B6-C5BF-4b3d-9FA8-4303027A7633}");

        private ReleaseMode m_WorkingMode;
        /// <summary>
        /// Release data saved by the latest StartIndex; AppendIndex takes no release data of its
        /// own and passes this on.
        /// </summary>
        private IDictionary<string, string> m_ReleaseData;

        private BasicIndexGeneratorSettings m_Settings = new BasicIndexGeneratorSettings();

        #region IExporter Members

        public Guid Id
        {
            get { return m_Id; }
        }

        /// <summary>
        /// Имя экспортера
        /// </summary>
        public string Name
        {
            get
            {
                return Resources.Name_CSV;
            }
        }

        public string Description
        {
            get
            {
                return Resources.Description_CSV;
            }
        }

        public string DefaultExtension
        {
            get
            {
                return Resources.DefaultExtension_CSV;
            }
        }

        #region Сериализация настроек

        public void SerializeSettings(Stream output)
        {
            Serialization.Write(output, m_Settings);
        }

        public void DeserializeSettings(Stream input)
        {
            try
            {
                // An unreadable stream and a null result from Read both fall back to default
                // settings, so loading never throws.
                m_Settings = Serialization.Read<BasicIndexGeneratorSettings>(input) ?? new BasicIndexGeneratorSettings();
            }
            catch
            {
                m_Settings = new BasicIndexGeneratorSettings();
            }
        }

        #endregion

        #endregion

        #region IIndexGenerator Members

        public void Setup(IDictionary<string, string> releaseData)
        {
            // Without this key, the encoding stays at whatever the settings already hold: a
            // deserialized value or the default.
            if (releaseData.ContainsKey("IndexGenerator_Settings_EndcodingType"))
                m_Settings.EncodingType = Convert.ToInt32(releaseData["IndexGenerator_Settings_EndcodingType"]);
        }

        public bool IsCustomizable
        {
            get
            {
                return false;
            }
        }

        public ReleaseMode WorkingMode
        {
            get { return m_WorkingMode; }
            set { m_WorkingMode = value; }
        }

        #endregion

        #region IBatchIndexGenerator Members

        /// <summary>
        /// Возвращает, true, если генератор поддерживает текущий режим вывода
        /// </summary>
        public bool IsSupported(Galtarix.Eclipse.Base.ReleaseMode mode)
        {
            return true;
        }

        public object StartIndex(IBatch batch, IDictionary<string, string> releaseData, string outputFileName)
        {
            // Batch calls come in order: StartIndex saves the release data, AppendIndex runs once
            // per document, and EndIndex does nothing. The handle is always null.
            m_ReleaseData = releaseData;
            return null;
        }

        public void AppendIndex(IDocument document, string outputFileName)
        {
           EnforceCSVSettings();

           // Encoding.GetEncoding treats EncodingType as a code page number and throws if no
           // encoding has that number.
           FileProcess.AppendCommonDocumentIndex(document, m_Settings.Delimiter, m_Settings.IsDoubleQuoted, Encoding.GetEncoding(m_Settings.EncodingType), WorkingMode, outputFileName, m_ReleaseData);
        }

        public void EndIndex(object handle, ReleaseResult result, string outputFileName)
        { }

        void IBatchIndexGenerator.SerializeSample(IDictionary<string, string> releaseData, Stream output)
        {
            // With a null output stream the sample is skipped quietly and no exception is raised.
            if(null == output)
                return;

            EnforceCSVSettings();

            // Passes true here and false in the document variant; that flag is the only difference
            // between the two samples.
            FileProcess.BuildCommonSampleDocumentIndex(releaseData, m_Settings, WorkingMode, output, true);
        }

        #endregion

        #region IDocumentIndexGenerator Members

        public void CreateIndex(IDocument document, IDictionary<string, string> releaseData, string outputFileName)
        {
            EnforceCSVSettings();
            FileProcess.CreateCommonDocumentIndex(document, m_Settings.Delimiter, m_Settings.IsDoubleQuoted, Encoding.GetEncoding(m_Settings.EncodingType), WorkingMode, outputFileName, releaseData);
        }

        void IDocumentIndexGenerator.SerializeSample(IDictionary<string, string> releaseData, Stream output)
        {
            if (null == output)
                return;

            EnforceCSVSettings();

            FileProcess.BuildCommonSampleDocumentIndex(releaseData, m_Settings, WorkingMode, output, false);
        }

        #endregion

        /// <summary>
        /// Changes the shared m_Settings itself, so SerializeSettings called after any write stores
        /// a comma and no quoting.
        /// </summary>
        private void EnforceCSVSettings()
        {
            m_Settings.IsDoubleQuoted = false;
            m_Settings.Delimiter = ',';
        }
    }
}
