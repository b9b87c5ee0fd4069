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
        Tail = 1,
        /// <summary>
        /// The whole supertip, contents and tail
        /// </summary>
        GetWhole = 2,

        // The names the ribbon and viewers use, as second names of the parts above.
        NORMAL = Contents, Brief = Contents, SupertipTitle = Contents,
        Detail = Tail, SupertipTail = Tail, Shortcut = Tail
    }
}
