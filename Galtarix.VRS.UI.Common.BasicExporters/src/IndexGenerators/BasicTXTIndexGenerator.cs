/*
 * Writes plain-text index files with the same FileProcess calls as the CSV generator. The
 * delimiter and quoting here come from the settings, which the user edits in a WinForms setup
 * dialog. Settings round-trip through Serialization, and a failed read falls back to defaults.
 * WorkingMode must be set before Setup because it decides which dialog opens. In batch mode
 * StartIndex saves the release data that each later AppendIndex passes on.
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
    public class BasicTXTIndexGenerator : IBatchIndexGenerator, IDocumentIndexGenerator
    {
        private static readonly Guid m_Id = new Guid("{7AA83868-58ED-4b35-B758-3ADE3107917E}");

        private ReleaseMode m_WorkingMode;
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
                return Resources.Name_TXT;
            }
        }

        public string Description
        {
            get
            {
                return Resources.Description_TXT;
            }
        }

        public string DefaultExtension
        {
            get
            {
                return Resources.DefaultExtension_TXT;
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
            // The dialog is skipped only when IndexGenerator_ShowForm holds exactly "false"; any
            // other text, such as "False", still shows it. In the skip case the key
            // IndexGenerator_Settings_EndcodingType must exist, because the dictionary indexer
            // throws when a key is missing.
            if (releaseData.ContainsKey("IndexGenerator_ShowForm") && releaseData["IndexGenerator_ShowForm"] == "false")
            {
                m_Settings.EncodingType = Convert.ToInt32(releaseData["IndexGenerator_Settings_EndcodingType"]);
                return;
            }

            IIndexSetupForm<BasicIndexGeneratorSettings> oForm;

            // SinglePage and MultiPage each have their own form. Any other mode returns at once
            // and leaves the settings unchanged.
            switch(WorkingMode)
            {
                case ReleaseMode.SinglePage:
                    oForm = new SReleaseTXTDocumentIndexSetupForm();
                    break;
                case ReleaseMode.MultiPage:
                    oForm = new MReleaseTXTDocumentIndexSetupForm();
                    break;
                default:
                    return;
            }

            // The form starts from the current settings. Its values are copied back only on OK, so
            // Cancel leaves m_Settings as it was.
            oForm.InitializeForm(m_Settings);

            DialogResult res = oForm.ShowDialog();

            if (res == DialogResult.OK)
            {
                oForm.UpdateSettingsByControls(m_Settings);
            }
        }

        public bool IsCustomizable
        {
            get
            {
                return true;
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
            // Only saves the release data for later AppendIndex calls; the handle is always null
            // and EndIndex ignores it.
            m_ReleaseData = releaseData;
            return null;
        }

        public void AppendIndex(IDocument document, string outputFileName)
        {
            // Unlike the CSV generator, the delimiter and quoting are used exactly as configured.
            FileProcess.AppendCommonDocumentIndex(document, m_Settings.Delimiter, m_Settings.IsDoubleQuoted, Encoding.GetEncoding(m_Settings.EncodingType), WorkingMode, outputFileName, m_ReleaseData);
        }

        public void EndIndex(object handle, ReleaseResult result, string outputFileName)
        { }

        void IBatchIndexGenerator.SerializeSample(IDictionary<string, string> releaseData, Stream output)
        {
            if (null == output)
                return;
            // The sample uses the current settings, including the delimiter and quoting, so it
            // matches what AppendIndex writes.
            FileProcess.BuildCommonSampleDocumentIndex(releaseData, m_Settings, WorkingMode, output, true);
        }

        #endregion

        #region IDocumentIndexGenerator Members

        public void CreateIndex(IDocument document, IDictionary<string, string> releaseData, string outputFileName)
        {
            FileProcess.CreateCommonDocumentIndex(document, m_Settings.Delimiter, m_Settings.IsDoubleQuoted, Encoding.GetEncoding(m_Settings.EncodingType), WorkingMode, outputFileName, releaseData);
        }

        void IDocumentIndexGenerator.SerializeSample(IDictionary<string, string> releaseData, Stream output)
        {
            if (null == output)
                return;
            FileProcess.BuildCommonSampleDocumentIndex(releaseData, m_Settings, WorkingMode, output, false);
        }

        #endregion
    }
}
