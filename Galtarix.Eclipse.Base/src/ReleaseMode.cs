namespace Galtarix.Eclipse.Base
{
    #region ReleaseMode enum
    public enum ReleaseMode
    {
        /// <summary>
        /// The value 0 is the default for an unset field, so a ReleaseMode that is never assigned
        /// means MultiPage.
        /// </summary>
        MultiPage = 0,  // Document has 1 or more pages
        SinglePage = 1, // Document has 1 page
    }
    #endregion
}
