namespace Galtarix.VRS.UI.Common.OmniPageOCR
{
    /// <summary>
    /// Display names of the recognition languages (Languages.resx), keyed by internal name with
    /// parentheses and spaces as underscores.
    /// </summary>
    internal class Languages
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new global::System.Resources.ResourceManager("Galtarix.VRS.UI.Common.OmniPageOCR.Languages", typeof(Languages).Assembly);
                }
                return resourceMan;
            }
        }
    }
}
