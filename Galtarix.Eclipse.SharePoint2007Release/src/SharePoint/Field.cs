namespace Galtarix.Eclipse.Release.SharePoint
{
    /// <summary>
    /// A column of a content type.
    /// </summary>
    public class Field
    {
        public Field(string name, string displayName, string type, bool required)
        {
            Name = name;
            DisplayName = displayName;
            Type = type;
            Required = required;
        }

        /// <summary>
        /// The internal name the column's value is sent under.
        /// </summary>
        public string Name { get; private set; }

        public string DisplayName { get; private set; }

        /// <summary>
        /// The SharePoint field type: Text, DateTime, User, UserMulti, ...
        /// </summary>
        public string Type { get; private set; }

        public bool Required { get; private set; }
    }
}
