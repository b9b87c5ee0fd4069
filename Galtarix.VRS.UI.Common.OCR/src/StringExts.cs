/*
 * Lets str1.Compare(str2, mode) return exactly what the static String.Compare gives.
 */
namespace Galtarix.VRS.UI.Common.OCR
{
    using System;

    internal static class StringExts
    {
        public static int Compare(this string str1, string str2, StringComparison eCompare)
        {
            return String.Compare(str1, str2, eCompare);
        }
    }
}
