using System;
using System.Text.RegularExpressions;

namespace Galtarix.Eclipse.EclipseTools
{
    /// <summary>
    /// A name made of a text part and a trailing counter, such as Batch0012. Increase counts the
    /// counter up and keeps its zero padding; names compare by text (ignoring case), then by the
    /// counter's value, so PC2 sorts before PC10.
    /// </summary>
    public class IncrementalName : IComparable
    {
        private int m_digits;

        /// <summary>
        /// The text before the trailing digits.
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// The value of the trailing digits; 0 when the name has none.
        /// </summary>
        public BigInteger BigNumber { get; private set; }

        /// <summary>
        /// The text part followed by the counter padded to its original number of digits.
        /// </summary>
        public string FullName
        {
            get { return m_digits == 0 ? Name : Name + BigNumber.ToStringWithLeading(m_digits); }
        }

        public IncrementalName(string fullName)
        {
            Match match = Regex.Match(fullName, @"^(?<name>.*?)(?<number>\d*)$", RegexOptions.Singleline);
            Name = match.Groups["name"].Value;
            string number = match.Groups["number"].Value;
            m_digits = number.Length;
            BigNumber = m_digits == 0 ? new BigInteger("0") : new BigInteger(number);
        }

        /// <summary>
        /// Counts up by one; a name without digits gets the counter 1.
        /// </summary>
        public void Increase()
        {
            BigInteger number = BigNumber;
            number++;
            BigNumber = number;
            if (m_digits == 0)
            {
                m_digits = 1;
            }
        }

        public int CompareTo(object obj)
        {
            IncrementalName other = obj as IncrementalName;
            if (other == null)
            {
                return 1;
            }

            int value = string.Compare(Name, other.Name, StringComparison.InvariantCultureIgnoreCase);
            if (value == 0)
            {
                value = BigNumber.CompareTo(other.BigNumber);
            }
            return value;
        }

        public override string ToString()
        {
            return FullName;
        }
    }
}
