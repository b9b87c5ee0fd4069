/*
 * Holds one engine error: a RECERR code, a RETCODEINFO value, a symbol string, an extended integer
 * code and two message strings. The only constructor sets every field through its property. Every
 * property is a plain read/write wrapper with no checks.
 */
using Galtarix.OmniPageCSDK.ArgTypes;

namespace Galtarix.VRS.UI.Common.OmniPageOCR
{
    internal class OmniPageError
    {
        private RECERR m_eRecErr;
        private int m_nErrExt;

        /// <summary>
        /// The constructor always overwrites this default.
        /// </summary>
        private RETCODEINFO m_eRetCodeInfo = RETCODEINFO.RETURN_UNKNOWN;

        /// <summary>
        /// The constructor also replaces these empty defaults and accepts null.
        /// </summary>
        private string m_strErrSym = string.Empty;
        private string m_strErrStr = string.Empty;
        private string m_strErrStrUI = string.Empty;

        public OmniPageError(RECERR eErr, RETCODEINFO eRetCodeInfo, string strErrSym, int nErrExt, string strErrStr, string strErrStrUI)
        {
            RecErr = eErr;
            RetCodeInfo = eRetCodeInfo;

            ErrSym = strErrSym;
            ErrExt = nErrExt;

            ErrStr = strErrStr;
            ErrStrUI = strErrStrUI;
        }

        public RECERR RecErr
        {
            get { return m_eRecErr; }
            set { m_eRecErr = value; }
        }

        public RETCODEINFO RetCodeInfo
        {
            get { return m_eRetCodeInfo; }
            set { m_eRetCodeInfo = value; }
        }

        public string ErrSym
        {
            get { return m_strErrSym; }
            set { m_strErrSym = value; }
        }

        public int ErrExt
        {
            get { return m_nErrExt; }
            set { m_nErrExt = value; }
        }

        public string ErrStr
        {
            get { return m_strErrStr; }
            set { m_strErrStr = value; }
        }

        public string ErrStrUI
        {
            get { return m_strErrStrUI; }
            set { m_strErrStrUI = value; }
        }

    }
}
