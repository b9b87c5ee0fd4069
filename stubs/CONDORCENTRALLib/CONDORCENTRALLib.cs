// Stand-in for the CONDORCENTRALLib COM library (the Central UI settings object): the settings are kept in memory; Serialize saves them and loads them back.
using System.Collections.Generic;

namespace CONDORCENTRALLib
{
    public enum eCondor_SettingID
    {
        eCondor_qnUNKNOWN = 0,
        Setting_Profile_ActiveName,
        Setting_Profile_Name_A,
        Setting_Profile_Name_N,
        Setting_UseCmDir,
        eCondor_qnADVANCEDTHRESHOLDENABLE,
        eCondor_qnADVANCEDTHRESHOLDPERFORMANCE,
        eCondor_qnAUTOBRIGHTNESS,
        eCondor_qnAUTOCONTRAST,
        eCondor_qnAUTOCONTRASTSENSITIVITY,
        eCondor_qnAnalyzeColor,
        eCondor_qnBACKGROUNDCHOICE,
        eCondor_qnBACKGROUND_BLEACH_AGGRESSIVENESS,
        eCondor_qnBACKGROUND_BLEACH_CHOICE,
        eCondor_qnBACKGROUND_BLEACH_ENABLE,
        eCondor_qnBLANK_PAGE_CONTENT_SENSITIVITY,
        eCondor_qnBLANK_PAGE_DELETION_ENABLE,
        eCondor_qnBLANK_PAGE_DETECT_ONLY,
        eCondor_qnBRIGHTNESS,
        eCondor_qnCLIPENABLE,
        eCondor_qnCLIPHEIGHT,
        eCondor_qnCLIPLEFT,
        eCondor_qnCLIPTOP,
        eCondor_qnCLIPWIDTH,
        eCondor_qnCLUT_BRIGHTNESS,
        eCondor_qnCLUT_CONTRAST,
        eCondor_qnCLUT_GAMMA,
        eCondor_qnCOLOR,
        eCondor_qnCOLORAGGRESIVENESS,
        eCondor_qnCOLORDETCOLORSELECTIONCHOICE,
        eCondor_qnCOLORDETCONTENTAGGRESSIVENESS,
        eCondor_qnCOLORDETENABLE,
        eCondor_qnCOLORDETSMALLOBJAGGRESSIVENESS,
        eCondor_qnCOLORDETSMALLOBJENABLE,
        eCondor_qnCOLORSATURATION,
        eCondor_qnCOLORSELECTIONCHOICE,
        eCondor_qnCOLORSWITCHING,
        eCondor_qnCONTRAST,
        eCondor_qnCROPENABLE,
        eCondor_qnDESKEWCONTENTENABLE,
        eCondor_qnDESKEWEDGESENABLE,
        eCondor_qnDESPEC,
        eCondor_qnDESPECENABLE,
        eCondor_qnDETECTORIENTATION,
        eCondor_qnDILATE,
        eCondor_qnDROP_BG_COLOR_FOR_BITONAL_FG,
        eCondor_qnEDGECLEANUPENABLE,
        eCondor_qnEDGEFILLENABLE,
        eCondor_qnFILTERENABLE,
        eCondor_qnFillHolesEnable,
        eCondor_qnGLUT_BRIGHTNESS,
        eCondor_qnGLUT_CONTRAST,
        eCondor_qnGLUT_GAMMA,
        eCondor_qnGRAYSCALEDESKEW,
        eCondor_qnHALFTONE,
        eCondor_qnHALFTONEENABLE,
        eCondor_qnIGNORE_HOLES_ENABLE,
        eCondor_qnINTELLIGENTCLEANUPENABLE,
        eCondor_qnISBLANKPAGE,
        eCondor_qnIgnorePictures,
        eCondor_qnMERGEMAXPAPERSIZE,
        eCondor_qnMERGESIDEENABLE,
        eCondor_qnNOISESENSITIVITY,
        eCondor_qnPAGEDELETED,
        eCondor_qnRAWCOLOR,
        eCondor_qnROTATEANGLE,
        eCondor_qnROTATEENABLE,
        eCondor_qnROTATEPOLAR,
        eCondor_qnROTATEPOLARENABLE,
        eCondor_qnSATURATIONAGGRESSIVENESS,
        eCondor_qnSMALLOBJAGGRESSIVENESS,
        eCondor_qnSMALLOBJECTDETECT,
        eCondor_qnSNAPTOWHITE
    }

    public enum Serialization
    {
        Save = 0,
        Load = 1
    }

    /// <summary>
    /// Each value is kept under its setting, index and field, and returned as it was set (null if
    /// never set). Serialize(Save) stores a copy that every instance shares; Serialize(Load) takes
    /// that copy back.
    /// </summary>
    public class ICondorAll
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

        public void SetSetting(eCondor_SettingID id, ref object value, int index, int field)
        {
            m_Values[Key(id, index, field)] = value;
        }

        public void Serialize(short mode)
        {
            lock (s_Lock)
            {
                if (mode == (short)Serialization.Load)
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
}
