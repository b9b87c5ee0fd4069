using Galtarix.Eclipse.EclipseTools;

namespace Galtarix.Eclipse.MainForm
{
    /// <summary>
    /// One command for RibbonBarManager.ExecuteCommand: a ribbon item that was clicked, or the
    /// action a shortcut key stands for (ProcessCmdKey passes Undefined when a key has none).
    /// </summary>
    public class EclipseCommand
    {
        public readonly EclipseRibbonItemID RibbonItemID = EclipseRibbonItemID.None;

        public readonly EclipseKeysAction KeysAction = EclipseKeysAction.Undefined;

        public EclipseCommand(EclipseKeysAction keysAction)
        {
            KeysAction = keysAction;
        }

        public EclipseCommand(EclipseRibbonItemID ribbonItemID)
        {
            RibbonItemID = ribbonItemID;
        }
    }
}
