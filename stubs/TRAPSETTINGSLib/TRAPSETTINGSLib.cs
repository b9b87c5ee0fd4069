// Stand-in for the TRAPSETTINGSLib COM library: the trap settings are kept in memory; Serialize saves them and loads them back.
using System.Collections.Generic;

namespace TRAPSETTINGSLib
{
    public enum eCondor_SettingID
    {
        SETID_TRAP_NONE = 0,
        SETID_TRAP_NEXT_IMAGE_NOT_AVAILABLE,
        SETID_TRAP_FEEDER_MALFUNCTION,
        SETID_TRAP_SCAN_WINDOW_NOT_READY,
        SETID_TRAP_MULTIPLE_FEED,
        SETID_TRAP_LATE_PAPER_FEED,
        SETID_TRAP_PAPER_FEED_JAM,
        SETID_TRAP_BUFFER_OVERFLOW,
        SETID_TRAP_PIH_NOT_APPROVED,
        SETID_TRAP_OUT_OF_PAPER,
        SETID_TRAP_BED_DISTANCE_MISMATCH,
        SETID_TRAP_DUPLEX_OUT_OF_SYNC,
        SETID_TRAP_BLANK_PAGE_NOTIFICATION,
        SETID_TRAP_PAPER_DETECT_NOT_CLEAR,
        SETID_TRAP_HOLE_PUNCH_ENCOUNTERED,
        SETID_TRAP_PAPER_WIDTH_CHANGED,
        SETID_TRAP_EXCESSIVE_SKEW,
        SETID_TRAP_INADEQUATE_WIDTH,
        SETID_TRAP_PATCHCODE_ERROR,
        SETID_TRAP_INVALID_PAPER_LENGTH,
        SETID_TRAP_SCANNER_EXPRESS_CONFIDENCE,
        SETID_TRAP_HOME_POSITION_NOT_FOUND,
        SETID_TRAP_MUTLIFEED_LENGTH,
        SETID_TRAP_LATE_PAPER_JAM,
        SETID_TRAP_COVER_OPEN,
        SETID_TRAP_TOP_COUNT_EXCEEDED,
        SETID_TRAP_TOP_THICKNESS_EXCEEDED,
        SETID_TRAP_FLIP_NOTIFICATION,
        SETID_TRAP_BACK_PATCH_ERROR,
        SETID_TRAP_PIH_BOTTOM_COUNT_EXCEEDED,
        SETID_TRAP_PIH_BOTTOM_THICKNESS_EXCEEDED,
        SETID_TRAP_TOP_BOTTOM_MISMATCH,
        SETID_TRAP_LOW_OUTSIDE_ILLUMINATION,
        SETID_TRAP_FILE_SYSTEM_ERROR,
        SETID_TRAP_UNRECOGNIZED_PC_REQ,
        SETID_TRAP_RESOLUTION_CHANGED
    }

    public enum eCondor_SettingField
    {
        SF_BTRAP_CONFIGURABLE,
        SF_BTRAP_HAS_THRESHOLD,
        SF_TRAP_THRESHOLD,
        SF_TRAP_ACTION,
        SF_TRAP_ACTION_CAPABILITIES,
        SF_STRING_TRAP_ERROR_NAME,
        SF_STRING_TRAP_ERROR_RESOLVE_MESSAGE,
        SF_INT_TRAP_CORRECTION_TAB
    }

    public enum eCondor_TrapAction
    {
        COND_TA_INFO = 1,
        COND_TA_IGNORE = 2,
        COND_TA_AUTO = 4,
        COND_TA_RESUME = 8,
        COND_TA_CANCEL = 16
    }

    public enum eCondor_Tab
    {
    }

    public enum TrapSetupSerialization
    {
        Save = 0,
        Load = 1
    }

    public interface ICondorSetting
    {
        object GetSetting(eCondor_SettingID id, int index, int field);
        void SetSetting(eCondor_SettingID id, ref object value, int index, eCondor_SettingField field);
        void Serialize(short mode);
    }

    /// <summary>
    /// Each value is kept under its setting, index and field, and returned as it was set (null if
    /// never set). Serialize(Save) stores a copy that every TrapSet shares; Serialize(Load) takes
    /// that copy back.
    /// </summary>
    public class TrapSet : ICondorSetting
    {
        private static readonly object s_Lock = new object();
        private static Dictionary<string, object> s_Saved = new Dictionary<string, object>();
        private Dictionary<string, object> m_Values = new Dictionary<string, object>();

        public object GetSetting(eCondor_SettingID id, int index, int field)
        {
            object value;
            m_Values.TryGetValue(Key(id, index, field), out value);
            return value;
        }

        public void SetSetting(eCondor_SettingID id, ref object value, int index, eCondor_SettingField field)
        {
            m_Values[Key(id, index, (int)field)] = value;
        }

        public void Serialize(short mode)
        {
            lock (s_Lock)
            {
                if (mode == (short)TrapSetupSerialization.Load)
                {
                    m_Values = new Dictionary<string, object>(s_Saved);
                }
                else
                {
                    s_Saved = new Dictionary<string, object>(m_Values);
                }
            }
        }

        private static string Key(eCondor_SettingID id, int index, int field)
        {
            return (int)id + "/" + index + "/" + field;
        }
    }

    public class TrapSetClass : TrapSet
    {
    }
}
