/*
 * Expands text containing brace-delimited tokens into values. A `%NAME%` token reads an
 * environment variable, an `@label` token reads the current document's index data, and any other
 * token is resolved by DefaultName.CalculateDefaultName from the current batch and document.
 * Callers call StartBatch, then SetCurrentDocument for each document, before expanding anything,
 * and EndBatch clears that state. VarNamesAdapter lists the available tag names without their
 * braces and supplies Wrap and Unwrap, and both classes are exposed to COM through dual
 * interfaces.
 */
using System;
using Galtarix.VRS.UI.Common.Tools;

using Galtarix.Eclipse.DataContract;
using Galtarix.Eclipse.Base;
using System.Runtime.InteropServices;
using System.Collections.Specialized;

namespace Galtarix.Eclipse.NORVOTIA.Adapter
{
    [ComVisible(true)
    ,Guid("00020002-BEF2-11CF-9EB0-00AA0017B76B")
    ,ClassInterface(ClassInterfaceType.None)
    ]
    public class VariableInterfaceAdapter : IVariableInterfaceAdapter,IDisposable
	{
		private VarNamesAdapter m_varVarNames = null;
		private BatchHeader m_oBatch = null;
		private IDocument		m_oDocument = null;
		private int m_nDocID = 0;
		/// <summary>
		/// Maps index labels to values for the current document and is rebuilt on each
		/// SetCurrentDocument call. StringDictionary keys match case-insensitively, and a repeated
		/// label makes Add throw.
		/// </summary>
		private StringDictionary m_IndexValues = null;
		private string m_strFirstPageFileName;

        public VariableInterfaceAdapter()
		{
		}

        ~VariableInterfaceAdapter()
		{
			Dispose( );
		}
        /// <summary>
        /// Built on first access and reused afterwards.
        /// </summary>
        public IVarNamesAdapter Names
		{
			get 
			{
				if(m_varVarNames == null)
				{
					m_varVarNames = new VarNamesAdapter();
				}
				return m_varVarNames;
			}
		}

		public void StartBatch(BatchHeader header)
		{
			m_oBatch = header;
			// Clears the document so that a document from an earlier batch is not used with the
			// new header.
			m_oDocument = null;
		}

		public void SetCurrentDocument(		IDocument doc
										,	int docUniqueID
										,   string strFirstPageFileName
										)
		{
			m_oDocument = doc;
			m_nDocID = docUniqueID;
			m_strFirstPageFileName = strFirstPageFileName;
			m_IndexValues = new StringDictionary();
			for(int i = 0; i < doc.IndexDataCount; i++)
			{
				string indexValue = doc.GetIndexDataValue(i);
				string indexLabel = doc.GetIndexDataLabel(i);
				// Null or empty index values are stored as empty text.
				if(string.IsNullOrEmpty(indexValue))
				{
					m_IndexValues.Add(indexLabel,string.Empty);
				}
				else
				{
					m_IndexValues.Add(indexLabel,indexValue);
				}
			}
		}

		public void EndBatch()
		{
			m_oBatch = null;
			m_oDocument = null;
		}
			
		/// <summary>
		/// Scans left to right and copies literal text unchanged. For example, "a{ %TEMP% }b" gives
		/// "a", then the value of TEMP (the token is trimmed first), then "b". A token that cannot
		/// be translated is copied back with its original spacing, and text after an unmatched
		/// opening brace is copied as is.
		/// </summary>
		public string Expand(string strText)
		{
			string strReturn = string.Empty;

			while( ! string.IsNullOrEmpty(strText))
			{
				int nStartBrace = strText.IndexOf(VarNamesAdapter.BEGIN_BRACKET,0);
				if(nStartBrace < 0)
				{
					strReturn += strText;
					break;
				}
				else if(nStartBrace > 0)
				{
					strReturn += strText.Substring(0,nStartBrace);
					strText = strText.Substring(nStartBrace,strText.Length - nStartBrace);
				}
				// The variable is reused here to hold the position of the first closing brace.
				nStartBrace = strText.IndexOf(VarNamesAdapter.END_BRACKET,0);
				if(nStartBrace < 0)
				{
					strReturn += strText;
					break;
				}
				string strUnparsed = strText.Substring(1,nStartBrace - 1);
				string strVarName = strUnparsed.Trim();
				if(Translate(ref strVarName))
				{
					strReturn += strVarName;
				}
				else
				{
					strReturn += VarNamesAdapter.BEGIN_BRACKET + strUnparsed + VarNamesAdapter.END_BRACKET;
				}
				// When the closing brace is the last character, nothing remains to scan.
				if(nStartBrace >= (strText.Length -1))
				{
					break;
				}
				strText = strText.Substring(nStartBrace + 1,strText.Length - nStartBrace -1);
			}
			return strReturn;
		}

		/// <summary>
		/// Wraps the name in braces and asks CalculateDefaultName to resolve it using the batch and
		/// document fields. If the result equals the wrapped name, ignoring case, the tag was not
		/// recognised and empty text is returned.
		/// </summary>
		public string GaltarixValue(string name)
		{
			name = FixUpGaltarixVariable(name);
			string variableName = VarNamesAdapter.Wrap(name);
			string value = DefaultName.CalculateDefaultName(m_oBatch.JobName
				, variableName
				, m_oBatch.BatchName
				, m_oBatch.CreationDateTime
				, m_oBatch.DocumentCount
				, m_oDocument.Number
				, m_nDocID
				, 0
				, string.Empty
				, m_strFirstPageFileName
				, new string[0]
				, true
				, true); 
			return (variableName.Equals(value,StringComparison.InvariantCultureIgnoreCase) ? string.Empty : value);
		}

		/// <summary>
		/// Returns empty text for an unknown label, never null.
		/// </summary>
		public string IndexValue(string indexLabel)
		{
			if(!m_IndexValues.ContainsKey(indexLabel) )
			{
				return string.Empty;
			}
			else
			{
				return m_IndexValues[indexLabel];
			}
		}


		#region Private methods
		/// <summary>
		/// Replaces the token with its value and returns whether it matched. Because IndexValue
		/// does not return null, an `@` token always matches, and an unknown label expands to empty
		/// text.
		/// </summary>
		private bool Translate(ref string macro)
		{
			bool bDoesMatch = false;
			if(!string.IsNullOrEmpty(macro))
			{
				if (macro.StartsWith("%"))
				{
					// environment variable
					var varname = macro.Substring(1, macro.Length - 1);
					// Both "%PATH%" and "%PATH" read the PATH variable.
					if (varname.EndsWith("%"))
						varname = varname.Substring(0, varname.Length - 1);
					macro = Environment.GetEnvironmentVariable(varname);
					bDoesMatch = !string.IsNullOrEmpty(macro);
				}
				else if (macro.StartsWith("@"))
				{
					// The value of the given index
					string strName = macro.Substring(1, macro.Length - 1);
					macro = IndexValue(strName);
					bDoesMatch = (macro != null);
				}
				else
				{
					macro = GaltarixValue(macro);
					bDoesMatch = !string.IsNullOrEmpty(macro);
				}
			}

			return bDoesMatch;
		}
		/// <summary>
		/// Maps the two class-name variables, in any letter case, to the bare job-name tag. Any
		/// other name is returned unchanged.
		/// </summary>
		private string FixUpGaltarixVariable(string variableName)
		{
			string rtn = variableName;

			if( "Batch Class Name".Equals(variableName,StringComparison.InvariantCultureIgnoreCase)
				|| "Document Class Name".Equals(variableName,StringComparison.InvariantCultureIgnoreCase)
				)
			{
				rtn =	VarNamesAdapter.Unwrap(DefaultName.JobName.Tag);
			}
			return rtn;
		}
		#endregion //Private methods
		#region IDisposable implementation
		
		private bool Disposed
		{
			get;
			set;
		}

		/// <summary>
		/// Only sets the flag, and repeated calls do nothing. The finalizer also calls this method.
		/// </summary>
		public void Dispose()
		{
			if(Disposed)
			{
				return;
			}
            Disposed = true;
		}	// Dispose() method

		#endregion		// IDisposable implementation
	}

    [ComVisible(true)
    , Guid("00020004-BEF2-11CF-9EB0-00AA0017B76B")
    , ClassInterface(ClassInterfaceType.None)
    ]
    public class VarNamesAdapter : IVarNamesAdapter, System.Collections.IEnumerable
    {
        public const string BEGIN_BRACKET = "{";
        public const string END_BRACKET = "}";

        #region Private member variables

        /// <summary>
        /// Holds tag names with braces removed, in the order they appear in DefaultName.KCECValues.
        /// </summary>
        private System.Collections.Generic.List<string> m_col = new System.Collections.Generic.List<string>();

        #endregion

        #region Constructors

        public VarNamesAdapter()
        {
            InitNames();
        }

        #endregion // Constructors

        public int Count
        {
            get
            {
                return m_col.Count;
            }
        }
        public string this[int index]
        {
            get
            {
                return m_col[index];
            }
        }
             
        public System.Collections.IEnumerator GetEnumerator()
        {
            return (System.Collections.IEnumerator)m_col.GetEnumerator();
        }

        private void InitNames()
        {

            foreach (DefaultName def in DefaultName.KCECValues)
            {
                m_col.Add(Unwrap(def.Tag));
            }
        }

        /// <summary>
        /// Strips one outer brace pair only when both are present. "{X}" becomes "X", while "{X"
        /// and null come back unchanged.
        /// </summary>
        public static string Unwrap(string value)
        {
            var tag = value;
            if (!string.IsNullOrEmpty(value)
                && value.StartsWith(VarNamesAdapter.BEGIN_BRACKET)
                && value.EndsWith(VarNamesAdapter.END_BRACKET)
                )
            {
                tag = value.Substring(1, value.Length - 2);
            }
            return tag;
        }

        /// <summary>
        /// Adds braces without checking for existing ones, so "{X}" becomes "{{X}}".
        /// </summary>
        public static string Wrap(string value)
        {
            return VarNamesAdapter.BEGIN_BRACKET + value + VarNamesAdapter.END_BRACKET;
        }
    }

    [Guid("00020003-BEF2-11CF-9EB0-00AA0017B76B")
    , InterfaceType(ComInterfaceType.InterfaceIsDual)
    , ComVisible(true)
    ]
    public interface IVarNamesAdapter
    {

        string this[int nIndex] { get; }
        int Count { get; }

        System.Collections.IEnumerator GetEnumerator();
    }
    [Guid("00020001-BEF2-11CF-9EB0-00AA0017B76B")
   , InterfaceType(ComInterfaceType.InterfaceIsDual)
   , ComVisible(true)
   ]
    public interface IVariableInterfaceAdapter
    {
        IVarNamesAdapter Names { get; }
        string Expand(string strText);
        string GaltarixValue(string name);
        string IndexValue(string name);
        void Dispose();
    }
}
