namespace Galtarix.VRS.UI.Common.Tools
{
    /// <summary>
    /// Languages.
    /// </summary>
    public enum VrsLanguage
    {
        /// <summary>
        /// System language.
        /// </summary>
        System = 0,
        /// <summary>
        /// Arabic language.
        /// </summary>
        Arabic,
        /// <summary>
        /// Chinese (simplified) language.
        /// </summary>
        Chinese_Simplified,
        /// <summary>
        /// Czech language.
        /// </summary>
        Czech,
        /// <summary>
        /// English language.
        /// </summary>
        English,
        /// <summary>
        /// French language.
        /// </summary>
        French,
        /// <summary>
        /// German language.
        /// </summary>
        German,
        /// <summary>
        /// Italian language.
        /// </summary>
        Italian,
        /// <summary>
        /// Japanese language.
        /// </summary>
        Japanese,
        /// <summary>
        /// Portuguese (Brazil) language.
        /// </summary>
        Portuguese_Brazilian,
        /// <summary>
        /// Russian language.
        /// </summary>
        Russian,
        /// <summary>
        /// Spanish language.
        /// </summary>
        Spanish
    }

    /// <summary>
    /// LanguageCultureId.
    /// </summary>
    public enum VrsLanguageCultureIdentifier
    {
        /// <summary>
        /// System language culture identifier.
        /// </summary>
        System = 0,
        /// <summary>
        /// Arabic language culture identifier.
        /// </summary>
        Arabic = 1025,
        /// <summary>
        /// Chinese (simplified) language culture identifier.
        /// </summary>
        Chinese_Simplified = 2052,
        /// <summary>
        /// Czech language culture identifier.
        /// </summary>
        Czech = 1029,
        /// <summary>
        /// English language culture identifier.
        /// </summary>
        English = 1033,
        /// <summary>
        /// French language culture identifier.
        /// </summary>
        French = 1036,
        /// <summary>
        /// German language culture identifier.
        /// </summary>
        German = 1031,
        /// <summary>
        /// Italian language culture identifier.
        /// </summary>
        Italian = 1040,
        /// <summary>
        /// Japan language culture identifier.
        /// </summary>
        Japanese = 1041,
        /// <summary>
        /// Portuguese (Brazil) language culture identifier.
        /// </summary>
        Portuguese_Brazilian = 1046,
        /// <summary>
        /// Russian language culture identifier.
        /// </summary>
        Russian = 1049,
        /// <summary>
        /// Spanish language culture identifier.
        /// </summary>
        Spanish = 3082
    }
}
