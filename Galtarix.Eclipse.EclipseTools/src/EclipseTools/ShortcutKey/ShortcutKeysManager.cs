/*
 * Keeps one shared table of shortcuts, keyed first by scope and then by action, and answers two
 * questions from it: which keys an action has, for display, and which action a pressed key means.
 * Initialize fills the table through CreateDefaultShortcuts and Add, and Exit empties it.
 * TryGetKeysAction runs once per key press and carries state between calls in m_firstKeys, so a
 * key that begins a two-key shortcut changes how the next call reads its input.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace Galtarix.Eclipse.EclipseTools.ShortcutKey
{
    /// <summary>
    /// The shortcut keys of every key action, per scope (the control in which the key works). A
    /// shortcut is an EclipseKeysPair: one key combination, or two pressed one after the other
    /// when Keys2 is set.
    /// </summary>
    public class ShortcutKeysManager
    {
        /// <summary>
        /// Created on the first GetInstance call and returned by every later one; Exit empties the
        /// table but keeps this instance.
        /// </summary>
        private static ShortcutKeysManager sm_ShortcutKeysManager;

        /// <summary>
        /// Each scope holds at most one pair per action, but an action may appear in several
        /// scopes, as Help does in Global and ThumbnailViewer.
        /// </summary>
        private readonly Dictionary<EclipseKeysActionScope, Dictionary<EclipseKeysAction, EclipseKeysPair>> m_shortcuts =
            new Dictionary<EclipseKeysActionScope, Dictionary<EclipseKeysAction, EclipseKeysPair>>();

        /// <summary>
        /// The first key of a two-key shortcut, while the second is awaited.
        /// </summary>
        private Keys m_firstKeys = Keys.None;

        public static ShortcutKeysManager GetInstance()
        {
            if (sm_ShortcutKeysManager == null)
            {
                sm_ShortcutKeysManager = new ShortcutKeysManager();
            }
            return sm_ShortcutKeysManager;
        }

        /// <summary>
        /// Sets up the default shortcut keys; with restoreDefaults false, keys already set up are
        /// kept.
        /// </summary>
        public void Initialize(bool restoreDefaults)
        {
            // With restoreDefaults false an empty table is still filled, so the first
            // Initialize(false) loads the defaults and a later one keeps the current table.
            if (restoreDefaults || m_shortcuts.Count == 0)
            {
                m_shortcuts.Clear();
                CreateDefaultShortcuts();
            }
            m_firstKeys = Keys.None;
        }

        public void Exit()
        {
            // After Exit, GetShortcut returns an empty pair and TryGetKeysAction returns false for
            // every scope until Initialize runs again.
            m_shortcuts.Clear();
            m_firstKeys = Keys.None;
        }

        /// <summary>
        /// The shortcut of an action; a pair of Keys.None when it has none.
        /// </summary>
        public EclipseKeysPair GetShortcut(EclipseKeysActionScope scope, EclipseKeysAction action)
        {
            EclipseKeysPair pair;
            if (m_shortcuts.ContainsKey(scope) && m_shortcuts[scope].TryGetValue(action, out pair))
            {
                return pair.Clone() as EclipseKeysPair;
            }
            return new EclipseKeysPair();
        }

        /// <summary>
        /// Finds the action of a pressed key (keys.Keys; keys.Keys2 for a known two-key shortcut).
        /// A key that starts a two-key shortcut is remembered and the next key completes it; until
        /// then, and for a key without action, action is None and the result false.
        /// </summary>
        public bool TryGetKeysAction(EclipseKeysActionScope scope, out EclipseKeysAction action, EclipseKeysPair keys)
        {
            action = EclipseKeysAction.None;
            Dictionary<EclipseKeysAction, EclipseKeysPair> shortcuts;
            // An unknown scope returns here, before m_firstKeys is cleared, so a pending first key
            // survives a key press in a scope that has no shortcuts.
            if (!m_shortcuts.TryGetValue(scope, out shortcuts))
            {
                return false;
            }

            Keys first = keys.Keys;
            Keys second = keys.Keys2;
            // A pending first key is combined only when the caller passes a single key: with
            // Ctrl+K pending and a press of C, first becomes Ctrl+K and second C; a caller that
            // fills Keys2 itself bypasses the pending key.
            if (m_firstKeys != Keys.None && second == Keys.None)
            {
                first = m_firstKeys;
                second = keys.Keys;
            }
            // Cleared before matching, so every press uses up the pending key whether or not the
            // pair matches; a failed second key does not keep the wait going.
            m_firstKeys = Keys.None;

            // Both keys must equal the stored pair, so a single key only matches entries whose
            // Keys2 is None. The first match in enumeration order wins, so one scope should not
            // give the same pair to two actions.
            foreach (KeyValuePair<EclipseKeysAction, EclipseKeysPair> item in shortcuts)
            {
                if (item.Value.Keys == first && item.Value.Keys2 == second)
                {
                    action = item.Key;
                    return true;
                }
            }

            // Only a single key that matched nothing is checked as a start; a key that is both a
            // shortcut and a prefix has already returned true. After a failed second key, second
            // is not None, so that key is not taken as a new start.
            if (second == Keys.None)
            {
                foreach (EclipseKeysPair pair in shortcuts.Values)
                {
                    // Add always stores Keys.None as the second key, so with the default table
                    // this test finds no prefix and m_firstKeys stays None.
                    if (pair.Keys == first && pair.Keys2 != Keys.None)
                    {
                        m_firstKeys = first;
                        break;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Forgets the first key of a two-key shortcut, e.g. when the window loses the focus.
        /// </summary>
        public void ClearSecondKeysShortcutDetection()
        {
            m_firstKeys = Keys.None;
        }

        /// <summary>
        /// A key combination as the user reads it, e.g. Ctrl+Shift+C.
        /// </summary>
        public string ConvertKeys2String(Keys keys)
        {
            return new KeysConverter().ConvertToString(keys);
        }

        /// <summary>
        /// " (shortcut)" for a tooltip, e.g. " (Ctrl+C)", or " (Ctrl+C, Ctrl+Insert)" for two
        /// actions; empty when none of them has a shortcut.
        /// </summary>
        public string GetStringShortcutKeysWithBrackets(EclipseKeysActionScope scope, EclipseKeysAction action, EclipseKeysAction action2 = EclipseKeysAction.None)
        {
            List<string> texts = new List<string>();
            foreach (EclipseKeysAction item in new EclipseKeysAction[] { action, action2 })
            {
                if (item == EclipseKeysAction.None)
                {
                    continue;
                }
                EclipseKeysPair pair = GetShortcut(scope, item);
                // Only the first key decides whether an action shows: a pair whose Keys is None
                // adds no text even if Keys2 is set.
                if (pair.Keys != Keys.None)
                {
                    string text = ConvertKeys2String(pair.Keys);
                    if (pair.Keys2 != Keys.None)
                    {
                        text += ", " + ConvertKeys2String(pair.Keys2);
                    }
                    texts.Add(text);
                }
            }
            // Each action's text, with its second key after a comma, is joined to the others with
            // the same separator; an empty list gives an empty string, so the result can be
            // appended without a check.
            return texts.Count == 0 ? string.Empty : " (" + string.Join(", ", texts.ToArray()) + ")";
        }

        private void Add(EclipseKeysActionScope scope, EclipseKeysAction action, Keys keys)
        {
            if (!m_shortcuts.ContainsKey(scope))
            {
                m_shortcuts.Add(scope, new Dictionary<EclipseKeysAction, EclipseKeysPair>());
            }
            // Assigning through the indexer replaces an existing pair instead of throwing, so a
            // later Add for the same scope and action wins.
            m_shortcuts[scope][action] = new EclipseKeysPair(keys, Keys.None);
        }

        private void CreateDefaultShortcuts()
        {
            EclipseKeysActionScope global = EclipseKeysActionScope.Global;
            Add(global, EclipseKeysAction.Help, Keys.F1);
            Add(global, EclipseKeysAction.ContextHelp, Keys.Shift | Keys.F1);
            Add(global, EclipseKeysAction.OpenJob, Keys.Control | Keys.O);
            Add(global, EclipseKeysAction.NewBatch, Keys.Control | Keys.B);
            Add(global, EclipseKeysAction.NewDocument, Keys.Control | Keys.D);
            Add(global, EclipseKeysAction.Print, Keys.Control | Keys.P);
            Add(global, EclipseKeysAction.Properties, Keys.Alt | Keys.Enter);
            Add(global, EclipseKeysAction.Undo, Keys.Control | Keys.Z);
            Add(global, EclipseKeysAction.Redo, Keys.Control | Keys.Y);
            Add(global, EclipseKeysAction.SelectAll, Keys.Control | Keys.A);
            Add(global, EclipseKeysAction.KeyFromImage, Keys.F6);
            // Numeric-keypad Add and main-keyboard plus are separate actions because each action
            // holds only one pair; ZoomOut and ZoomOut_2 split Subtract and OemMinus the same way.
            Add(global, EclipseKeysAction.ZoomIn, Keys.Control | Keys.Add);
            Add(global, EclipseKeysAction.ZoomIn_2, Keys.Control | Keys.Oemplus);
            Add(global, EclipseKeysAction.ZoomOut, Keys.Control | Keys.Subtract);
            Add(global, EclipseKeysAction.ZoomOut_2, Keys.Control | Keys.OemMinus);

            // Both viewer scopes get the same five shortcuts, so Ctrl+Up means Rotate180 in each,
            // while Ctrl+Down is added per scope below.
            foreach (EclipseKeysActionScope viewer in new EclipseKeysActionScope[] { EclipseKeysActionScope.ThumbnailViewer, EclipseKeysActionScope.SingleViewer })
            {
                Add(viewer, EclipseKeysAction.Delete_ImageViewer, Keys.Delete);
                Add(viewer, EclipseKeysAction.Cut_ImageViewer, Keys.Control | Keys.X);
                Add(viewer, EclipseKeysAction.Copy_ImageViewer, Keys.Control | Keys.C);
                Add(viewer, EclipseKeysAction.Paste_ImageViewer, Keys.Control | Keys.V);
                Add(viewer, EclipseKeysAction.Rotate180, Keys.Control | Keys.Up);
            }

            EclipseKeysActionScope thumbnails = EclipseKeysActionScope.ThumbnailViewer;
            // Lookups search only the scope given, with no fallback to Global, so F1 and F6 are
            // repeated here to resolve when ThumbnailViewer is queried.
            Add(thumbnails, EclipseKeysAction.Help, Keys.F1);
            Add(thumbnails, EclipseKeysAction.KeyFromImage, Keys.F6);
            Add(thumbnails, EclipseKeysAction.RotateRight, Keys.Control | Keys.Right);
            Add(thumbnails, EclipseKeysAction.RotateLeft, Keys.Control | Keys.Left);
            Add(thumbnails, EclipseKeysAction.Rotate180_2, Keys.Control | Keys.Down);
            Add(thumbnails, EclipseKeysAction.SwitchToColor, Keys.Control | Keys.Shift | Keys.C);
            Add(thumbnails, EclipseKeysAction.SwitchToGrayscale, Keys.Control | Keys.Shift | Keys.G);
            Add(thumbnails, EclipseKeysAction.SwitchToBW, Keys.Control | Keys.Shift | Keys.B);

            EclipseKeysActionScope single = EclipseKeysActionScope.SingleViewer;
            Add(single, EclipseKeysAction.RotateRight_ImageViewer, Keys.Control | Keys.Right);
            Add(single, EclipseKeysAction.RotateLeft_ImageViewer, Keys.Control | Keys.Left);
            Add(single, EclipseKeysAction.Rotate180_2_ImageViewer, Keys.Control | Keys.Down);
            Add(single, EclipseKeysAction.SwitchToColor_ImageViewer, Keys.Control | Keys.Shift | Keys.C);
            Add(single, EclipseKeysAction.SwitchToGrayscale_ImageViewer, Keys.Control | Keys.Shift | Keys.G);
            Add(single, EclipseKeysAction.SwitchToBW_ImageViewer, Keys.Control | Keys.Shift | Keys.B);
            Add(single, EclipseKeysAction.Goto_ImageViewer, Keys.Control | Keys.G);
            Add(single, EclipseKeysAction.GotoBeginOfDocument, Keys.Home);
            Add(single, EclipseKeysAction.GotoEndOfDocument, Keys.End);
            Add(single, EclipseKeysAction.GotoTopOfBatch, Keys.Control | Keys.Home);
            Add(single, EclipseKeysAction.GotoBottomOfBatch, Keys.Control | Keys.End);
            Add(single, EclipseKeysAction.GotoNextDocument, Keys.Control | Keys.PageDown);
            Add(single, EclipseKeysAction.GotoPreviousDocument, Keys.Control | Keys.PageUp);
            Add(single, EclipseKeysAction.GotoNextPage, Keys.Alt | Keys.PageDown);
            Add(single, EclipseKeysAction.GotoPreviousPage, Keys.Alt | Keys.PageUp);
            // PageDown and PageUp appear with no modifier, Shift, Control and Alt, and each is a
            // different action because matching compares the whole Keys value, modifiers included.
            Add(single, EclipseKeysAction.NextRow, Keys.PageDown);
            Add(single, EclipseKeysAction.PrevRow, Keys.PageUp);
            Add(single, EclipseKeysAction.OneWindowDown, Keys.Shift | Keys.PageDown);
            Add(single, EclipseKeysAction.OneWindowUp, Keys.Shift | Keys.PageUp);

            Add(EclipseKeysActionScope.ImageViewer, EclipseKeysAction.AppsKeyMenu, Keys.Apps);

            Add(EclipseKeysActionScope.BatchesListViewer, EclipseKeysAction.Delete_BatchesList, Keys.Delete);
            Add(EclipseKeysActionScope.BatchesListViewer, EclipseKeysAction.Rename, Keys.F2);
            Add(EclipseKeysActionScope.BatchesListViewer, EclipseKeysAction.EscapeCommand_BatchesList, Keys.Escape);

            Add(EclipseKeysActionScope.PerformanceViewer, EclipseKeysAction.CopyToClipBoard_Performance, Keys.Control | Keys.C);

            // Escape is also used in BatchesListViewer; the two scopes map it to different actions
            // without conflict.
            Add(EclipseKeysActionScope.KeyFromImageViewer, EclipseKeysAction.EscapeCommand_KFI, Keys.Escape);
            Add(EclipseKeysActionScope.KeyFromImageViewer, EclipseKeysAction.GotoNextPage_KFI, Keys.Alt | Keys.PageDown);
            Add(EclipseKeysActionScope.KeyFromImageViewer, EclipseKeysAction.GotoPreviousPage_KFI, Keys.Alt | Keys.PageUp);
            Add(EclipseKeysActionScope.KeyFromImageViewer, EclipseKeysAction.NextInvalidIndexField, Keys.Control | Keys.I);
        }
    }
}
