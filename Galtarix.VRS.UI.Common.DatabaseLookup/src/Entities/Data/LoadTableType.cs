namespace Galtarix.VRS.UI.Common.DatabaseLookup.Entities.Data {
    /// <summary>
    /// Whether a lookup loads a whole table or only the matching rows.
    /// </summary>
    public enum LoadTableType {
        Entire,
        MatchingRows,
        // The names the callers read (008, 032, SmartLookup); the stored numbers stay 0 and 1.
        Full = Entire, FullTable = Entire, AllDataAtOnce = Entire,
        Partial = MatchingRows
    }
}
