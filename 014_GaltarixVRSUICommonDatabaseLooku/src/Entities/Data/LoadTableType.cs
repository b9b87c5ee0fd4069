namespace Galtarix.VRS.UI.Common.DatabaseLookup.Entities.Data {
    /// <summary>
    /// Whether a lookup loads a whole table or only the matching rows.
    /// </summary>
    public enum LoadTableType {
        Entire,
        MatchingRows
    }
}
