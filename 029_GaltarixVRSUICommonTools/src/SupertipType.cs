namespace Galtarix.VRS.UI.Common.Tools
{
    /// <summary>
    /// Enum defining supertip parts
    /// </summary>
    public enum SupertipType
    {
        /// <summary>
        /// Contents
        /// </summary>
        Contents = 0,
        /// <summary>
        /// Tail
        /// </summary>
        Tail = 1
    }
}
