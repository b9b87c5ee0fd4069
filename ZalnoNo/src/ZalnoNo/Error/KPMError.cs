using System.Text;

using KPMAPI;

using MiveZa.Exception;

namespace ZalnoNo.Error
{
	/// <summary>
	/// Summary description for KPMError.
	/// </summary>
	public class KPMError
	{
		private int     m_nStatus;
		private string  m_strModuleName;
		private string  m_strDescription;
		private bool    m_bAutoText;
		private bool    m_bDisplayMessageBox;

		/// <summary>
		/// Construction makes no native call; only Throw looks up the text and raises the
		/// exception.
		/// </summary>
		public KPMError(int nStatus, string strModuleName, string strDescription, bool bAutoText)
		{
			m_nStatus = nStatus;
			m_strModuleName = strModuleName;
			m_strDescription = strDescription;
			m_bAutoText = bAutoText;
			m_bDisplayMessageBox = false;
		}

		public KPMError(int nStatus, string strModuleName, string strDescription)
			: this(nStatus, strModuleName, strDescription, true)
		{
		}

		/// <summary>
		/// Throws an exception.
		/// Meaning of bAutoText of constructor parameter:
		/// If true, then a message from KCLGetKERRStatusText 
		/// is used, not strErrorMsg parameter. Else, strErrorMsg is used.
		/// </summary>
		public void Throw()
		{
			try
			{
				string strMsg = "";
				if(m_bAutoText == true)
				{
					// The looked-up status text is limited to 999 characters.
					int nBufSize = 999;
					StringBuilder strBuf = new StringBuilder("", nBufSize);
					int nOutStatus = 0;
					int nRes = KPM.KCLGetKERRStatusText
						(
						m_nStatus,
						strBuf, 
						nBufSize,
						ref nOutStatus
						);

					// If the lookup fails, the message is empty, but the status number still
					// travels in Error.
					if(nOutStatus == 0 || nRes > 0)
						strMsg = strBuf.ToString();
				}					
				else
				{
					strMsg = m_strDescription;
				}

				// Throw always raises, so no line after err.Throw() in a caller is ever reached.
				throw new KCIOException(m_strModuleName, m_nStatus, strMsg);
			}
			finally
			{
			}
		}
	}
}
