using System.ServiceModel;

namespace Galtarix.Eclipse.CommonException
{
    /// <summary>
    /// Error ID 20480 to 24575 are reserved for General component
    /// </summary>
    public enum GeneralExceptionEnum : int
    {
        /// <summary>
        /// Zero lies outside every reserved range, so it can stand for an error that has no
        /// specific code.
        /// </summary>
        GeneralException = 0,
        RoleNotFoundException = 20480,
        /// <summary>
        /// Members after an explicit value count up by one: 20481 here, up to IncompatibleVersion
        /// at 20485.
        /// </summary>
        FileDoesNotExistException,
        FileExistsException,
        InvalidPathException,
        InsufficientServerDiskspaceException,
        IncompatibleVersion,
        GENERAL_ERROR_DELETING_DIR,
        JS_CANT_WRITE_IMAGE_FILE,

        // Names the map and the callers use for the errors above.
        RoleFileNotFoundException = RoleNotFoundException,
        ROLE_FILE_NOT_FOUND = RoleNotFoundException,
        PathInvalidException = InvalidPathException,
        InssuficientServerDiskSpaceException = InsufficientServerDiskspaceException,
        NotEnoughSpaceToPerform = InsufficientServerDiskspaceException,
        IncompatibleVersions = IncompatibleVersion,
    }
}
