/*
 * Undo kinds are numbered 0 to 3, and None is zero, so it is the default.
 */
namespace Galtarix.Eclipse.EclipseScanManagement
{
    public enum UndoType
    {
        None,
        Simple,
        StandAloneSession,
        InSession
    }
}
