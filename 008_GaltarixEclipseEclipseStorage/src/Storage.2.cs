namespace Galtarix.Eclipse.EclipseStorage
{
    /// <summary>
    /// Auto is the first member, so it is the value 0 and the default for any unassigned
    /// StorageMode field.
    /// </summary>
    public enum StorageMode
    {
        Auto,
        Local,
        Remote
    }

    /// <summary>
    /// On is value 0 and therefore the default, not Auto.
    /// </summary>
    public enum ShortPathConversion
    {
        On,
        Off,
        Auto
    }

    /// <summary>
    /// Standalone is value 0 and therefore the default installation mode.
    /// </summary>
    public enum InstallationMode
    {
        Standalone,
        Client,
        ClientServer
    }

    public enum ScriptType
    {
        Document
    }
}
