/*
 * Plain mutable holder for index file options, with no validation: whether every field is forced
 * into double quotes (default true), the one-character field delimiter (default ';'), and an
 * encoding stored as a code page number (default is Encoding.Unicode's code page).
 */
using System.Text;

namespace Galtarix.VRS.UI.Common.BasicExporters.Settings
{
    public class BasicIndexGeneratorSettings
    {
        private bool m_IsDoubleQuoted = true;
        private char m_Delimiter = ';';

        //SUN-339: added persisted storage for encoding type
        private int m_EncodingType = Encoding.Unicode.CodePage;


        public bool IsDoubleQuoted
        {
            get { return m_IsDoubleQuoted; }
            set { m_IsDoubleQuoted = value; }
        }

        public char Delimiter
        {
            get { return m_Delimiter; }
            set { m_Delimiter = value; }
        }

        public int EncodingType
        {
            get { return m_EncodingType; }
            set { m_EncodingType = value; }
        }

    }
}
