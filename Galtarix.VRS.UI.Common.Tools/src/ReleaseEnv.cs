namespace Galtarix.VRS.UI.Common.Tools
{
   /// <summary>
   /// Represents the minimum set of required variables.
    /// </summary>
    public sealed class ReleaseEnv
    {
        /// <summary>
        /// The release path.
        /// </summary>
        public const string ReleasePath = "ReleasePath";

        /// <summary>
        /// The output file name per batch.
        /// </summary>
        public const string BatchName = "BatchName";

        /// <summary>
        /// The output file name per document. In here <c>{0}</c> is document index.
        /// </summary>
        public const string DocumentOutputFileNames = "DocumentOutputFileName[{0:D}]";

        /// <summary>
        /// The output file name per page. In here <c>{0}</c> is document index,
        /// <c>{1}</c> is page index, and a empty file name means it's the same of document.
        /// </summary>
        public const string PageOutputFileNames = "PageOutputFileName[{0:D}][{1:D}]";
    }

    /// <summary>
    /// Represents the required variables for samples.
    /// </summary>
    public sealed class ReleaseSampleEnv
    {
        /// <summary>
        /// The indexed field name. In here <c>{0}</c> is document index.
        /// </summary>
        public const string IndexFields = "IndexField[{0:D}]";

        /// <summary>
        /// The indexed field value. In here <c>{0}</c> is page index,
        /// <c>{1}</c> is document index.
        /// </summary>
        public const string IndexValues = "IndexValue[{0:D}][{1:D}]";
    }
}
