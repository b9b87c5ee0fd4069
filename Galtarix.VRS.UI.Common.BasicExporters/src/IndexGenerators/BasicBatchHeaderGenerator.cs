/*
 * Writes a batch header file, or a sample of one, as a BatchHeaderInfo object serialized through
 * the shared Serialization helper. Setup reads only an encoding number from the release data into
 * the settings. CreateHeader fills the header from a batch and its release data, and
 * SerializeSample builds one from two sample index fields. The generator reports itself as not
 * customizable and as supporting every release mode. XMLUtil passes key lookups on to the common
 * Tools helper.
 */
using System;
using Galtarix.Eclipse.Base;
using System.Collections.Generic;
using System.Web;
using Galtarix.VRS.UI.Common.BasicExporters.Settings;
using System.IO;
using Galtarix.VRS.UI.Common.Tools;
using Galtarix.VRS.UI.Common.BasicExporters.Utilities;
using Galtarix.VRS.UI.Common.BasicExporters.Properties;

namespace Galtarix.VRS.UI.Common.BasicExporters.IndexGenerators
{
    public class BasicBatchHeaderGenerator : IBatchHeaderGenerator
    {
        /// <summary>
        /// Fixed GUID that Id returns, the same for every instance.
        /// </summary>
        private static readonly Guid m_Id = new Guid("{48AD8B23-B207-4b71-9BA1-57EB34AC1305}");

        private ReleaseMode m_WorkingMode;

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
                return Resources.Name_DAT;
            }
        }

        public string Description
        {
            get
            {
                return Resources.Description_DAT;
            }
        }

        public string DefaultExtension
        {
            get
            {
                return Resources.DefaultExtension_DAT;
            }
        }

        #region Сериализация настроек

        public void SerializeSettings(Stream output)
        { }

        public void DeserializeSettings(Stream input)
        { }

        #endregion

        #endregion

        #region IIndexGenerator Members

        public void Setup(IDictionary<string, string> releaseData)
        {
            // The encoding is set only when the key is present; otherwise the settings keep their
            // default. Convert.ToInt32 throws on text that is not a whole number, and nothing here
            // catches that.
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


        /// <summary>
        /// Возвращает, true, если генератор поддерживает текущий режим вывода
        /// </summary>
        public bool IsSupported(Galtarix.Eclipse.Base.ReleaseMode mode)
        {
            return true;
        }

        public void CreateHeader(IBatch batch, IDictionary<string, string> releaseData, string outputFileName)
        {
            // FileMode.Create replaces any existing file at outputFileName. The using block closes
            // the stream even if building or writing the header throws.
            using (FileStream oFileStream = new FileStream(outputFileName, FileMode.Create))
            {
                BatchHeaderInfo batchInfo = BatchHeaderInfo.Build(new BatchHeaderInfo(), batch, releaseData);
               Galtarix.VRS.UI.Common.Tools.Serialization.Write(oFileStream, batchInfo);
                oFileStream.Close();
            }
        }

        public void SerializeSample(IDictionary<string, string> releaseData, Stream output)
        {
            // Each field name is read from the release data, looked up by the key pattern with
            // argument 1 or 2. Only the second field carries a mask string, length 8 and a true
            // final flag; the first has an empty mask and length 0.
            IndexFieldInfo[] indexFields = new IndexFieldInfo[]{
                IndexFieldInfo.CreateSample(XMLUtil.GetData(releaseData, "IndexField[{0:D}]", 1), string.Empty, true, false, string.Empty, 0, false),
                IndexFieldInfo.CreateSample(XMLUtil.GetData(releaseData, "IndexField[{0:D}]", 2), string.Empty, true, false, "999\"-\"9999", 8, true),
            };

            // BuildSample gets the count 3, the field count (2 here), the sample fields and the
            // release data, and fills the new instance passed in.
            BatchHeaderInfo batchInfo = BatchHeaderInfo.BuildSample(new BatchHeaderInfo(), 3, indexFields.Length, indexFields, releaseData);
            Galtarix.VRS.UI.Common.Tools.Serialization.Write(output, batchInfo);
        }
    }

    class XMLUtil
    {
        /// <summary>
        /// Passes the dictionary, pattern and arguments to Tools.Utilities.GetData and returns its
        /// result unchanged.
        /// </summary>
        public static string GetData(IDictionary<string, string> dict, string key, params object[] args)
        {
            string result = Galtarix.VRS.UI.Common.Tools.Utilities.GetData(dict, key, args);
            return result;
        }
    }
}
