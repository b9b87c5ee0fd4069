/*
 * Declares a two-value lock state enum, Ready or Update.
 */
namespace Galtarix.Eclipse.EclipseStorage.Shared
{
    public enum LockState
    {
        /// <summary>
        /// Value zero, so it is the default for unassigned LockState.
        /// </summary>
        Ready,
        Update
    }

    }
