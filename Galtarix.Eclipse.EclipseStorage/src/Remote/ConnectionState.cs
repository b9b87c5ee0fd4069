namespace Galtarix.Eclipse.EclipseStorage.Remote
{
    /// <summary>
    /// Lists the states a server connection can report. Members carry no explicit values, so
    /// reordering or inserting one shifts the numbers of those after it.
    /// </summary>
    public enum ConnectionState
    {
        /// <summary>
        /// creating services
        /// </summary>
        CreatingServices,
        /// <summary>
        /// connection established
        /// </summary>
        Connected,
        /// <summary>
        /// connection disconnected
        /// </summary>
        Disconnected,
        /// <summary>
        /// connection is on error
        /// </summary>
        Faulted,
        /// <summary>
        /// connection is timeout
        /// </summary>
        TimeOut,
        /// <summary>
        /// connection is none
        /// </summary>
        None
    }

}
