/*
 * Describes one action by an ID with optional data, and stores it through ISerialize. Serialize
 * writes the ID, then writes the data only for the three IDs that carry any. Deserialize reads the
 * ID first and uses it to decide both whether data follows and its type, so the two switches must
 * list the same IDs.
 */
using Galtarix.Eclipse.Toolkit;


namespace Galtarix.Eclipse.EclipseScanManagement
{
    public class LoadAction : ISerialize
    {
        /// <summary>
        /// Set by the constructors and by Deserialize; there is no public setter, so after
        /// construction an instance changes only when it is read back from a deserializer.
        /// </summary>
        private LoadActionID m_loadActionID;
        private object m_loadActionData;

        /// <summary>
        /// Constructor.
        /// </summary>
        public LoadAction()
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public LoadAction(LoadActionID loadActionID, object loadActionData)
        {
            m_loadActionID = loadActionID;
            m_loadActionData = loadActionData;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public LoadAction(LoadActionID loadActionID)
        {
            m_loadActionID = loadActionID;
            m_loadActionData = null;
        }

        #region ISerialize Members

        /// <summary>
        /// Class serialize version;
        /// </summary>
        public int ClassVersion
        {
            get
            {
                return 1;
            }
        }

        public LoadActionID LoadActionID
        {
            get
            {
                return m_loadActionID;
            }
        }

        public object LoadActionData
        {
            get
            {
                return m_loadActionData;
            }
        }

        /// <summary>
        /// Serializes the object to serializer.
        /// </summary>
        public void Serialize(Serializer serializer)
        {
            serializer.Write("LoadActionID", LoadActionID);

            switch (LoadActionID)
            {
                case LoadActionID.ApplyJobsTemplate:
                case LoadActionID.ApplyPredefineScanProfile:
                case LoadActionID.CheckToUsePredefineScanProfile:
                    // Written as object but read back as string for ApplyJobsTemplate and as
                    // PredefineScanProfileID for the other two IDs, so the data must hold that
                    // type for the value to survive a round trip.
                    serializer.Write("LoadActionData", LoadActionData);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Deserializes object from deserializer.
        /// </summary>
        public void Deserialize(Deserializer deserializer, int classVersion)
        {
            m_loadActionID = deserializer.Read<LoadActionID>("LoadActionID");

            switch (LoadActionID)
            {
                case LoadActionID.ApplyJobsTemplate:
                    m_loadActionData = deserializer.Read<string>("LoadActionData");
                    break;
                case LoadActionID.ApplyPredefineScanProfile:
                case LoadActionID.CheckToUsePredefineScanProfile:
                    m_loadActionData = deserializer.Read<PredefineScanProfileID>("LoadActionData");
                    break;
                // For any other ID no data entry is read, and m_loadActionData keeps its prior
                // value, which is null on an instance made by the default constructor.
                default:
                    break;
            }
        }

        #endregion
    }
}
