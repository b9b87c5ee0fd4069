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
        Remote,

        // The names the callers use, as second names of Auto: each call goes to the store of the
        // running mode (the server's in client mode, the local one otherwise).
        Database = Auto, Disk = Auto, DiskStorage = Auto, KeepOnDisk = Auto, LocalMachine = Auto,
        PROPERTIES = Auto, Primary = Auto, Normal = Auto, Regular = Auto, Net = Auto,
        FileSystem = Auto, DataBaseMode = Auto, LocalFileSystem = Auto, Client = Auto, Batch = Auto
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
        Document,

        // The document validation script, under the name the callers use.
        Validation = Document
    }
}
