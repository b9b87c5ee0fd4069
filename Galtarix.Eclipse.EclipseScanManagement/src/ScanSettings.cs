using System.Collections.Generic;
using System.IO;
using Galtarix.Eclipse.Toolkit;
using Galtarix.Eclipse.Toolkit.Controllers;

namespace Galtarix.Eclipse.EclipseScanManagement
{
    /// <summary>
    /// ScanSettings Class to store a set of scan settings for each scanner
    /// </summary>
    public class ScanSettings : ISerialize
    {
        /// <summary>
        /// Only the constructor that takes a name and a list advances this counter. The other
        /// constructors leave m_MyInstanceId at 0.
        /// </summary>
        protected static int m_numInstances = 0;
        protected int m_MyInstanceId;
        /// <summary>
        /// Gets the list of loadable actions.
        /// </summary>
        public List<LoadAction> LoadActionList
        {
            get
            {
                return m_loadActionList;
            }
            internal set
            {
                m_loadActionList = value;
            }
        }

        /// <summary>
        /// The name of the scanner with which this ScanSettings is associated.
        ///</summary>
        public string ScannerName
        {
            get
            {
                return m_strScannerName;
            }
            private set
            {
                m_strScannerName = value;
            }
        }
        /// <summary>
        /// Gets or sets the controller states of these scan settings.
        /// </summary>
        internal ControllerStates<ScanSettingsID> ScanSettingsControllerStates
        {
            get
            {
                return m_scanSettingsControllerStates;
            }
            set
            {
                m_scanSettingsControllerStates = value;
            }
        }

        /// <summary>
        /// Gets the content stream of the scan setting which is a text string.
        /// </summary>
        /// <returns>The Stream object.</returns>
        public Stream ScanSettingsData
        {
            get
            {
                // Each read builds a new stream and runs Serialize, including its refresh step.
                return TextSerializer.WriteStream("ScanSettings", this);
            }
        }

        private List<LoadAction> m_loadActionList = new List<LoadAction>();

        private string m_strScannerName = string.Empty;

        private ControllerStates<ScanSettingsID> m_scanSettingsControllerStates = 
          new ControllerStates<ScanSettingsID>();

    /// <summary>
    /// Constructor.
    /// </summary>
    public ScanSettings()
    {
    }

    /// <summary>
    /// Copy Constructor.
    /// </summary>
    public ScanSettings(ScanSettings scanSettings)
    {
      // The copy shares the list and the controller states with the source.
      LoadActionList = scanSettings.LoadActionList;
      ScannerName = scanSettings.ScannerName;
      ScanSettingsControllerStates = scanSettings.ScanSettingsControllerStates;
    }

        /// <summary>
        /// Constructor.
        /// </summary>
        public ScanSettings(string strScannerName,  List<LoadAction> loadActionList)
        {
           m_MyInstanceId = m_numInstances++;
            m_strScannerName = strScannerName;
            m_loadActionList = loadActionList;
        }


        #region ISerialize Members

        /// <summary>
        /// Class serialize version;
        /// </summary>
        public int ClassVersion
        {
            get 
            {
                return 3; 
            }
        }

        /// <summary>
        /// Serializes the object to serializer.
        /// </summary>
        public void Serialize(Serializer serializer)
        {
            // The refresh happens before the type check, so it runs even when the serializer is
            // then rejected. Unlike JobSettings, a serializer that is not a TextSerializer throws
            // here instead of writing nothing.
            if ( this == EclipseScanManager.Instance.EScanSettingsManager.CurrentScanSettings)
                EclipseScanManager.Instance.EScanSettingsManager.CheckToRefreshScanSettings();

            if (!(serializer is TextSerializer))
            {
                throw new System.ArgumentException();
            }

            TextSerializer textSerializer = (TextSerializer)serializer;

            // Serialize ScannerName first...
            textSerializer.Write("ScannerName", ScannerName);

            // Serialize LoadActionList...
            textSerializer.WriteList<LoadAction>("LoadActionList", LoadActionList);

            EclipseScanManager.Instance.EScanSettingsManager.Accessor.WriteControllerStates(
              textSerializer, "ScanSettingsControllerStates", ScanSettingsControllerStates);
        }

        /// <summary>
        /// Deserializes object from deserializer.
        /// </summary>
        public void Deserialize(Deserializer deserializer, int classVersion)
        {
            // We only support text serialization.
            if (deserializer is TextDeserializer == false)
                return;

            // Fields are read in the order Serialize writes them.
            TextDeserializer textDeserializer = (TextDeserializer)deserializer;

            // Deserialize ScannerName first...
            ScannerName = textDeserializer.Read<string>("ScannerName");

            // Deserialize LoadActionList...
            m_loadActionList = deserializer.ReadList<LoadAction>("LoadActionList");

            ScanSettingsControllerStates =
              EclipseScanManager.Instance.EScanSettingsManager.Accessor.ReadControllerStates(textDeserializer, "ScanSettingsControllerStates");
        }

        #endregion

        /// <summary>
        /// Gets the controller state of the setting of a specified id.
        /// </summary>
        /// <param name="scanSettingsID">The setting id.</param>
        /// <returns>The ControllerState object.</returns>
        public ControllerState GetControllerState(ScanSettingsID scanSettingsID)
        {
            // Null for an unknown id.
            if (ScanSettingsControllerStates.ContainsKey(scanSettingsID))
            {
                return ScanSettingsControllerStates[scanSettingsID];
            }
            return null;
        }

        /// <summary>
        /// Sets the controller state of a specified setting id.
        /// </summary>
        /// <param name="scanSettingsID">The setting id.</param>
        /// <param name="controllerState">The ControllerState object.</param>
        public void SetControllerState(ScanSettingsID scanSettingsID, ControllerState controllerState)
        {
            // Only existing ids are updated. An unknown id is ignored, not added.
            if (ScanSettingsControllerStates.ContainsKey(scanSettingsID))
            {
                ScanSettingsControllerStates[scanSettingsID] = controllerState;
            }
        }

        /// <summary>
        /// Apply the template scan settings.
        /// </summary>
        /// <param name="templateScanSettings">The template scan settings.</param>
        public void Template_ApplyTemplate(ScanSettings templateScanSettings)
        {
            // Replaces these controller states as a whole.
            ScanSettingsControllerStates = templateScanSettings.ScanSettingsControllerStates;
        }
    }
}
