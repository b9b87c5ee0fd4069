namespace Galtarix.Eclipse.EclipseTools
{
    /// <summary>
    /// Represent the role types of an Eclipse user
    /// </summary>
    public enum RoleType
    {
        /// <summary>
        /// It represents nothing
        /// </summary>
        None,

        /// <summary>
        /// It represents a scanner user
        /// </summary>
        Scanner = 1,

        /// <summary>
        /// It represents a indexer user
        /// </summary>
        Indexer = 2,

        /// <summary>
        /// It represents a exporter user
        /// </summary>
        Exporter = 3,

        /// <summary>
        /// It represents a operator user
        /// </summary>
        Operator = 4,

        /// <summary>
        /// It represents a administrator user
        /// </summary>
        Administrator = 5,

        /// <summary>
        ///It is Eclipse Standalone edition product
        /// </summary>
        Standalone = 6,

        /// <summary>
        /// It represents a Eclipse Classic that this is not supported
        /// </summary>
        NotSupport = 7,

        /// <summary>
        /// It represent a user with error
        /// </summary>
        Error = 8,

        // Values that only other parts name.
        CaptureIndex,
        ExportOperator,
        ExportProcessor,
        ImageCloser,
        KVS_EXPRESS,
        MultipageSupervisor,
        Publishing,
        QueueManager,
        Reporter,
        ThickClient,
        Validator,

        // Names other parts use for the values above.
        Admin = Standalone,
        // The export service's role: it exports, as an exporter's station does.
        ExportServiceSupport = Exporter,
        ADMINISTRATOR = Administrator,
        Galtarix = None,
        Indexe = Indexer,
        Provider = Operator,
        // The station that publishes: an administrator saves the jobs it publishes.
        Worker = Administrator,
        RoleTypeDefault = None
    }

}
