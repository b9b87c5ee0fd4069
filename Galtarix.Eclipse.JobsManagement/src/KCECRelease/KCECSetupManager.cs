using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Galtarix.Eclipse.CommonException;
using Galtarix.Eclipse.EclipseStorage.Metadata;
using Galtarix.Eclipse.NORVOTIA.Adapter;
using Galtarix.ReleaseLib;

namespace Galtarix.Eclipse.JobsManagement.KCECRelease
{
    /// <summary>
    /// The setup data of a job's connector release script, kept as the job's release script
    /// settings. The connector's own setup dialog is a COM component of the connector; there is no
    /// COM here, so Setup refuses with SetupProcessException.
    /// </summary>
    public class KCECSetupManager : IDisposable
    {
        /// <summary>
        /// Ids of the PDF and PDF/A exporters a connector uses for its PDF files.
        /// </summary>
        public static readonly Guid PDF_EXPORTER_ID = new Guid("{2B1F36CB-D295-45c4-85CB-11D743DFDBE4}");
        public static readonly Guid PDFA_EXPORTER_ID = new Guid("{B8ED3080-72C5-4f2b-976D-3629DD70CD48}");

        /// <summary>
        /// Owner of the setup windows.
        /// </summary>
        public static Form MainForm { get; set; }

        private readonly DiskJob m_oJob;
        private ReleaseSetupDataAdapter m_oSetupData;

        public KCECSetupManager(DiskJob job)
        {
            m_oJob = job;
            Open();
        }

        public object SetupDataAdapter
        {
            get { return m_oSetupData; }
        }

        /// <summary>
        /// TRUE once setup data has been applied to the job.
        /// </summary>
        public bool IsChanged { get; private set; }

        /// <summary>
        /// Reads the setup data from the job's settings for its current release script.
        /// </summary>
        public void Open()
        {
            m_oSetupData = Load(m_oJob);
            ExportConnectorInfo connector;
            if (KCECRegManager.Instance.Connectors.TryGetValue(m_oJob.Profile.CurrentReleaseScriptId, out connector))
            {
                m_oSetupData.ProgID = connector.SetupProgID;
                m_oSetupData.SupportOriginalFileNames = connector.SupportsOriginalFileName;
            }
            m_oSetupData.BatchClassName = m_oJob.Name;
            m_oSetupData.VariableInterface = new VariableInterfaceAdapter();
            IndexFieldsAdapter indexFields = new IndexFieldsAdapter();
            int id = 0;
            foreach (IndexField field in m_oJob.IndexFields)
            {
                // 12 is the character data type every index value has.
                indexFields.Add(new IndexFieldAdapter { Name = field.Label, Type = 12, FieldID = ++id }, field.Label);
            }
            m_oSetupData.IndexFields = indexFields;
            m_oSetupData.SetupDataApplied += SetupData_SetupDataApplied;
        }

        public void Setup()
        {
            throw ExceptionFactory.CreateException(ReleaseExceptionEnum.SetupProcessException);
        }

        public void Dispose()
        {
            if (m_oSetupData != null)
            {
                m_oSetupData.SetupDataApplied -= SetupData_SetupDataApplied;
                m_oSetupData = null;
            }
        }

        private void SetupData_SetupDataApplied(object sender, EventArgs e)
        {
            Save(m_oJob, m_oSetupData);
            IsChanged = true;
        }

        /// <summary>
        /// Told when the job leaves its connector or is deleted; the setup data goes with the job's
        /// settings, so nothing else is kept.
        /// </summary>
        public static void NotifyDeleteEvent(DiskJob job)
        {
        }

        /// <summary>
        /// The setup data names the job as its batch class, which Open reads from the job.
        /// </summary>
        public static void NotifyRenameEvent(DiskJob job, string oldName, string newName)
        {
        }

        /// <summary>
        /// Links from the renamed index field follow it to its new label.
        /// </summary>
        public static void NotifyIndexRenameEvent(DiskJob job, string oldLabel, string newLabel)
        {
            ReleaseSetupDataAdapter setupData = Load(job);
            bool changed = false;
            foreach (LinkAdapter link in ((LinksAdapter)setupData.Links).Links)
            {
                if (link.SourceType == (short)LinksSource.LinkSourceIndex && link.Source == oldLabel)
                {
                    link.Source = newLabel;
                    changed = true;
                }
            }
            if (changed)
            {
                Save(job, setupData);
            }
        }

        /// <summary>
        /// Links from the deleted index field are removed.
        /// </summary>
        public static void NotifyIndexDeleteEvent(DiskJob job, string label)
        {
            ReleaseSetupDataAdapter setupData = Load(job);
            int removed = ((LinksAdapter)setupData.Links).Links.RemoveAll(
                link => link.SourceType == (short)LinksSource.LinkSourceIndex && link.Source == label);
            if (removed > 0)
            {
                Save(job, setupData);
            }
        }

        private static ReleaseSetupDataAdapter Load(DiskJob job)
        {
            ReleaseSetupDataAdapter setupData = new ReleaseSetupDataAdapter();
            setupData.DeserializeSettings(job.CurrentReleaseScriptData.Settings);
            return setupData;
        }

        private static void Save(DiskJob job, ReleaseSetupDataAdapter setupData)
        {
            setupData.New = false;
            job.CurrentReleaseScriptData.Settings = setupData.SerializeSettings();
            job.IsChanged = true;
        }
    }
}
