using System;
using System.Linq;

namespace Galtarix.Eclipse.CommonException
{
    /// <summary>
    /// define some helper functions for enumeration
    /// </summary>
    public static class EnumHelper
    {
        /// <summary>
        /// check whether the value is a member of ConnectionExceptionEnum or not
        /// </summary>
        /// <param name="value"></param>
        /// <returns>return whether the value is a member of ConnectionExceptionEnum or not</returns>
        public static bool IsConnectionExceptionErrorCode(this int value)
        {
            // Enum.GetValues is called and every member boxed on each call, so this costs a
            // reflection lookup and a linear scan; cache the values if it ever runs in a hot path.
            // Aliased members, where two names share one number, simply match twice and still give
            // true.
            return Enum.GetValues(typeof(ConnectionExceptionEnum)).Cast<ConnectionExceptionEnum>().Any(item => value == (int)item);
        }

        /// <summary>
        /// check whether the value is a member of BatchExceptionEnum or not
        /// </summary>
        /// <param name="value"></param>
        /// <returns>return whether the value is a member of BatchExceptionEnum or not</returns>
        public static bool IsBatchExceptionErrorCode(this int value)
        {
            // Only the numeric value is compared, so a code that appears in more than one category
            // enum passes every matching check; callers that branch on these helpers depend on the
            // order in which they test.
            return Enum.GetValues(typeof(BatchExceptionEnum)).Cast<BatchExceptionEnum>().Any(item => value == (int)item);
        }

        /// <summary>
        /// check whether the value is a member of JobExceptionEnum or not
        /// </summary>
        /// <param name="value"></param>
        /// <returns>return whether the value is a member of JobExceptionEnum or not</returns>
        public static bool IsJobExceptionErrorCode(this int value)
        {
            // Any undefined number, including 0 when no member has that value, returns false; flag
            // combinations are not decomposed here.
            return Enum.GetValues(typeof(JobExceptionEnum)).Cast<JobExceptionEnum>().Any(item => value == (int)item);
        }

        /// <summary>
        /// check whether the value is a member of ScanProfileExceptionEnum or not
        /// </summary>
        /// <param name="value"></param>
        /// <returns>return whether the value is a member of ScanProfileExceptionEnum or not</returns>
        public static bool IsScanProfileExceptionErrorCode(this int value)
        {
            // Same linear membership test as the other helpers; adding a member to the enum is
            // enough to make its code recognised here.
            return Enum.GetValues(typeof(ScanProfileExceptionEnum)).Cast<ScanProfileExceptionEnum>().Any(item => value == (int)item);
        }

        /// <summary>
        /// check whether the value is a member of IndexingExceptionEnum or not
        /// </summary>
        /// <param name="value"></param>
        /// <returns>return whether the value is a member of IndexingExceptionEnum or not</returns>
        public static bool IsIndexingExceptionErrorCode(this int value)
        {
            // The cast to int assumes the enum's underlying type fits in int; a long-based enum
            // with large values would be truncated in the comparison.
            return Enum.GetValues(typeof(IndexingExceptionEnum)).Cast<IndexingExceptionEnum>().Any(item => value == (int)item);
        }

        /// <summary>
        /// check whether the value is a member of ImageExceptionEnum or not
        /// </summary>
        /// <param name="value"></param>
        /// <returns>return whether the value is a member of ImageExceptionEnum or not</returns>
        public static bool IsImageExceptionErrorCode(this int value)
        {
            // Membership only; this says nothing about whether a message resource exists for the
            // code.
            return Enum.GetValues(typeof(ImageExceptionEnum)).Cast<ImageExceptionEnum>().Any(item => value == (int)item);
        }

        /// <summary>
        /// check whether the value is a member of GeneralExceptionEnum or not
        /// </summary>
        /// <param name="value"></param>
        /// <returns>return whether the value is a member of GeneralExceptionEnum or not</returns>
        public static bool IsGeneralExceptionErrorCode(this int value)
        {
            // Same scan as above, so a value in both this and another category enum reports true
            // from both checks.
            return Enum.GetValues(typeof(GeneralExceptionEnum)).Cast<GeneralExceptionEnum>().Any(item => value == (int)item);
        }

        /// <summary>
        /// check whether the value is a member of PredefinedExceptionEnum or not
        /// </summary>
        /// <param name="value"></param>
        /// <returns>return whether the value is a member of PredefinedExceptionEnum or not</returns>
        public static bool IsPredefinedExceptionErrorCode(this int value)
        {
            // Returns false for negative or unknown codes rather than throwing.
            return Enum.GetValues(typeof(PredefinedExceptionEnum)).Cast<PredefinedExceptionEnum>().Any(item => value == (int)item);
        }
    }
}
