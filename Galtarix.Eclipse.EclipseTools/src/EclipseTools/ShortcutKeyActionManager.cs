/*
 * Keeps a map from shortcut keys to actions in which each key belongs to at most one action.
 * Assigning a key to an action first drops every key that action already had. It then adds the new
 * key, unless the key is Keys.None or another action already holds it; in either case the action
 * is left with no shortcut.
 */
using Galtarix.Eclipse;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Galtarix.Eclipse.EclipseTools
{
    public class ShortcutKeyActionManager
    {
        private List<Keys> ShortcutsOf(EclipseShortcutKeysMappingAction action)
        {
            List<Keys> keys = new List<Keys>();
            // Linear scan over all entries, since the map is keyed by Keys and not by action.
            foreach (KeyValuePair<Keys, EclipseShortcutKeysMappingAction> item in m_shortcuts)
            {
                if (item.Value == action)
                {
                    keys.Add(item.Key);
                }
            }

            return keys;
        }

        private void Assign(List<Keys> keys, EclipseShortcutKeysMappingAction action)
        {
            List<Keys> oldShortcuts = ShortcutsOf(action);
            foreach (Keys item in oldShortcuts)
            {
                m_shortcuts.Remove(item);
            }

            foreach (Keys item in keys)
            {
                // Keys.None means "no shortcut", so assigning it only clears the action's keys.
                if (item != Keys.None)
                {
                    // The first holder keeps a key. If Ctrl+S belongs to Save, assigning Ctrl+S to
                    // Open removes Open's old keys and adds nothing.
                    if (!m_shortcuts.ContainsKey(item))
                    {
                        m_shortcuts.Add(item, action);
                    }
                }
            }
        }
        
        public void Assign(Keys keys, EclipseShortcutKeysMappingAction action)
        {
            List<Keys> shortcut = new List<Keys>(1);
            shortcut.Add(keys);
            Assign(shortcut, action);
        }

        public SortedList<Keys, EclipseShortcutKeysMappingAction> m_shortcuts = new SortedList<Keys, EclipseShortcutKeysMappingAction>();
    }
}
