using System;
using System.Globalization;

namespace Galtarix.Eclipse.EclipseTools
{
    /// <summary>
    /// A counter of any length read from the digit run of a name, such as the 0012 of Batch0012.
    /// </summary>
    public struct BigInteger : IComparable<BigInteger>
    {
        private System.Numerics.BigInteger m_value;

        private BigInteger(System.Numerics.BigInteger value)
        {
            m_value = value;
        }

        /// <summary>
        /// digits holds decimal digits only; leading zeros are allowed.
        /// </summary>
        public BigInteger(string digits)
        {
            m_value = System.Numerics.BigInteger.Parse(digits, NumberStyles.None, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The number padded with leading zeros to at least length digits.
        /// </summary>
        public string ToStringWithLeading(int length)
        {
            return ToString().PadLeft(length, '0');
        }

        public override string ToString()
        {
            return m_value.ToString(CultureInfo.InvariantCulture);
        }

        public int CompareTo(BigInteger other)
        {
            return m_value.CompareTo(other.m_value);
        }

        public override bool Equals(object obj)
        {
            return obj is BigInteger && m_value == ((BigInteger)obj).m_value;
        }

        public override int GetHashCode()
        {
            return m_value.GetHashCode();
        }

        public static BigInteger operator ++(BigInteger value)
        {
            return new BigInteger(value.m_value + 1);
        }

        public static bool operator >(BigInteger left, BigInteger right)
        {
            return left.m_value > right.m_value;
        }

        public static bool operator <(BigInteger left, BigInteger right)
        {
            return left.m_value < right.m_value;
        }

        public static bool operator ==(BigInteger left, BigInteger right)
        {
            return left.m_value == right.m_value;
        }

        public static bool operator !=(BigInteger left, BigInteger right)
        {
            return left.m_value != right.m_value;
        }
    }
}
