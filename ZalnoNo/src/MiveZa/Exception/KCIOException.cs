/*
 * Carries a module name and a numeric error code along with the exception message, and exposes
 * that message in three forms: plain, prefixed with the code, and prefixed with both module and
 * code.
 */
using System;

namespace MiveZa.Exception
{
	/// <summary>
	/// Summary description for KCIOException.
	/// </summary>
	public class KCIOException : System.ApplicationException
	{
		private int     m_nError;
		private string  m_strModuleName;

		public KCIOException(string strModuleName, int nError, string strErrorMsg)
			: base(strErrorMsg)
		{
			m_nError = nError;
			m_strModuleName = strModuleName;
		}

		public string Module
		{
			get
			{
				return m_strModuleName;
			}
		}

		public int Error
		{
			get
			{
				return m_nError;
			}
		}

		public string MessageUnformatted
		{
			get
			{
				return base.Message;
			}
		}

		public string MessageWithNumber
		{
			get
			{
				return "[" + Error.ToString() + "] " + this.Message;
			}
		}

		public string MessageWithModuleAndNumber
		{
			get
			{
				// With Module "KPMAPI", Error 30 and message "bad", this yields "KPMAPI: [30]
				// bad".
				return Module + ": " + "[" + Error.ToString() + "] " + this.Message;
			}
		}
	}
}
