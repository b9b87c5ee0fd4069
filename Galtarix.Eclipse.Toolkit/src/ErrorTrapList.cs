/*
 * Keeps an ErrorTrap for each scanner error trap the toolkit handles, filled from one trap
 * settings object. The constructor creates that object, stores it on ToolkitManager.TrapSettings
 * and builds a dictionary keyed by setting ID; one entry is added only for a particular OEM code
 * read from configuration. GetItem and Refresh both go through RefreshTrap, which reads each
 * trap's fields from the settings and narrows the stored action, with VerifyAction's help, to what
 * the trap supports. GetSetting and SetSetting pass straight through to the same settings object.
 * SettingValues is a separate holder that compares a category and an array of values element by
 * element.
 */
using System;
using System.Collections.Generic;

namespace Galtarix.Eclipse.Toolkit
{
    public class ErrorTrapList
    {
        /// <summary>
        /// One instance is shared by this list and ToolkitManager. Refresh calls Serialize(1) on it
        /// before rereading the traps, and every ErrorTrap field is read from it.
        /// </summary>
        private TRAPSETTINGSLib.TrapSet m_TrapSettings;

        /// <summary>
        /// Keyed by setting ID. The initial capacity of 16 is below the number of traps added, so
        /// the dictionary grows during construction. Each ID may be added only once, because
        /// Dictionary.Add throws on a duplicate key.
        /// </summary>
        private Dictionary<TRAPSETTINGSLib.eCondor_SettingID, ErrorTrap> m_Traps = new Dictionary<TRAPSETTINGSLib.eCondor_SettingID, ErrorTrap>(16);

        public ErrorTrapList()
        {
            // Created before the traps are listed and stored on ToolkitManager.TrapSettings, so
            // ToolkitManager holds this same instance.
            m_TrapSettings = new TRAPSETTINGSLib.TrapSetClass();
            ToolkitManager.TrapSettings = m_TrapSettings;

            string oemCode = "";
            // Reads the OEM code from the configuration store. It is compared below to decide
            // whether the multiple-feed trap is listed.
            ZalnoNo.KCIOConfigParam.GetConfigParamStr("KFXREGISTRY\\Registry\\HKEY_LOCAL_MACHINE\\Software\\Galtarix\\Condor", "OEMCODE", out oemCode);

            // Collect the list of error traps we care about
            m_Traps.Add(TRAPSETTINGSLib.eCondor_SettingID.SETID_TRAP_NONE, new ErrorTrap(TRAPSETTINGSLib.eCondor_SettingID.SETID_TRAP_NONE));
            m_Traps.Add(TRAPSETTINGSLib.eCondor_SettingID.SETID_TRAP_NEXT_IMAGE_NOT_AVAILABLE, new ErrorTrap(TRAPSETTINGSLib.eCondor_SettingID.SETID_TRAP_NEXT_IMAGE_NOT_AVAILABLE));
            m_Traps.Add(TRAPSETTINGSLib.eCondor_SettingID.SETID_TRAP_FEEDER_MALFUNCTION, new ErrorTrap(TRAPSETTINGSLib.eCondor_SettingID.SETID_TRAP_FEEDER_MALFUNCTION));
            m_Traps.Add(TRAPSETTINGSLib.eCondor_SettingID.SETID_TRAP_SCAN_WINDOW_NOT_READY, new ErrorTrap(TRAPSETTINGSLib.eCondor_SettingID.SETID_TRAP_SCAN_WINDOW_NOT_READY));
            // The multiple-feed trap is listed only for this OEM code. For any other code, GetItem
            // for that ID falls back to the generic entry.
            if (oemCode == "CANON")
            {
                m_Traps.Add(TRAPSETTINGSLib.eCondor_SettingID.SETID_TRAP_MULTIPLE_FEED, new ErrorTrap(TRAPSETTINGSLib.eCondor_SettingID.SETID_TRAP_MULTIPLE_FEED));
            }
            m_Traps.Add(TRAPSETTINGSLib.eCondor_SettingID.SETID_TRAP_LATE_PAPER_FEED, new ErrorTrap(TRAPSETTINGSLib.eCondor_SettingID.SETID_TRAP_LATE_PAPER_FEED));
            m_Traps.Add(TRAPSETTINGSLib.eCondor_SettingID.SETID_TRAP_PAPER_FEED_JAM, new ErrorTrap(TRAPSETTINGSLib.eCondor_SettingID.SETID_TRAP_PAPER_FEED_JAM));
            m_Traps.Add(TRAPSETTINGSLib.eCondor_SettingID.SETID_TRAP_BUFFER_OVERFLOW, new ErrorTrap(TRAPSETTINGSLib.eCondor_SettingID.SETID_TRAP_BUFFER_OVERFLOW));
            m_Traps.Add(TRAPSETTINGSLib.eCondor_SettingID.SETID_TRAP_PIH_NOT_APPROVED, new ErrorTrap(TRAPSETTINGSLib.eCondor_SettingID.SETID_TRAP_PIH_NOT_APPROVED));
            m_Traps.Add(TRAPSETTINGSLib.eCondor_SettingID.SETID_TRAP_OUT_OF_PAPER, new ErrorTrap(TRAPSETTINGSLib.eCondor_SettingID.SETID_TRAP_OUT_OF_PAPER));
            m_Traps.Add(TRAPSETTINGSLib.eCondor_SettingID.SETID_TRAP_BED_DISTANCE_MISMATCH, new ErrorTrap(TRAPSETTINGSLib.eCondor_SettingID.SETID_TRAP_BED_DISTANCE_MISMATCH));
            m_Traps.Add(TRAPSETTINGSLib.eCondor_SettingID.SETID_TRAP_DUPLEX_OUT_OF_SYNC, new ErrorTrap(TRAPSETTINGSLib.eCondor_SettingID.SETID_TRAP_DUPLEX_OUT_OF_SYNC));
            m_Traps.Add(TRAPSETTINGSLib.eCondor_SettingID.SETID_TRAP_BLANK_PAGE_NOTIFICATION, new ErrorTrap(TRAPSETTINGSLib.eCondor_SettingID.SETID_TRAP_BLANK_PAGE_NOTIFICATION));
            m_Traps.Add(TRAPSETTINGSLib.eCondor_SettingID.SETID_TRAP_PAPER_DETECT_NOT_CLEAR, new ErrorTrap(TRAPSETTINGSLib.eCondor_SettingID.SETID_TRAP_PAPER_DETECT_NOT_CLEAR));
            m_Traps.Add(TRAPSETTINGSLib.eCondor_SettingID.SETID_TRAP_HOLE_PUNCH_ENCOUNTERED, new ErrorTrap(TRAPSETTINGSLib.eCondor_SettingID.SETID_TRAP_HOLE_PUNCH_ENCOUNTERED));
            m_Traps.Add(TRAPSETTINGSLib.eCondor_SettingID.SETID_TRAP_PAPER_WIDTH_CHANGED, new ErrorTrap(TRAPSETTINGSLib.eCondor_SettingID.SETID_TRAP_PAPER_WIDTH_CHANGED));
            m_Traps.Add(TRAPSETTINGSLib.eCondor_SettingID.SETID_TRAP_EXCESSIVE_SKEW, new ErrorTrap(TRAPSETTINGSLib.eCondor_SettingID.SETID_TRAP_EXCESSIVE_SKEW));
            m_Traps.Add(TRAPSETTINGSLib.eCondor_SettingID.SETID_TRAP_INADEQUATE_WIDTH, new ErrorTrap(TRAPSETTINGSLib.eCondor_SettingID.SETID_TRAP_INADEQUATE_WIDTH));
            m_Traps.Add(TRAPSETTINGSLib.eCondor_SettingID.SETID_TRAP_PATCHCODE_ERROR, new ErrorTrap(TRAPSETTINGSLib.eCondor_SettingID.SETID_TRAP_PATCHCODE_ERROR));
            m_Traps.Add(TRAPSETTINGSLib.eCondor_SettingID.SETID_TRAP_INVALID_PAPER_LENGTH, new ErrorTrap(TRAPSETTINGSLib.eCondor_SettingID.SETID_TRAP_INVALID_PAPER_LENGTH));
            // This entry is also the fallback that GetItem returns for any ID missing from the
            // dictionary, so it has to be present.
            m_Traps.Add(TRAPSETTINGSLib.eCondor_SettingID.SETID_TRAP_SCANNER_EXPRESS_CONFIDENCE, new ErrorTrap(TRAPSETTINGSLib.eCondor_SettingID.SETID_TRAP_SCANNER_EXPRESS_CONFIDENCE));
            m_Traps.Add(TRAPSETTINGSLib.eCondor_SettingID.SETID_TRAP_HOME_POSITION_NOT_FOUND, new ErrorTrap(TRAPSETTINGSLib.eCondor_SettingID.SETID_TRAP_HOME_POSITION_NOT_FOUND));
            m_Traps.Add(TRAPSETTINGSLib.eCondor_SettingID.SETID_TRAP_MUTLIFEED_LENGTH, new ErrorTrap(TRAPSETTINGSLib.eCondor_SettingID.SETID_TRAP_MUTLIFEED_LENGTH));
            m_Traps.Add(TRAPSETTINGSLib.eCondor_SettingID.SETID_TRAP_LATE_PAPER_JAM, new ErrorTrap(TRAPSETTINGSLib.eCondor_SettingID.SETID_TRAP_LATE_PAPER_JAM));
            m_Traps.Add(TRAPSETTINGSLib.eCondor_SettingID.SETID_TRAP_COVER_OPEN, new ErrorTrap(TRAPSETTINGSLib.eCondor_SettingID.SETID_TRAP_COVER_OPEN));
            m_Traps.Add(TRAPSETTINGSLib.eCondor_SettingID.SETID_TRAP_TOP_COUNT_EXCEEDED, new ErrorTrap(TRAPSETTINGSLib.eCondor_SettingID.SETID_TRAP_TOP_COUNT_EXCEEDED));
            m_Traps.Add(TRAPSETTINGSLib.eCondor_SettingID.SETID_TRAP_TOP_THICKNESS_EXCEEDED, new ErrorTrap(TRAPSETTINGSLib.eCondor_SettingID.SETID_TRAP_TOP_THICKNESS_EXCEEDED));
            m_Traps.Add(TRAPSETTINGSLib.eCondor_SettingID.SETID_TRAP_FLIP_NOTIFICATION, new ErrorTrap(TRAPSETTINGSLib.eCondor_SettingID.SETID_TRAP_FLIP_NOTIFICATION));
            m_Traps.Add(TRAPSETTINGSLib.eCondor_SettingID.SETID_TRAP_BACK_PATCH_ERROR, new ErrorTrap(TRAPSETTINGSLib.eCondor_SettingID.SETID_TRAP_BACK_PATCH_ERROR));
            m_Traps.Add(TRAPSETTINGSLib.eCondor_SettingID.SETID_TRAP_PIH_BOTTOM_COUNT_EXCEEDED, new ErrorTrap(TRAPSETTINGSLib.eCondor_SettingID.SETID_TRAP_PIH_BOTTOM_COUNT_EXCEEDED));
            m_Traps.Add(TRAPSETTINGSLib.eCondor_SettingID.SETID_TRAP_PIH_BOTTOM_THICKNESS_EXCEEDED, new ErrorTrap(TRAPSETTINGSLib.eCondor_SettingID.SETID_TRAP_PIH_BOTTOM_THICKNESS_EXCEEDED));
            m_Traps.Add(TRAPSETTINGSLib.eCondor_SettingID.SETID_TRAP_TOP_BOTTOM_MISMATCH, new ErrorTrap(TRAPSETTINGSLib.eCondor_SettingID.SETID_TRAP_TOP_BOTTOM_MISMATCH));
            // After every reread, Refresh sets this trap's Units to "%".
            m_Traps.Add(TRAPSETTINGSLib.eCondor_SettingID.SETID_TRAP_LOW_OUTSIDE_ILLUMINATION, new ErrorTrap(TRAPSETTINGSLib.eCondor_SettingID.SETID_TRAP_LOW_OUTSIDE_ILLUMINATION));
            m_Traps.Add(TRAPSETTINGSLib.eCondor_SettingID.SETID_TRAP_FILE_SYSTEM_ERROR, new ErrorTrap(TRAPSETTINGSLib.eCondor_SettingID.SETID_TRAP_FILE_SYSTEM_ERROR));
            m_Traps.Add(TRAPSETTINGSLib.eCondor_SettingID.SETID_TRAP_UNRECOGNIZED_PC_REQ, new ErrorTrap(TRAPSETTINGSLib.eCondor_SettingID.SETID_TRAP_UNRECOGNIZED_PC_REQ));
            m_Traps.Add(TRAPSETTINGSLib.eCondor_SettingID.SETID_TRAP_RESOLUTION_CHANGED, new ErrorTrap(TRAPSETTINGSLib.eCondor_SettingID.SETID_TRAP_RESOLUTION_CHANGED));
        }

        /// <summary>
        /// Returns the listed trap for id, or the shared SCANNER_EXPRESS_CONFIDENCE entry when id
        /// is not listed; in that case the returned object's ErrorID is that entry's ID, not id.
        /// Either way the trap is reread from the settings first, so callers see current values
        /// without calling Refresh.
        /// </summary>
        public ErrorTrap GetItem(TRAPSETTINGSLib.eCondor_SettingID id)
        {
            ErrorTrap et = null;

            if (m_Traps.ContainsKey(id))
            {
                et = m_Traps[id];
            }
            else
            {
                // We have a generic hardware error.
                et = m_Traps[TRAPSETTINGSLib.eCondor_SettingID.SETID_TRAP_SCANNER_EXPRESS_CONFIDENCE];
            }

            RefreshTrap(et);
            return et;
        }

        /// <summary>
        /// Returns the raw boxed value. RefreshTrap shows how each field is unboxed, for example as
        /// uint for integer fields.
        /// </summary>
        public object GetSetting(TRAPSETTINGSLib.eCondor_SettingID id, int index, int field)
        {
            object value;
            value = m_TrapSettings.GetSetting(id, index, field);

            return value;
        }

        /// <summary>
        /// Passes value by ref to the settings object's SetSetting, which takes its arguments in a
        /// different order: value before index and field.
        /// </summary>
        public void SetSetting(TRAPSETTINGSLib.eCondor_SettingID id, int index, TRAPSETTINGSLib.eCondor_SettingField field, object value)
        {
            m_TrapSettings.SetSetting(id, ref value, index, field);
        }

        /// <summary>
        /// Calls Serialize(1) on the settings, then rereads every trap from them. The Units special
        /// case must come after the loop, because RefreshTrap resets each trap's Units to an empty
        /// string.
        /// </summary>
        public void Refresh()
        {
            m_TrapSettings.Serialize(1);
            foreach (ErrorTrap et in m_Traps.Values)
            {
                RefreshTrap(et);
            }

            // Any special cases.
            m_Traps[TRAPSETTINGSLib.eCondor_SettingID.SETID_TRAP_LOW_OUTSIDE_ILLUMINATION].Units = "%";
        }
        
        /// <summary>
        /// Loads one trap's fields from index 0 of its settings. Integer fields are unboxed as uint
        /// before converting, so the settings must return them boxed as uint; unboxing a boxed uint
        /// straight to int throws InvalidCastException. Threshold keeps only the low 16 bits, so
        /// 70000 becomes 4464.
        /// </summary>
        private void RefreshTrap(ErrorTrap etrap)
        {
            // Skip the filler ErrorTrap for eCondor_SettingID.SETID_TRAP_NONE

            if (etrap.ErrorID == TRAPSETTINGSLib.eCondor_SettingID.SETID_TRAP_NONE)
            {
                return;
            }

            etrap.Configurable = (int)(uint)m_TrapSettings.GetSetting(etrap.ErrorID, 0, (int)TRAPSETTINGSLib.eCondor_SettingField.SF_BTRAP_CONFIGURABLE);
            // Convert.ToBoolean counts any nonzero numeric value as true.
            etrap.HasThreshold = System.Convert.ToBoolean(m_TrapSettings.GetSetting(etrap.ErrorID, 0, (int)TRAPSETTINGSLib.eCondor_SettingField.SF_BTRAP_HAS_THRESHOLD));
            etrap.Threshold = (short)(uint)m_TrapSettings.GetSetting(etrap.ErrorID, 0, (int)TRAPSETTINGSLib.eCondor_SettingField.SF_TRAP_THRESHOLD);
            etrap.Action = (TRAPSETTINGSLib.eCondor_TrapAction)(int)(uint)m_TrapSettings.GetSetting(etrap.ErrorID, 0, (int)TRAPSETTINGSLib.eCondor_SettingField.SF_TRAP_ACTION);
            etrap.ErrorName = (string)m_TrapSettings.GetSetting(etrap.ErrorID, 0, (int)TRAPSETTINGSLib.eCondor_SettingField.SF_STRING_TRAP_ERROR_NAME);
            etrap.ErrorResolveMsg = (string)m_TrapSettings.GetSetting(etrap.ErrorID, 0, (int)TRAPSETTINGSLib.eCondor_SettingField.SF_STRING_TRAP_ERROR_RESOLVE_MESSAGE);
            // ActionCapabilities is the mask of actions this trap supports. Both checks below
            // narrow Action against it.
            etrap.ActionCapabilities = (int)(uint)m_TrapSettings.GetSetting(etrap.ErrorID, 0, (int)TRAPSETTINGSLib.eCondor_SettingField.SF_TRAP_ACTION_CAPABILITIES);

            // 3.2 RTM shipped having the INFO_ONLY action on the PC REQ incorrect.
            etrap.Action = VerifyAction(etrap.Action, etrap.ActionCapabilities);

            // Validate the defaults against the supported ones.  For the Galtarix 450 FP, the defaults use bits not all
            // supported by the scanners
            if (((int)etrap.Action & etrap.ActionCapabilities) == 0)
            {
                // Action has no bit in common with the capabilities, which happens only when
                // VerifyAction returned its input unchanged. IGNORE is then used whatever the mask
                // holds.
                etrap.Action = TRAPSETTINGSLib.eCondor_TrapAction.COND_TA_IGNORE;
            }
            else
            {
                // Keeps only the supported bits. When VerifyAction has picked a single supported
                // flag, this leaves Action as it was.
                etrap.Action = etrap.Action & (TRAPSETTINGSLib.eCondor_TrapAction)etrap.ActionCapabilities;
            }

            // Some settings are strings
            etrap.Units = "";
            // The correction tab is unboxed as uint in the same way, then cast to eCondor_Tab.
            etrap.CorrectionTab = (TRAPSETTINGSLib.eCondor_Tab)(int)(uint)(m_TrapSettings.GetSetting(etrap.ErrorID, 0, (int)TRAPSETTINGSLib.eCondor_SettingField.SF_INT_TRAP_CORRECTION_TAB));
        }

        /// <summary>
        /// Reduces an action mask to one action. The candidates are the requested bits the trap
        /// supports, or every supported bit when none overlap, and the first match in the order
        /// INFO, IGNORE, AUTO, RESUME, CANCEL wins. For example, a request for AUTO on a trap that
        /// supports IGNORE and CANCEL has no overlap, so the candidates become IGNORE and CANCEL
        /// and IGNORE is returned. If the candidates carry none of these five bits, testAction
        /// comes back unchanged.
        /// </summary>
        private TRAPSETTINGSLib.eCondor_TrapAction VerifyAction(TRAPSETTINGSLib.eCondor_TrapAction testAction, long actionMask)
        {
            long maskedActions = (long) testAction & actionMask;
            if (maskedActions == 0)
            {
                maskedActions = actionMask;
            }

            if ((maskedActions & (long) TRAPSETTINGSLib.eCondor_TrapAction.COND_TA_INFO) != 0)
            {
                return TRAPSETTINGSLib.eCondor_TrapAction.COND_TA_INFO;

            }
            else if ((maskedActions & (long) TRAPSETTINGSLib.eCondor_TrapAction.COND_TA_IGNORE) != 0)
            {
                return TRAPSETTINGSLib.eCondor_TrapAction.COND_TA_IGNORE;

            }
            else if ((maskedActions & (long) TRAPSETTINGSLib.eCondor_TrapAction.COND_TA_AUTO) != 0)
            {
                return TRAPSETTINGSLib.eCondor_TrapAction.COND_TA_AUTO;

            }
            else if ((maskedActions & (long) TRAPSETTINGSLib.eCondor_TrapAction.COND_TA_RESUME) != 0)
            {
                return TRAPSETTINGSLib.eCondor_TrapAction.COND_TA_RESUME;

            }
            else if ((maskedActions & (long) TRAPSETTINGSLib.eCondor_TrapAction.COND_TA_CANCEL) != 0)
            {
                return TRAPSETTINGSLib.eCondor_TrapAction.COND_TA_CANCEL;

                // We have so few actions, if want default, return unaltered.

            }
            else
            {
                return testAction;
            }
        }
    }

    /// <summary>
    /// Pairs an optional category with a fixed-length array of values and gives them value
    /// equality. Two instances with the same category and equal elements compare equal and hash
    /// alike.
    /// </summary>
    public class SettingValues
    {
        public Nullable<UInt32> Category;
        public object[] Values;

        /// <summary>
        /// Sizes the array once, to count, with every slot starting as null.
        /// </summary>
        public SettingValues(Nullable<UInt32> category, int count)
        {
            Category = category;
            Values = new object[count];
        }

        /// <summary>
        /// Equal only when the categories match (two null categories count as equal), the arrays
        /// are the same length, and every pair of elements is equal under object.Equals, which also
        /// treats two nulls as equal. Two empty arrays with the same category are equal. obj must
        /// be a SettingValues; any other type fails the cast.
        /// </summary>
        public override bool Equals(object obj)
        {
            bool isEqual = false;

            SettingValues other = (SettingValues)obj;

            if (Category == other.Category && Values.Length == other.Values.Length)
            {
                isEqual = true;
                // Stops at the first unequal pair, which leaves isEqual false.
                for (int i=0;i<Values.Length;i++)
                {
                    isEqual = object.Equals(Values[i], other.Values[i]);
                    if (!isEqual)
                    {
                        break;
                    }
                }
            }

            return isEqual;
        }

        public override int GetHashCode()
        {
            // Mixes the category, the array length and each element, so instances that Equals
            // calls equal get the same hash. A null category hashes to 0. For a null category with
            // values {null, 5}: 0 ^ 2 = 2, then 2*31+0 = 62, then 62*31+5 = 1927.
            int hash = Category.GetHashCode() ^ Values.Length;
            foreach (object v in Values)
            {
                // unchecked lets the running product wrap around instead of throwing when the
                // build checks for overflow.
                hash = unchecked(hash * 31 + (v == null ? 0 : v.GetHashCode()));
            }
            return hash;
        }
    }
}
