namespace Galtarix.Eclipse.EclipseTools
{
    /// <summary>
    /// Represent the types of OCR printing
    /// </summary>
    public enum OCRPrintType
    {
        /// <summary>
        /// Auto
        /// </summary>
        Auto = 0,
        /// <summary>
        /// ICR
        /// </summary>
        ICR = 1,
        /// <summary>
        /// CMC7
        /// </summary>
        CMC7 = 2,
        /// <summary>
        /// E13B
        /// </summary>
        E13B = 3
    }
}
