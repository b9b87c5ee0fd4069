/*
 * Adds a string extension comparing two strings under a caller-chosen StringComparison rule.
 */
using System;

namespace Galtarix.VRS.UI.Common.IOCR
{
    static class StringExts
    {
        public static int Compare(this string str1, string str2, StringComparison eCompare)
        {
            // Delegates to string.Compare, so a null string sorts before any non-null string.
            return string.Compare(str1, str2, eCompare);
        }
    }
}
