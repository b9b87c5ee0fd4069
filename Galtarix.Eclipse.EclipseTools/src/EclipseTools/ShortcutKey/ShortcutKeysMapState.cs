/*
 * Internal three-state value for a shortcut-key map; None is zero, the default.
 */
namespace Galtarix.Eclipse.EclipseTools.ShortcutKey
{
    internal enum ShortcutKeysMapState
    {
        None = 0,
        Command = 1,
        Dictionary = 2,
    }

}//end of namespace
