/*
 * Holds one role's visibility settings for ribbon items and other UI elements, saves and loads
 * them in the Serializer/Deserializer text format, and maps role types to display names, file
 * names and command-line values. Each UI element has an int bit mask. Ribbon elements keep theirs
 * in RibbonItemVisible entries of the Ribbon list, indexed by ID in Items, while other elements
 * keep theirs in the m_ fields behind the bool properties. A visibility query checks the Invisible
 * list first, then the ShowAllItems flag, then one bit of the element's mask through IntSettings.
 * A role comes either from CreateDefaultAppRole or from Deserialize, which merges missing ribbon
 * entries in from the defaults; Save and the Stream property write the current state back.
 */
using Galtarix.Eclipse.Toolkit;
using Galtarix.VRS.UI.Common.Tools;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Serialization;

namespace Galtarix.Eclipse.EclipseTools
{
    /// <summary>
    /// A new instance starts with every m_ mask at its initializer, ShowAllItems false, and empty
    /// Ribbon, Invisible and Items. CreateDefaultAppRole or Deserialize must fill Ribbon and Items
    /// before GetVisible(string) can return anything but false.
    /// </summary>
    public class AppRole : ISerialize
    {
        /// <summary>
        /// Display names returned by GetRoleName; only these four roles have one.
        /// </summary>
        public const string c_ScannerRoleName = "Scan";
        public const string c_IndexerRoleName = "Index";
        public const string c_ExporterRoleName = "Export";
        public const string c_OperatorRoleName = "Operations";
        /// <summary>
        /// File names returned by GetRoleFile and joined to a folder in Save(RoleType, string).
        /// Administrator and Standalone have a file but no display name.
        /// </summary>
        public const string c_ScannerRoleFile = "Scanner.xml";
        public const string c_IndexerRoleFile = "Indexer.xml";
        public const string c_ExporterRoleFile = "Exporter.xml";
        public const string c_OperatorRoleFile = "Operator.xml";
        public const string c_AdministratorRoleFile = "Administrator.xml";
        public const string c_StandaloneRoleFile = "Standalone.xml";
        /// <summary>
        /// Each m_ mask below holds IntSettings.MaskBit bits for one non-ribbon element. Its string
        /// key matches the property name and serves both as the serialization key and as the ID
        /// looked up in Invisible. Renaming a key therefore breaks stored files and the Standalone
        /// defaults.
        /// </summary>
        private int m_ShowScanProfileComboBox = (int)IntSettings.MaskBit.OnAll + (int)IntSettings.MaskBit.OnSetting;
        /// <summary>
        /// Like most properties below, the getter goes through GetVisibleForNonRibbon. An entry in
        /// Invisible hides the element whatever its mask holds, and otherwise ShowAllItems true
        /// shows it.
        /// </summary>
        public bool ShowScanProfileComboBox
        {
            get { return GetVisibleForNonRibbon("ShowScanProfileComboBox", m_ShowScanProfileComboBox); }
            // The setter changes only the mask and passes ShowAllItems on to SetBitSetting. It
            // never touches Invisible, so setting true can't make an element listed there visible.
            set { IntSettings.SetBitSetting(ref m_ShowScanProfileComboBox, value, ShowAllItems); }
        }
        private int m_ShowScanProfileButtons = (int)IntSettings.MaskBit.OnAll + (int)IntSettings.MaskBit.OnSetting;
        public bool ShowScanProfileButtons
        {
            get { return GetVisibleForNonRibbon("ShowScanProfileButtons", m_ShowScanProfileButtons); }
            set { IntSettings.SetBitSetting(ref m_ShowScanProfileButtons, value, ShowAllItems); }
        }
        /// <summary>
        /// Mode flag read by every getter and setter. When true, GetVisible and
        /// GetVisibleForNonRibbon return true for anything not in Invisible, and
        /// GetRibbonItemIDValue tests OnClient instead of OnNone. It is the first value Serialize
        /// writes.
        /// </summary>
        private bool m_ShowAllItems = false;
        public bool ShowAllItems
        {
            get { return m_ShowAllItems; }
            set { m_ShowAllItems = value; }
        }

        /// <summary>
        /// Unlike its neighbours, this mask starts without the OnSetting bit.
        /// </summary>
        private int m_QATLockContent = (int)IntSettings.MaskBit.OnAll;
        public bool QATLockContent
        {
            get { return GetVisibleForNonRibbon("QATLockContent", m_QATLockContent); }
            set { IntSettings.SetBitSetting(ref m_QATLockContent, value, ShowAllItems); }
        }

        private int m_QATCut = (int)IntSettings.MaskBit.OnAll + (int)IntSettings.MaskBit.OnSetting;
        public bool QATCut
        {
            get { return GetVisibleForNonRibbon("QATCut", m_QATCut); }
            set { IntSettings.SetBitSetting(ref m_QATCut, value, ShowAllItems); }
        }

        private int m_QATCopyPaste = (int)IntSettings.MaskBit.OnAll + (int)IntSettings.MaskBit.OnSetting;
        public bool QATCopyPaste
        {
            get { return GetVisibleForNonRibbon("QATCopyPaste", m_QATCopyPaste); }
            set { IntSettings.SetBitSetting(ref m_QATCopyPaste, value, ShowAllItems); }
        }

        private int m_BatchesRename = (int)IntSettings.MaskBit.OnAll + (int)IntSettings.MaskBit.OnSetting;
        public bool BatchesRename
        {
            get { return GetVisibleForNonRibbon("BatchesRename", m_BatchesRename); }
            set { IntSettings.SetBitSetting(ref m_BatchesRename, value, ShowAllItems); }
        }

        private int m_BatchesDelete = (int)IntSettings.MaskBit.OnAll + (int)IntSettings.MaskBit.OnSetting;
        public bool BatchesDelete
        {
            get { return GetVisibleForNonRibbon("BatchesDelete", m_BatchesDelete); }
            set { IntSettings.SetBitSetting(ref m_BatchesDelete, value, ShowAllItems); }
        }

        private int m_BatchesStartExport = (int)IntSettings.MaskBit.OnAll + (int)IntSettings.MaskBit.OnSetting;
        public bool BatchesStartExport
        {
            get { return GetVisibleForNonRibbon("BatchesStartExport", m_BatchesStartExport); }
            set { IntSettings.SetBitSetting(ref m_BatchesStartExport, value, ShowAllItems); }
        }

        private int m_BatchesStopExport = (int)IntSettings.MaskBit.OnAll + (int)IntSettings.MaskBit.OnSetting;
        public bool BatchesStopExport
        {
            get { return GetVisibleForNonRibbon("BatchesStopExport", m_BatchesStopExport); }
            set { IntSettings.SetBitSetting(ref m_BatchesStopExport, value, ShowAllItems); }
        }

        private int m_BatchesClose = (int)IntSettings.MaskBit.OnAll + (int)IntSettings.MaskBit.OnSetting;
        public bool BatchesClose
        {
            get { return GetVisibleForNonRibbon("BatchesClose", m_BatchesClose); }
            set { IntSettings.SetBitSetting(ref m_BatchesClose, value, ShowAllItems); }
        }

        private int m_BatchesSuspend = (int)IntSettings.MaskBit.OnAll + (int)IntSettings.MaskBit.OnSetting;
        public bool BatchesSuspend
        {
            get { return GetVisibleForNonRibbon("BatchesSuspend", m_BatchesSuspend); }
            set { IntSettings.SetBitSetting(ref m_BatchesSuspend, value, ShowAllItems); }
        }

        /// <summary>
        /// Starts from OnNone plus OnAll, not the OnAll plus OnSetting default of the other masks.
        /// </summary>
        private int m_BatchesShowAllusers = (int)IntSettings.MaskBit.OnNone + (int)IntSettings.MaskBit.OnAll;
        public bool BatchesShowAllUsers
        {
            // This getter calls IntSettings.GetBitSetting directly, so neither the Invisible list
            // nor the ShowAllItems shortcut of GetVisibleForNonRibbon applies, unlike the other
            // bool properties.
            get { return IntSettings.GetBitSetting(m_BatchesShowAllusers, ShowAllItems); }
            set { IntSettings.SetBitSetting(ref m_BatchesShowAllusers, value, ShowAllItems); }
        }

        private int m_BatchStateScan = (int)IntSettings.MaskBit.OnAll + (int)IntSettings.MaskBit.OnSetting;
        public bool BatchStateScan
        {
            get { return GetVisibleForNonRibbon("BatchStateScan", m_BatchStateScan); }
            set { IntSettings.SetBitSetting(ref m_BatchStateScan, value, ShowAllItems); }
        }

        private int m_BatchStateIndex = (int)IntSettings.MaskBit.OnAll + (int)IntSettings.MaskBit.OnSetting;
        public bool BatchStateIndex
        {
            get { return GetVisibleForNonRibbon("BatchStateIndex", m_BatchStateIndex); }
            set { IntSettings.SetBitSetting(ref m_BatchStateIndex, value, ShowAllItems); }
        }

        private int m_BatchStateExport = (int)IntSettings.MaskBit.OnAll + (int)IntSettings.MaskBit.OnSetting;
        public bool BatchStateExport
        {
            get { return GetVisibleForNonRibbon("BatchStateExport", m_BatchStateExport); }
            set { IntSettings.SetBitSetting(ref m_BatchStateExport, value, ShowAllItems); }
        }

        private int m_BatchStateExported = (int)IntSettings.MaskBit.OnAll + (int)IntSettings.MaskBit.OnSetting;
        public bool BatchStateExported
        {
            get { return GetVisibleForNonRibbon("BatchStateExported", m_BatchStateExported); }
            set { IntSettings.SetBitSetting(ref m_BatchStateExported, value, ShowAllItems); }
        }

        private int m_BatchStateError = (int)IntSettings.MaskBit.OnAll + (int)IntSettings.MaskBit.OnSetting;
        public bool BatchStateError
        {
            get { return GetVisibleForNonRibbon("BatchStateError", m_BatchStateError); }
            set { IntSettings.SetBitSetting(ref m_BatchStateError, value, ShowAllItems); }
        }

        private int m_BatchListColumnBatchName = (int)IntSettings.MaskBit.OnAll + (int)IntSettings.MaskBit.OnSetting;
        public bool BatchListColumnBatchName
        {
            get { return GetVisibleForNonRibbon("BatchListColumnBatchName", m_BatchListColumnBatchName); }
            set { IntSettings.SetBitSetting(ref m_BatchListColumnBatchName, value, ShowAllItems); }
        }

        private int m_BatchListColumnJobName = (int)IntSettings.MaskBit.OnAll + (int)IntSettings.MaskBit.OnSetting;
        public bool BatchListColumnJobName
        {
            get { return GetVisibleForNonRibbon("BatchListColumnJobName", m_BatchListColumnJobName); }
            set { IntSettings.SetBitSetting(ref m_BatchListColumnJobName, value, ShowAllItems); }
        }

        private int m_BatchListColumnStatus = (int)IntSettings.MaskBit.OnAll + (int)IntSettings.MaskBit.OnSetting;
        public bool BatchListColumnStatus
        {
            get { return GetVisibleForNonRibbon("BatchListColumnStatus", m_BatchListColumnStatus); }
            set { IntSettings.SetBitSetting(ref m_BatchListColumnStatus, value, ShowAllItems); }
        }

        private int m_BatchListColumnOwner = (int)IntSettings.MaskBit.OnAll + (int)IntSettings.MaskBit.OnSetting;
        public bool BatchListColumnOwner
        {
            get { return GetVisibleForNonRibbon("BatchListColumnOwner", m_BatchListColumnOwner); }
            set { IntSettings.SetBitSetting(ref m_BatchListColumnOwner, value, ShowAllItems); }
        }

        private int m_BatchListColumnWorkstation = (int)IntSettings.MaskBit.OnAll + (int)IntSettings.MaskBit.OnSetting;
        public bool BatchListColumnWorkstation
        {
            get { return GetVisibleForNonRibbon("BatchListColumnWorkstation", m_BatchListColumnWorkstation); }
            set { IntSettings.SetBitSetting(ref m_BatchListColumnWorkstation, value, ShowAllItems); }
        }

        private int m_BatchListColumnPages = (int)IntSettings.MaskBit.OnAll + (int)IntSettings.MaskBit.OnSetting;
        public bool BatchListColumnPages
        {
            get { return GetVisibleForNonRibbon("BatchListColumnPages", m_BatchListColumnPages); }
            set { IntSettings.SetBitSetting(ref m_BatchListColumnPages, value, ShowAllItems); }
        }

        private int m_BatchListColumnDocuments = (int)IntSettings.MaskBit.OnAll + (int)IntSettings.MaskBit.OnSetting;
        public bool BatchListColumnDocuments
        {
            get { return GetVisibleForNonRibbon("BatchListColumnDocuments", m_BatchListColumnDocuments); }
            set { IntSettings.SetBitSetting(ref m_BatchListColumnDocuments, value, ShowAllItems); }
        }

        private int m_ViewersMove = (int)IntSettings.MaskBit.OnAll + (int)IntSettings.MaskBit.OnSetting;
        public bool ViewersMove
        {
            get { return GetVisibleForNonRibbon("ViewersMove", m_ViewersMove); }
            set { IntSettings.SetBitSetting(ref m_ViewersMove, value, ShowAllItems); }
        }

        private int m_MiniToolbarsSave = (int)IntSettings.MaskBit.OnAll + (int)IntSettings.MaskBit.OnSetting;
        public bool MiniToolbarsSave
        {
            get { return GetVisibleForNonRibbon("MiniToolbarsSave", m_MiniToolbarsSave); }
            set { IntSettings.SetBitSetting(ref m_MiniToolbarsSave, value, ShowAllItems); }
        }

        private int m_MiniToolbarsSwap = (int)IntSettings.MaskBit.OnAll + (int)IntSettings.MaskBit.OnSetting;
        public bool MiniToolbarsSwap
        {
            get { return GetVisibleForNonRibbon("MiniToolbarsSwap", m_MiniToolbarsSwap); }
            set { IntSettings.SetBitSetting(ref m_MiniToolbarsSwap, value, ShowAllItems); }
        }

        private int m_AppMenuNew = (int)IntSettings.MaskBit.OnAll + (int)IntSettings.MaskBit.OnSetting;
        public bool AppMenuNew
        {
            get { return GetVisibleForNonRibbon("AppMenuNew", m_AppMenuNew); }
            set { IntSettings.SetBitSetting(ref m_AppMenuNew, value, ShowAllItems); }
        }

        private int m_AppMenuSave = (int)IntSettings.MaskBit.OnAll + (int)IntSettings.MaskBit.OnSetting;
        public bool AppMenuSave
        {
            get { return GetVisibleForNonRibbon("AppMenuSave", m_AppMenuSave); }
            set { IntSettings.SetBitSetting(ref m_AppMenuSave, value, ShowAllItems); }
        }

        private int m_AppMenuPublish = (int)IntSettings.MaskBit.OnAll + (int)IntSettings.MaskBit.OnSetting;
        public bool AppMenuPublish
        {
            get { return GetVisibleForNonRibbon("AppMenuPublish", m_AppMenuPublish); }
            set { IntSettings.SetBitSetting(ref m_AppMenuPublish, value, ShowAllItems); }
        }

        private int m_AppMenuDelete = (int)IntSettings.MaskBit.OnAll + (int)IntSettings.MaskBit.OnSetting;
        public bool AppMenuDelete
        {
            get { return GetVisibleForNonRibbon("AppMenuDelete", m_AppMenuDelete); }
            set { IntSettings.SetBitSetting(ref m_AppMenuDelete, value, ShowAllItems); }
        }

        /// <summary>
        /// Ribbon entries, each an ID with its mask and an optional Parent, serialized under the
        /// key RibbonItemVisible. Deserialize and CreateDefaultAppRole assign a new list, so a
        /// reference taken earlier no longer follows this role.
        /// </summary>
        public List<RibbonItemVisible> Ribbon = new List<RibbonItemVisible>();
        /// <summary>
        /// IDs hidden regardless of mask or ShowAllItems. It holds both ribbon IDs and the property
        /// keys used by GetVisibleForNonRibbon, as the Standalone defaults show.
        /// </summary>
        public List<string> Invisible = new List<string>();
        /// <summary>
        /// Lookup from RibbonItemID to its Ribbon entry, filled only by Deserialize and
        /// CreateDefaultAppRole and not serialized. SetRibbonItemIDValue appends new entries to
        /// Ribbon without adding them here. GetRibbonItemIDValue and SetParent scan Ribbon and do
        /// find such entries, but GetVisible and GetParentID look here and don't. Keys go in
        /// through Dictionary.Add, which throws on a repeated ID.
        /// </summary>
        private Dictionary<string, RibbonItemVisible> Items = new Dictionary<string, RibbonItemVisible>();

        /// <summary>
        /// Serialize doesn't write it and CreateDefaultAppRole doesn't set it, so it keeps the enum
        /// default until a caller assigns it.
        /// </summary>
        public RoleType Type;

        #region ISerialize Members

        /// <summary>
        /// Version of the layout Serialize writes. Deserialize treats versions below 4 as storing
        /// each mask as a bool, and versions below 2 as lacking MiniToolbarsSwap. A new layout
        /// needs a higher number here and a matching branch there.
        /// </summary>
        public int ClassVersion
        {
            get { return 4; }
        }

        /// <summary>
        /// Writes ShowAllItems, the Ribbon list, each mask as an int under its property key, and
        /// then Invisible. Deserialize reads the same keys, so a key added here must be read there
        /// too. Items is not written because Deserialize rebuilds it from Ribbon.
        /// </summary>
        public void Serialize(Serializer serializer)
        {
            serializer.Write("ShowAllItems", m_ShowAllItems);
            serializer.WriteList("RibbonItemVisible", Ribbon);
            serializer.Write("ShowScanProfileComboBox", m_ShowScanProfileComboBox);
            serializer.Write("ShowScanProfileButtons", m_ShowScanProfileButtons);
            serializer.Write("QATLockContent", m_QATLockContent);
            serializer.Write("QATCut", m_QATCut);
            serializer.Write("QATCopyPaste", m_QATCopyPaste);
            serializer.Write("BatchesRename", m_BatchesRename);
            serializer.Write("BatchesDelete", m_BatchesDelete);
            serializer.Write("BatchesStartExport", m_BatchesStartExport);
            serializer.Write("BatchesStopExport", m_BatchesStopExport);
            serializer.Write("BatchesClose", m_BatchesClose);
            serializer.Write("BatchesSuspend", m_BatchesSuspend);
            serializer.Write("BatchesShowAllUsers", m_BatchesShowAllusers);
            serializer.Write("BatchStateScan", m_BatchStateScan);
            serializer.Write("BatchStateIndex", m_BatchStateIndex);
            serializer.Write("BatchStateExport", m_BatchStateExport);
            serializer.Write("BatchStateExported", m_BatchStateExported);
            serializer.Write("BatchStateError", m_BatchStateError);
            serializer.Write("BatchListColumnBatchName", m_BatchListColumnBatchName);
            serializer.Write("BatchListColumnJobName", m_BatchListColumnJobName);
            serializer.Write("BatchListColumnStatus", m_BatchListColumnStatus);
            serializer.Write("BatchListColumnOwner", m_BatchListColumnOwner);
            serializer.Write("BatchListColumnWorkstation", m_BatchListColumnWorkstation);
            serializer.Write("BatchListColumnPages", m_BatchListColumnPages);
            serializer.Write("BatchListColumnDocuments", m_BatchListColumnDocuments);
            serializer.Write("ViewersMove", m_ViewersMove);
            serializer.Write("MiniToolbarsSave", m_MiniToolbarsSave);
            serializer.Write("MiniToolbarsSwap", m_MiniToolbarsSwap);
            serializer.Write("AppMenuNew", m_AppMenuNew);
            serializer.Write("AppMenuSave", m_AppMenuSave);
            serializer.Write("AppMenuPublish", m_AppMenuPublish);
            serializer.Write("AppMenuDelete", m_AppMenuDelete);
            serializer.WriteList("Invisible", Invisible);
        }

        /// <summary>
        /// Restores state written by Serialize at any class version. The stored ribbon list is
        /// merged with the defaults: enum IDs missing from the stored data get a default entry, and
        /// stored entries keep their saved masks.
        /// </summary>
        public void Deserialize(Deserializer deserializer, int classVersion)
        {
            m_ShowAllItems = deserializer.Read<bool>("ShowAllItems");
            // A null list becomes an empty one, and the merge below then yields the full default
            // set.
            Ribbon = deserializer.ReadList<RibbonItemVisible>("RibbonItemVisible") ?? new List<RibbonItemVisible>();
            // Stored entries are indexed before the defaults, so their masks win. A stored list
            // holding the same ID twice makes Dictionary.Add throw.
            foreach (RibbonItemVisible i in Ribbon) { Items.Add(i.RibbonItemID, i); }
            // Each default whose ID isn't indexed yet is appended to both Ribbon and Items. For
            // example, an enum member with no stored entry gets OnAll plus OnSetting, or only
            // OnNone for tabRescan.
            List<RibbonItemVisible> defaultList = CreateDefaultRibbonItemVisible();
            foreach (RibbonItemVisible i in defaultList)
            {
                if (!Items.ContainsKey(i.RibbonItemID))
                {
                    Ribbon.Add(i);
                    Items.Add(i.RibbonItemID, i);
                }
            }
            // Before version 4 each element was stored as a bool. True becomes OnSetting plus
            // OnAll and false becomes OnAll alone, so every converted mask keeps OnAll and the
            // bool decides only OnSetting.
            if (classVersion < 4)
            {
                bool bValue;
                bValue = deserializer.Read<bool>("ShowScanProfileComboBox");
                m_ShowScanProfileComboBox = bValue ? ((int)IntSettings.MaskBit.OnSetting + (int)IntSettings.MaskBit.OnAll) : (int)IntSettings.MaskBit.OnAll;
                bValue = deserializer.Read<bool>("ShowScanProfileButtons");
                m_ShowScanProfileButtons = bValue ? ((int)IntSettings.MaskBit.OnSetting + (int)IntSettings.MaskBit.OnAll) : (int)IntSettings.MaskBit.OnAll;
                bValue = deserializer.Read<bool>("QATLockContent");
                m_QATLockContent = bValue ? ((int)IntSettings.MaskBit.OnSetting + (int)IntSettings.MaskBit.OnAll) : (int)IntSettings.MaskBit.OnAll;
                bValue = deserializer.Read<bool>("QATCut");
                m_QATCut = bValue ? ((int)IntSettings.MaskBit.OnSetting + (int)IntSettings.MaskBit.OnAll) : (int)IntSettings.MaskBit.OnAll;
                bValue = deserializer.Read<bool>("QATCopyPaste");
                m_QATCopyPaste = bValue ? ((int)IntSettings.MaskBit.OnSetting + (int)IntSettings.MaskBit.OnAll) : (int)IntSettings.MaskBit.OnAll;
                bValue = deserializer.Read<bool>("BatchesRename");
                m_BatchesRename = bValue ? ((int)IntSettings.MaskBit.OnSetting + (int)IntSettings.MaskBit.OnAll) : (int)IntSettings.MaskBit.OnAll;
                bValue = deserializer.Read<bool>("BatchesDelete");
                m_BatchesDelete = bValue ? ((int)IntSettings.MaskBit.OnSetting + (int)IntSettings.MaskBit.OnAll) : (int)IntSettings.MaskBit.OnAll;
                bValue = deserializer.Read<bool>("BatchesStartExport");
                m_BatchesStartExport = bValue ? ((int)IntSettings.MaskBit.OnSetting + (int)IntSettings.MaskBit.OnAll) : (int)IntSettings.MaskBit.OnAll;
                bValue = deserializer.Read<bool>("BatchesStopExport");
                m_BatchesStopExport = bValue ? ((int)IntSettings.MaskBit.OnSetting + (int)IntSettings.MaskBit.OnAll) : (int)IntSettings.MaskBit.OnAll;
                bValue = deserializer.Read<bool>("BatchesClose");
                m_BatchesClose = bValue ? ((int)IntSettings.MaskBit.OnSetting + (int)IntSettings.MaskBit.OnAll) : (int)IntSettings.MaskBit.OnAll;
                bValue = deserializer.Read<bool>("BatchesSuspend");
                m_BatchesSuspend = bValue ? ((int)IntSettings.MaskBit.OnSetting + (int)IntSettings.MaskBit.OnAll) : (int)IntSettings.MaskBit.OnAll;
                // This mapping yields OnSetting plus OnAll or OnAll, never the OnNone plus OnAll
                // value this field starts with.
                bValue = deserializer.Read<bool>("BatchesShowAllUsers");
                m_BatchesShowAllusers = bValue ? ((int)IntSettings.MaskBit.OnSetting + (int)IntSettings.MaskBit.OnAll) : (int)IntSettings.MaskBit.OnAll;
                bValue = deserializer.Read<bool>("BatchStateScan");
                m_BatchStateScan = bValue ? ((int)IntSettings.MaskBit.OnSetting + (int)IntSettings.MaskBit.OnAll) : (int)IntSettings.MaskBit.OnAll;
                bValue = deserializer.Read<bool>("BatchStateIndex");
                m_BatchStateIndex = bValue ? ((int)IntSettings.MaskBit.OnSetting + (int)IntSettings.MaskBit.OnAll) : (int)IntSettings.MaskBit.OnAll;
                bValue = deserializer.Read<bool>("BatchStateExport");
                m_BatchStateExport = bValue ? ((int)IntSettings.MaskBit.OnSetting + (int)IntSettings.MaskBit.OnAll) : (int)IntSettings.MaskBit.OnAll;
                bValue = deserializer.Read<bool>("BatchStateExported");
                m_BatchStateExported = bValue ? ((int)IntSettings.MaskBit.OnSetting + (int)IntSettings.MaskBit.OnAll) : (int)IntSettings.MaskBit.OnAll;
                bValue = deserializer.Read<bool>("BatchStateError");
                m_BatchStateError = bValue ? ((int)IntSettings.MaskBit.OnSetting + (int)IntSettings.MaskBit.OnAll) : (int)IntSettings.MaskBit.OnAll;
                bValue = deserializer.Read<bool>("BatchListColumnBatchName");
                m_BatchListColumnBatchName = bValue ? ((int)IntSettings.MaskBit.OnSetting + (int)IntSettings.MaskBit.OnAll) : (int)IntSettings.MaskBit.OnAll;
                bValue = deserializer.Read<bool>("BatchListColumnJobName");
                m_BatchListColumnJobName = bValue ? ((int)IntSettings.MaskBit.OnSetting + (int)IntSettings.MaskBit.OnAll) : (int)IntSettings.MaskBit.OnAll;
                bValue = deserializer.Read<bool>("BatchListColumnStatus");
                m_BatchListColumnStatus = bValue ? ((int)IntSettings.MaskBit.OnSetting + (int)IntSettings.MaskBit.OnAll) : (int)IntSettings.MaskBit.OnAll;
                bValue = deserializer.Read<bool>("BatchListColumnOwner");
                m_BatchListColumnOwner = bValue ? ((int)IntSettings.MaskBit.OnSetting + (int)IntSettings.MaskBit.OnAll) : (int)IntSettings.MaskBit.OnAll;
                bValue = deserializer.Read<bool>("BatchListColumnWorkstation");
                m_BatchListColumnWorkstation = bValue ? ((int)IntSettings.MaskBit.OnSetting + (int)IntSettings.MaskBit.OnAll) : (int)IntSettings.MaskBit.OnAll;
                bValue = deserializer.Read<bool>("BatchListColumnPages");
                m_BatchListColumnPages = bValue ? ((int)IntSettings.MaskBit.OnSetting + (int)IntSettings.MaskBit.OnAll) : (int)IntSettings.MaskBit.OnAll;
                bValue = deserializer.Read<bool>("BatchListColumnDocuments");
                m_BatchListColumnDocuments = bValue ? ((int)IntSettings.MaskBit.OnSetting + (int)IntSettings.MaskBit.OnAll) : (int)IntSettings.MaskBit.OnAll;
                bValue = deserializer.Read<bool>("ViewersMove");
                m_ViewersMove = bValue ? ((int)IntSettings.MaskBit.OnSetting + (int)IntSettings.MaskBit.OnAll) : (int)IntSettings.MaskBit.OnAll;
                bValue = deserializer.Read<bool>("MiniToolbarsSave");
                m_MiniToolbarsSave = bValue ? ((int)IntSettings.MaskBit.OnSetting + (int)IntSettings.MaskBit.OnAll) : (int)IntSettings.MaskBit.OnAll;
                // MiniToolbarsSwap is read only from version 2 on. A version 1 file leaves the
                // field at its initializer, OnAll plus OnSetting.
                if (classVersion >= 2)
                {
                    bValue = deserializer.Read<bool>("MiniToolbarsSwap");
                    m_MiniToolbarsSwap = bValue ? ((int)IntSettings.MaskBit.OnSetting + (int)IntSettings.MaskBit.OnAll) : (int)IntSettings.MaskBit.OnAll;
                }
                bValue = deserializer.Read<bool>("AppMenuNew");
                m_AppMenuNew = bValue ? ((int)IntSettings.MaskBit.OnSetting + (int)IntSettings.MaskBit.OnAll) : (int)IntSettings.MaskBit.OnAll;
                bValue = deserializer.Read<bool>("AppMenuSave");
                m_AppMenuSave = bValue ? ((int)IntSettings.MaskBit.OnSetting + (int)IntSettings.MaskBit.OnAll) : (int)IntSettings.MaskBit.OnAll;
                bValue = deserializer.Read<bool>("AppMenuPublish");
                m_AppMenuPublish = bValue ? ((int)IntSettings.MaskBit.OnSetting + (int)IntSettings.MaskBit.OnAll) : (int)IntSettings.MaskBit.OnAll;
                bValue = deserializer.Read<bool>("AppMenuDelete");
                m_AppMenuDelete = bValue ? ((int)IntSettings.MaskBit.OnSetting + (int)IntSettings.MaskBit.OnAll) : (int)IntSettings.MaskBit.OnAll;
            }
            else
            {
                // From version 4 on the masks are stored as ints and read back unchanged.
                m_ShowScanProfileComboBox = deserializer.Read<int>("ShowScanProfileComboBox");
                m_ShowScanProfileButtons = deserializer.Read<int>("ShowScanProfileButtons");
                m_QATLockContent = deserializer.Read<int>("QATLockContent");
                m_QATCut = deserializer.Read<int>("QATCut");
                m_QATCopyPaste = deserializer.Read<int>("QATCopyPaste");
                m_BatchesRename = deserializer.Read<int>("BatchesRename");
                m_BatchesDelete = deserializer.Read<int>("BatchesDelete");
                m_BatchesStartExport = deserializer.Read<int>("BatchesStartExport");
                m_BatchesStopExport = deserializer.Read<int>("BatchesStopExport");
                m_BatchesClose = deserializer.Read<int>("BatchesClose");
                m_BatchesSuspend = deserializer.Read<int>("BatchesSuspend");
                m_BatchesShowAllusers = deserializer.Read<int>("BatchesShowAllUsers");
                m_BatchStateScan = deserializer.Read<int>("BatchStateScan");
                m_BatchStateIndex = deserializer.Read<int>("BatchStateIndex");
                m_BatchStateExport = deserializer.Read<int>("BatchStateExport");
                m_BatchStateExported = deserializer.Read<int>("BatchStateExported");
                m_BatchStateError = deserializer.Read<int>("BatchStateError");
                m_BatchListColumnBatchName = deserializer.Read<int>("BatchListColumnBatchName");
                m_BatchListColumnJobName = deserializer.Read<int>("BatchListColumnJobName");
                m_BatchListColumnStatus = deserializer.Read<int>("BatchListColumnStatus");
                m_BatchListColumnOwner = deserializer.Read<int>("BatchListColumnOwner");
                m_BatchListColumnWorkstation = deserializer.Read<int>("BatchListColumnWorkstation");
                m_BatchListColumnPages = deserializer.Read<int>("BatchListColumnPages");
                m_BatchListColumnDocuments = deserializer.Read<int>("BatchListColumnDocuments");
                m_ViewersMove = deserializer.Read<int>("ViewersMove");
                m_MiniToolbarsSave = deserializer.Read<int>("MiniToolbarsSave");
                m_MiniToolbarsSwap = deserializer.Read<int>("MiniToolbarsSwap");
                m_AppMenuNew = deserializer.Read<int>("AppMenuNew");
                m_AppMenuSave = deserializer.Read<int>("AppMenuSave");
                m_AppMenuPublish = deserializer.Read<int>("AppMenuPublish");
                m_AppMenuDelete = deserializer.Read<int>("AppMenuDelete");
            }
            // Read last, matching its place in Serialize. A null list becomes empty, which leaves
            // each element governed by its mask and ShowAllItems alone.
            Invisible = deserializer.ReadList<string>("Invisible") ?? new List<string>();
        }

        #endregion

        /// <summary>
        /// Each get calls TextSerializer.WriteStream again with the class name, so the stream holds
        /// the state at the moment of the get.
        /// </summary>
        public Stream Stream
        {
            get
            {
                return TextSerializer.WriteStream(typeof(AppRole).Name, this);
            }
        }

        /// <summary>
        /// Counterpart of the Stream property: reads an AppRole stored under the same class name.
        /// </summary>
        public static AppRole Load(Stream stream)
        {
            return TextDeserializer.ReadStream<AppRole>(stream, typeof(AppRole).Name, true);
        }

        /// <summary>
        /// Joins the folder and the role's file name with a backslash, then delegates to
        /// Save(string). For example, rolesPath C:\Roles with RoleType.Scanner gives
        /// C:\Roles\Scanner.xml.
        /// </summary>
        public void Save(RoleType roleType, string rolesPath)
        {
            // build file name
            string roleFileName = string.Format(@"{0}\{1}", rolesPath, AppRole.GetRoleFile(roleType));
            // save it
            Save(roleFileName);
        }

        /// <summary>
        /// Writes the role to a full file path. The folder is created first if missing, and
        /// Directory.CreateDirectory also creates any missing parent folders.
        /// </summary>
        public void Save(string roleFileName)
        {
            string roleFilePath = Path.GetDirectoryName(roleFileName);
            if (!Directory.Exists(roleFilePath))
            {
                Directory.CreateDirectory(roleFilePath);
            }
            // Resets an existing file's attributes to Normal. This clears a read-only flag that
            // would otherwise make the overwrite fail.
            if (File.Exists(roleFileName))
            {
                File.SetAttributes(roleFileName, FileAttributes.Normal);
            }

            // Writes under the class name, the same name Load reads with.
            TextSerializer.WriteFile(roleFileName, typeof(AppRole).Name, this);

            Utilities.UpdateSecurityFile(roleFileName);
        }

        //
        // Get role name
        //
        public static string GetRoleName(RoleType roleType)
        {
            // Only Scanner, Indexer, Exporter and Operator have display names. Every other value,
            // Administrator and Standalone included, yields an empty string.
            switch (roleType)
            {
                case RoleType.Scanner: return c_ScannerRoleName;
                case RoleType.Indexer: return c_IndexerRoleName;
                case RoleType.Exporter: return c_ExporterRoleName;
                case RoleType.Operator: return c_OperatorRoleName;
                default: return string.Empty;
            }
        }

        //
        // Get role type by argument
        //
        public static RoleType GetRoleTypeByArgument(string[] Args)
        {
            // Parses arguments such as -key=value, --key:value or /key=value into a key table,
            // then maps the role value to a RoleType. Returns NotSupport when no role argument has
            // a value and Error for an unrecognised value.
            var parsedArgs = new StringDictionary();

            // The split points are a leading - or --, a leading /, '=' and ':'. A prefixed key
            // with a value splits into three parts: -role=scanner becomes an empty string, role
            // and scanner.
            Regex Parser = new Regex(@"^-{1,2}|^/|=|:", RegexOptions.IgnoreCase | RegexOptions.Compiled);
            // Strips at most one quote character from each end of a value, so 'scanner' or
            // "scanner" becomes scanner.
            Regex Remover = new Regex(@"^['""]?(.*?)['""]?$", RegexOptions.IgnoreCase | RegexOptions.Compiled);
            string Current = null;

            foreach (String Arg in Args)
            {
                // The limit of three parts keeps later separators inside the value: /path=C:\x
                // gives an empty string, path and C:\x. Unprefixed role=s and a bare -role each
                // give two parts and are skipped.
                string[] Parts = Parser.Split(Arg, 3);
                switch (Parts.Length)
                {
                    // Found a value (for the last parameter found (space separator))
                    case 3:
                        Current = Parts[1];
                        // The first value for a key wins and later repeats are ignored.
                        // StringDictionary keys are case-insensitive, so -Role=s and -role=s share
                        // one key.
                        if (!parsedArgs.ContainsKey(Current))
                        {
                            Parts[2] = Remover.Replace(Parts[2], "$1");
                            parsedArgs.Add(Current, Parts[2]);
                        }

                        Current = null;
                        break;
                }
            }

            // A missing role key makes the indexer return null. So an absent role, or an empty
            // value as in -role=, gives NotSupport.
            if (parsedArgs == null || string.IsNullOrEmpty(parsedArgs["role"]))
            {
                return RoleType.NotSupport;
            }

            // Values are compared case-sensitively. -role=Scanner returns Error, while
            // -role=scanner, -role=s and -role=1 all return Scanner.
            switch (parsedArgs["role"])
            {
                case "none":
                case "n":
                case "0":
                    return RoleType.None;
                case "scanner":
                case "s":
                case "1":
                    return RoleType.Scanner;
                case "indexer":
                case "i":
                case "2":
                    return RoleType.Indexer;
                case "exporter":
                case "e":
                case "3":
                    return RoleType.Exporter;
                case "operator":
                case "o":
                case "4":
                    return RoleType.Operator;
                case "administrator":
                case "a":
                case "5":
                    return RoleType.Administrator;
                case "standalone":
                case "std":
                case "6":
                    return RoleType.Standalone;
                default:
                    return RoleType.Error;
            }
        }

        //
        // Get role file name by type
        //
        public static string GetRoleFile(RoleType roleType)
        {
            // Six roles have a file name; any other value gives an empty string.
            switch (roleType)
            {
                case RoleType.Scanner: return c_ScannerRoleFile;
                case RoleType.Indexer: return c_IndexerRoleFile;
                case RoleType.Exporter: return c_ExporterRoleFile;
                case RoleType.Operator: return c_OperatorRoleFile;
                case RoleType.Administrator: return c_AdministratorRoleFile;
                case RoleType.Standalone: return c_StandaloneRoleFile;
                default: return string.Empty;
            }
        }

        /// <summary>
        /// Invisible is a public field, so a caller can set it to null; this method then treats
        /// nothing as hidden. For known ribbon IDs and other IDs alike, the answer is whether the
        /// ID is in Invisible.
        /// </summary>
        public bool IsInvisible(string itemID)
        {
            if (Invisible == null) { return false; }
            if (Items != null && Items.ContainsKey(itemID))
            {
                return IsInvisible(Items[itemID]);
            }
            return Invisible.Contains(itemID);
        }

        private bool IsInvisible(RibbonItemVisible item)
        {
            if (Invisible == null) { return false; }
            return Invisible.Contains(item.RibbonItemID);
        }

        /// <summary>
        /// An ID with no entry in Items counts as not visible. Non-ribbon getters differ: they fall
        /// back on their m_ mask.
        /// </summary>
        public bool GetVisible(string itemID)
        {
            if (!Items.ContainsKey(itemID)) { return false; }
            return GetVisible(Items[itemID]);
        }

        /// <summary>
        /// Checks in order: a null item, the Invisible list, ShowAllItems, then the item's mask.
        /// Invisible therefore overrides ShowAllItems. With ShowAllItems true, any item not in
        /// Invisible is visible whatever its mask holds.
        /// </summary>
        public bool GetVisible(RibbonItemVisible item)
        {
            if (item == null) { return false; }
            if (IsInvisible(item)) { return false; }
            if (ShowAllItems) { return true; }
            // ShowAllItems is false by this point, so the bit tested is OnNone.
            int roleType = ShowAllItems ? (int)IntSettings.MaskBit.OnClient : (int)IntSettings.MaskBit.OnNone;
            return IntSettings.IsSetBit(item.RibbonItemIDValue, roleType);
        }

        /// <summary>
        /// Shared getter for the non-ribbon bool properties. itemID is the property key looked up
        /// in Invisible, and defaultValue is the field's current mask. The checks run in the same
        /// order as GetVisible(RibbonItemVisible), so the final test is on the OnNone bit.
        /// </summary>
        private bool GetVisibleForNonRibbon(string itemID, int defaultValue)
        {
            if (Invisible != null)
            {
                if (Invisible.Contains(itemID)) { return false; }
            }
            if (ShowAllItems) { return true; }
            int roleType = ShowAllItems ? (int)IntSettings.MaskBit.OnClient : (int)IntSettings.MaskBit.OnNone;
            return IntSettings.IsSetBit(defaultValue, roleType);
        }

        /// <summary>
        /// Builds a role from defaults only: every enum-derived ribbon entry indexed in Items, plus
        /// the hidden IDs for the role type. The masks and ShowAllItems keep their initializers,
        /// and Type is not set.
        /// </summary>
        public static AppRole CreateDefaultAppRole(RoleType roleType)
        {
            AppRole role = new AppRole();
            role.Ribbon = CreateDefaultRibbonItemVisible();
            foreach (RibbonItemVisible i in role.Ribbon)
            {
                role.Items.Add(i.RibbonItemID, i);
            }
            role.Invisible = CreateDefaultInvisible(roleType);
            return role;
        }

        /// <summary>
        /// Creates one entry per value of the four ribbon enums, using the member name as
        /// RibbonItemID. Distinct drops repeated values, which Enum.GetValues returns when members
        /// share a number. Names must be unique across all four enums, because callers index the
        /// entries with Dictionary.Add.
        /// </summary>
        private static List<RibbonItemVisible> CreateDefaultRibbonItemVisible()
        {
            List<RibbonItemVisible> list = new List<RibbonItemVisible>();
            //
            // EclipseRibbonTabID
            //
            foreach (EclipseRibbonTabID tabID in Enum.GetValues(typeof(EclipseRibbonTabID)).Cast<EclipseRibbonTabID>().Distinct())
            {
                // tabRescan starts with only OnNone. Every other tab, tab group, item and group
                // type starts with OnAll plus OnSetting.
                if (tabID == EclipseRibbonTabID.tabRescan)
                {
                    RibbonItemVisible item = new RibbonItemVisible();
                    item.RibbonItemID = tabID.ToString();
                    item.RibbonItemIDValue = (int)IntSettings.MaskBit.OnNone;
                    list.Add(item);
                }
                else if (tabID != EclipseRibbonTabID.None)
                {
                    RibbonItemVisible item = new RibbonItemVisible();
                    item.RibbonItemID = tabID.ToString();
                    item.RibbonItemIDValue = (int)IntSettings.MaskBit.OnAll + (int)IntSettings.MaskBit.OnSetting;
                    list.Add(item);
                }
            }
            //
            // EclipseRibbonTabGroupID
            //
            foreach (EclipseRibbonTabGroupID tabGroupID in Enum.GetValues(typeof(EclipseRibbonTabGroupID)).Cast<EclipseRibbonTabGroupID>().Distinct())
            {
                if (tabGroupID != EclipseRibbonTabGroupID.None)
                {
                    RibbonItemVisible item = new RibbonItemVisible();
                    item.RibbonItemID = tabGroupID.ToString();
                    item.RibbonItemIDValue = (int)IntSettings.MaskBit.OnAll + (int)IntSettings.MaskBit.OnSetting;
                    list.Add(item);
                }
            }
            //
            // EclipseRibbonItemID
            //
            foreach (EclipseRibbonItemID itemID in Enum.GetValues(typeof(EclipseRibbonItemID)).Cast<EclipseRibbonItemID>().Distinct())
            {
                switch (itemID)
                {
                    // These Begin and End members get no entry, and neither does None.
                    case EclipseRibbonItemID.barButtonItemBegin:
                    case EclipseRibbonItemID.barButtonItemEnd:
                    case EclipseRibbonItemID.barEditItemBegin:
                    case EclipseRibbonItemID.barEditItemEnd:
                    case EclipseRibbonItemID.barStaticItemBegin:
                    case EclipseRibbonItemID.barStaticItemEnd:
                    case EclipseRibbonItemID.barSubItemBegin:
                    case EclipseRibbonItemID.barSubItemEnd:
                    case EclipseRibbonItemID.Begin:
                    case EclipseRibbonItemID.End:
                        break;
                    default:
                        if (itemID != EclipseRibbonItemID.None)
                        {
                            RibbonItemVisible item = new RibbonItemVisible();
                            item.RibbonItemID = itemID.ToString();
                            item.RibbonItemIDValue = (int)IntSettings.MaskBit.OnAll + (int)IntSettings.MaskBit.OnSetting;
                            list.Add(item);
                        }
                        break;
                }
            }
            //
            // EclipseRibbonGroupType
            //
            foreach (EclipseRibbonGroupType groupType in Enum.GetValues(typeof(EclipseRibbonGroupType)).Cast<EclipseRibbonGroupType>().Distinct())
            {
                if (groupType != EclipseRibbonGroupType.None)
                {
                    RibbonItemVisible item = new RibbonItemVisible();
                    item.RibbonItemID = groupType.ToString();
                    item.RibbonItemIDValue = (int)IntSettings.MaskBit.OnAll + (int)IntSettings.MaskBit.OnSetting;
                    list.Add(item);
                }
            }
            //
            // Done
            //
            return list;
        }

        /// <summary>
        /// Eight ribbon items are hidden for every role type. Standalone also gets the IDs from
        /// CreateDefaultInvisibleForStandalone.
        /// </summary>
        private static List<string> CreateDefaultInvisible(RoleType roleType)
        {
            List<string> list = new List<string>();
            list.Add(EclipseRibbonItemID.barButtonItemRescanSettingsImprinterOnOff.ToString());
            list.Add(EclipseRibbonItemID.barButtonItemRescanSettingsFastFeeding.ToString());
            list.Add(EclipseRibbonItemID.barButtonItemRescanSettingsSlowFeeding.ToString());
            list.Add(EclipseRibbonItemID.barButtonItemRescanSettingsMultifeedDetect.ToString());
            list.Add(EclipseRibbonItemID.barButtonItemScanSettingsColorModeInvert.ToString());
            list.Add(EclipseRibbonItemID.barButtonItemPageEditingCropSubmit.ToString());
            list.Add(EclipseRibbonItemID.barButtonItemPageEditingCropCancel.ToString());
            list.Add(EclipseRibbonItemID.barSubItemScanSettingsMaintenance.ToString());
            if (roleType == RoleType.Standalone)
            {
                list.AddRange(CreateDefaultInvisibleForStandalone().ToArray());
            }
            return list;
        }

        private static List<string> CreateDefaultInvisibleForStandalone()
        {
            // Holds two kinds of ID. The first ten are property keys checked by
            // GetVisibleForNonRibbon; the last eight are ribbon item names checked by GetVisible
            // and IsInvisible.
            List<string> list = new List<string>();
            //
            // AppRole
            //
            list.Add("AppMenuPublish");
            list.Add("BatchesClose");
            list.Add("BatchesSuspend");
            list.Add("BatchStateScan");
            list.Add("BatchStateIndex");
            list.Add("BatchStateExport");
            list.Add("BatchStateExported");
            list.Add("BatchStateError");
            list.Add("BatchListColumnOwner");
            list.Add("BatchListColumnWorkstation");
            //
            // EclipseRibbonItemID
            //
            list.Add(EclipseRibbonItemID.barButtonItemNext.ToString());
            list.Add(EclipseRibbonItemID.barButtonItemClose.ToString());
            list.Add(EclipseRibbonItemID.barButtonItemSuspend.ToString());
            list.Add(EclipseRibbonItemID.barButtonItemAutoExport.ToString());
            list.Add(EclipseRibbonItemID.barButtonItemPublishJob.ToString());
            list.Add(EclipseRibbonItemID.barButtonItemPublishJobAsTemplate.ToString());
            list.Add(EclipseRibbonItemID.barButtonItemPublishScanProfile.ToString());
            list.Add(EclipseRibbonItemID.barButtonItemPublishScanProfiles.ToString());
            //
            // Done
            //
            return list;
        }

        /// <summary>
        /// Scans Ribbon linearly, so it also finds entries that SetRibbonItemIDValue appended
        /// without adding to Items. It returns the raw bit for the current mode: OnClient when
        /// ShowAllItems is true, OnNone otherwise. Unlike GetVisible it ignores Invisible and has
        /// no ShowAllItems shortcut. An unknown ID gives false.
        /// </summary>
        public bool GetRibbonItemIDValue(string itemID)
        {
            foreach (RibbonItemVisible roleItem in Ribbon)
            {
                if (roleItem.RibbonItemID == itemID)
                {
                    int setBit = ShowAllItems ? (int)IntSettings.MaskBit.OnClient : (int)IntSettings.MaskBit.OnNone;
                    return IntSettings.IsSetBit(roleItem.RibbonItemIDValue, setBit);
                }
            }
            return false;
        }

        /// <summary>
        /// Updates the first entry with a matching ID in place. Otherwise it creates an entry
        /// starting from RibbonItemVisible's own default mask, applies the value and appends the
        /// entry to Ribbon only, not to Items.
        /// </summary>
        public void SetRibbonItemIDValue(string itemID, bool value)
        {
            int flags = 0;
            foreach (RibbonItemVisible roleItem in Ribbon)
            {
                if (roleItem.RibbonItemID == itemID)
                {
                    flags = roleItem.RibbonItemIDValue;
                    IntSettings.SetBitSetting(ref flags, value, ShowAllItems);
                    roleItem.RibbonItemIDValue = flags;
                    return;
                }
            }
            // Reached only when no entry matched itemID.
            RibbonItemVisible item = new RibbonItemVisible();
            item.RibbonItemID = itemID;
            flags = item.RibbonItemIDValue;
            IntSettings.SetBitSetting(ref flags, value, ShowAllItems);
            item.RibbonItemIDValue = flags;
            Ribbon.Add(item);
        }

        /// <summary>
        /// Finds both entries in one pass of Ribbon and stops once both are found. An unknown
        /// childID changes nothing. An unknown parentID sets the child's Parent to null, clearing
        /// any earlier parent.
        /// </summary>
        public void SetParent(string childID, string parentID)
        {
            RibbonItemVisible child = null;
            RibbonItemVisible parent = null;
            foreach (RibbonItemVisible roleItem in Ribbon)
            {
                if (roleItem.RibbonItemID == childID)
                {
                    child = roleItem;
                }
                if (roleItem.RibbonItemID == parentID)
                {
                    parent = roleItem;
                }
                if (child != null && parent != null)
                {
                    break;
                }
            }
            if (child != null)
            {
                child.Parent = parent;
            }
        }

        /// <summary>
        /// Looks the child up in Items, not Ribbon. An empty string comes back for unknown IDs, for
        /// entries added only to Ribbon, and for entries without a parent.
        /// </summary>
        public string GetParentID(string childID)
        {
            if (Items == null || !Items.ContainsKey(childID)) { return string.Empty; }
            if (Items[childID].Parent != null)
            {
                return Items[childID].Parent.RibbonItemID;
            }
            return string.Empty;
        }
    }
}
