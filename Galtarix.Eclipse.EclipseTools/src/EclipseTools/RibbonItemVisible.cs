using System;
using Galtarix.Eclipse.Toolkit;

namespace Galtarix.Eclipse.EclipseTools
{

    /// <summary>
    /// Holds one ribbon item's visibility as a bit field: bit 4 for the default (show all) view and
    /// bit 0 for the custom view. Serialized as class version 2, where the value is an int.
    /// </summary>
    public class RibbonItemVisible : ISerialize
    {
        /// <summary>
        /// This variable store the Ribbon Item Id
        /// </summary>
        private string m_RibbonItemID;

        /// <summary>
        /// This variable store the visibility setting bits of the ribbon item.
        /// </summary>
        private int m_RibbonItemIDValue = IntSettings.c_nDefaultAndCustomOn;

        /// <summary>
        /// This variable store the parent of the item.
        /// </summary>
        private RibbonItemVisible m_Parent;

        //////////////////////////////////////////////////////////////////////////
        public RibbonItemVisible()
        {
        }
        //////////////////////////////////////////////////////////////////////////

        /// <summary>
        /// This getter and setter is for access the RibbonItemID
        /// </summary>
        public string RibbonItemID
        {
            get { return m_RibbonItemID; }
            set { m_RibbonItemID = value; }
        }

        /// <summary>
        /// This getter and setter is for access the RibbonItemIDValue 
        /// </summary>
        public int RibbonItemIDValue
        {
            get { return m_RibbonItemIDValue; }
            set { m_RibbonItemIDValue = value; }
        }
         
        //////////////////////////////////////////////////////////////////////////
        public int ClassVersion
        {
            // Raise this only with a matching branch in Deserialize. Version 1 data stored
            // RibbonItemValue as a bool and is read differently.
            get { return 2; }
        }
        //////////////////////////////////////////////////////////////////////////
        public void Serialize(Serializer serializer)
        {
            serializer.Write("RibbonItemID", m_RibbonItemID);
            serializer.Write("RibbonItemValue", m_RibbonItemIDValue);
        }
        //////////////////////////////////////////////////////////////////////////
        public void Deserialize(Deserializer deserializer, int classVersion)
        {
            m_RibbonItemID = deserializer.Read<string>("RibbonItemID");

            // Version 1 wrote a bool under the same key, so it must be read as a bool here.
            // Reading an int would misread old settings.
            if (classVersion < 2)
            {
                // translate from previous versions: false = default only, true = default and custom
                
                bool bDefaultAndCustom = deserializer.Read<bool>("RibbonItemValue");
                // false becomes 0x10 (default view only) and true becomes 0x11 (both views),
                // matching the constants in IntSettings.
                m_RibbonItemIDValue = bDefaultAndCustom? IntSettings.c_nDefaultAndCustomOn:IntSettings.c_nDefaultOnOnly;
            }
            else
            {
                m_RibbonItemIDValue = deserializer.Read<int>("RibbonItemValue");
            }
            
        }
        //////////////////////////////////////////////////////////////////////////
        public RibbonItemVisible Parent
        {
            get { return m_Parent; }
            set { m_Parent = value; }
        }

    }

    /// <summary>
    /// Bit helpers for RibbonItemVisible values. Bit 4 (c_nDefaultPos) is the show-all-items view
    /// and bit 0 (c_nCustomtPos) is the custom view. For example, 0x11 has both bits set and 0x10
    /// has only the default bit set.
    /// </summary>
    internal class IntSettings
    {
        public const int c_None = 0x0;
        public const int c_nDefaultOnOnly = 0x10;             // Int = 16, bool = false
        public const int c_nDefaultAndCustomOn = 0x11;        // Int = 17, bool = true
        public const int c_nDefaultPos = 4;
        public const int c_nCustomtPos = 0;

        /// <summary>
        /// OnAll and OnSetting are the default-view and custom-view bits (added together they give
        /// c_nDefaultAndCustomOn); OnClient and OnNone are the bit positions that the getters read
        /// for the default view and the custom view.
        /// </summary>
        public enum MaskBit
        {
            OnNone = c_nCustomtPos,
            OnSetting = 0x1 << c_nCustomtPos,
            OnClient = c_nDefaultPos,
            OnAll = 0x1 << c_nDefaultPos
        }

        /// <summary>
        /// Sets or clears only the bit chosen by bShowAllItems and leaves every other bit as it
        /// was. For example, 0x11 with bChecked false and bShowAllItems false gives 0x10.
        /// </summary>
        public static void SetBitSetting(ref int nSetting, bool bChecked, bool bShowAllItems)
        {
            int position = (bShowAllItems) ? c_nDefaultPos : c_nCustomtPos;

            if (bChecked)
            {
                nSetting = IntSettings.SetBit(nSetting, position);
            }
            else
            {
                nSetting = IntSettings.UnSetBit(nSetting, position);
            }
        }

        /// <summary>
        /// Returns true when the default-view bit (bShowAllItems true) or the custom-view bit
        /// (false) is set. For example, 0x10 gives true for default and false for custom.
        /// </summary>
        public static bool GetBitSetting(int nSetting, bool bShowAllItems)
        {
            int position = (bShowAllItems) ? c_nDefaultPos : c_nCustomtPos;

            return IsSetBit(nSetting, position);
        }

        public static int SetBit(int nSetting, int nPosition)
        {
            int nfilter = 0x1 << nPosition;
            return nSetting | nfilter;

        }

        private static int UnSetBit(int nSetting, int nPosition)
        {
            // Masks out a single bit. For example, clearing position 0 of 0x11 gives 0x10.
            int nfilter = ~(0x1 << nPosition);
            return nSetting & nfilter;
        }

        public static bool IsSetBit(int nSetting, int nPosition)
        {
            int nfilter = 0x1 << nPosition;
            int nResult = (nSetting & nfilter);

            return nResult != 0x0;
        }
    }

    /// <summary>
    /// Specifies command line argument to disable export confirmation dialog.
    /// /disableexportconfirmation
    /// </summary>
    public class CommandLineArgs
    {
        /// <summary>
        /// For example, passing /disableexportconfirmation = could be:
        /// EnumDisableExportConfirmation.Yes: when /disableexportconfirmation = 1
        /// EnumDisableExportConfirmation.No: when /disableexportconfirmation = 0
        /// EnumDisableExportConfirmation.Error: /disableexportconfirmation = xxx
        /// EnumDisableExportConfirmation.None: when /disableexportconfirmation =
        /// </summary>
        /// <param name="args"></param>
        /// <returns> Returns of type EnumDisableExportConfirmation.
        /// This represents both true/false & validation of arguments passed
        /// </returns>
        public static EnumDisableExportConfirmation GetDisableExportConfirmationByArgument(string[] args)
        {
            // StringDictionary stores keys in lower case, so the key lookup below ignores case.
            System.Collections.Specialized.StringDictionary arguments = new System.Collections.Specialized.StringDictionary();

            // Splits on a leading "-", "--" or "/", and on "=" or ":". A well-formed "/key=value"
            // gives three parts: an empty string, the key and the value.
            System.Text.RegularExpressions.Regex splitter = new System.Text.RegularExpressions.Regex(@"^-{1,2}|^/|=|:", 
                System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Compiled);

            // Strips at most one quote from each end of the value. For example, "\"1\"" becomes
            // "1".
            System.Text.RegularExpressions.Regex remover = new System.Text.RegularExpressions.Regex(@"^['""]?(.*?)['""]?$", 
                System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Compiled);

            // valid arguments are /key=value
            string argumentKey = null;
            string[] splittedArg;

            foreach (string arg in args)
            {
                // With a limit of 3, a value that itself holds ":" or "=" stays whole in the third
                // part. For example, "/a=b:c" gives "", "a" and "b:c".
                splittedArg = splitter.Split(arg, 3);

                // make sure we have something && make sure it starts with a delimiter
                int splitCount = splittedArg.Length;

                // Arguments without a leading delimiter and a separator give fewer than three
                // parts and are ignored.
                if (splitCount == 3)
                {
                    argumentKey = splittedArg[1];

                    // The first occurrence of a key wins. Later duplicates are dropped.
                    if (!arguments.ContainsKey(argumentKey))
                    {
                        // remove any surrounding quotes
                        splittedArg[2] = remover.Replace(splittedArg[2], "$1");
                        arguments.Add(argumentKey, splittedArg[2]);
                    }

                    argumentKey = null;
                }
            }

            // StringDictionary returns null for a missing key, so an absent switch and an empty
            // value both lead to None.
            string keyVal = arguments["disableexportconfirmation"];
            if ((keyVal != null) && (keyVal != ""))
            {
                // Only the exact strings "0" and "1" are accepted. Any other value, such as "true"
                // or " 1", gives Error.
                switch (keyVal)
                {
                    case "0":
                        return EnumDisableExportConfirmation.No;
                    case "1":
                        return EnumDisableExportConfirmation.Yes;
                    default:
                        return EnumDisableExportConfirmation.Error;
                }
            }
            else
            {
                return EnumDisableExportConfirmation.None;
            }
        }
    }
}
