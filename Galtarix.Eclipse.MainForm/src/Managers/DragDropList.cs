/*
 * Shows string items in a ListBox that fills the control and lets the user reorder them by
 * dragging. A press on an item records a drag box around the press point. Leaving that box with
 * the left button held starts a Move drag of the pressed item, and m_dragIndex holds its index
 * while DoDragDrop runs. The drop finds the target index and calls MoveItem, which reorders the
 * items, selects the moved one and raises ItemMoved.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Galtarix.Eclipse.EclipseTools;
using Galtarix.VRS.UI.Common.Tools;
using EclipseToolsManager = Galtarix.Eclipse.EclipseTools.EclipseToolsManager;

namespace Galtarix.Eclipse.GeneralUI
{
    /// <summary>
    /// The list of the job's index fields in the Index Setup drop-down: picks the field to set up,
    /// and drags a field to another place to change the fields' order.
    /// </summary>
    public class DragDropList : UserControl
    {
        private readonly ListBox m_listBox = new ListBox();
        /// <summary>
        /// Index of the item being dragged, or -1. DoDragDrop does not return until the drag ends,
        /// so the DragOver and DragDrop handlers run while this still holds the index.
        /// </summary>
        private int m_dragIndex = -1;
        /// <summary>
        /// Area around the last press on an item. It is Empty when the press hit no item, or once a
        /// drag has started from it.
        /// </summary>
        private Rectangle m_dragBox = Rectangle.Empty;

        /// <summary>Raised when another field is picked.</summary>
        public event EventHandler SelectedIndexChanged;

        /// <summary>Raised when a field was dropped at another place; it is then the selected item.</summary>
        public event EventHandler ItemMoved;

        public DragDropList()
        {
            m_listBox.Dock = DockStyle.Fill;
            m_listBox.IntegralHeight = false;
            m_listBox.AllowDrop = true;
            m_listBox.SelectedIndexChanged += delegate { if (SelectedIndexChanged != null) SelectedIndexChanged(this, EventArgs.Empty); };
            m_listBox.MouseDown += ListBox_MouseDown;
            m_listBox.MouseMove += ListBox_MouseMove;
            // Only a drag that started in this list (m_dragIndex set) is offered Move; anything
            // else dragged over the list is refused.
            m_listBox.DragOver += delegate(object sender, DragEventArgs e) { e.Effect = m_dragIndex >= 0 ? DragDropEffects.Move : DragDropEffects.None; };
            m_listBox.DragDrop += ListBox_DragDrop;
            Controls.Add(m_listBox);
        }

        public void Initialize(ThemesManager themesManager, LogManager logManager, EclipseToolsManager eclipseToolsManager)
        {
            m_listBox.Font = Font;
        }

        public int ItemCount
        {
            get { return m_listBox.Items.Count; }
        }

        public int SelectedIndex
        {
            get { return m_listBox.SelectedIndex; }
            set { m_listBox.SelectedIndex = value; }
        }

        public string GetItemText(int index)
        {
            return (index >= 0 && index < m_listBox.Items.Count) ? (string)m_listBox.Items[index] : null;
        }

        public void SetSelectedItem(string item)
        {
            // IndexOf gives -1 for an item not in the list, and -1 clears the selection.
            m_listBox.SelectedIndex = m_listBox.Items.IndexOf(item);
        }

        public void SetItems(string[] items)
        {
            m_listBox.BeginUpdate();
            m_listBox.Items.Clear();
            m_listBox.Items.AddRange(items);
            m_listBox.EndUpdate();
        }

        public void RemoveAllItems()
        {
            m_listBox.Items.Clear();
        }

        /// <summary>
        /// Moves an item to another place and selects it there.
        /// </summary>
        public void MoveItem(int from, int to)
        {
            // Out-of-range indices, including the -1 left when no drag is in progress, and a move
            // onto the same place do nothing and raise no event.
            if (from < 0 || from >= ItemCount || to < 0 || to >= ItemCount || from == to)
            {
                return;
            }
            object item = m_listBox.Items[from];
            m_listBox.Items.RemoveAt(from);
            // After the removal, inserting at to puts the item at that final index: with A,B,C,D,
            // from 0 and to 2, the list becomes B,C,A,D.
            m_listBox.Items.Insert(to, item);
            m_listBox.SelectedIndex = to;
            if (ItemMoved != null)
            {
                ItemMoved(this, EventArgs.Empty);
            }
        }

        private void ListBox_MouseDown(object sender, MouseEventArgs e)
        {
            // A drag starts once the mouse leaves the system's drag box around the pressed item.
            int index = m_listBox.IndexFromPoint(e.Location);
            Size size = SystemInformation.DragSize;
            // The box is centred on the press point: a 4x4 drag size and a press at (10,20) give a
            // box from (8,18) to (12,22).
            m_dragBox = index < 0 ? Rectangle.Empty : new Rectangle(e.X - size.Width / 2, e.Y - size.Height / 2, size.Width, size.Height);
        }

        private void ListBox_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left && m_dragBox != Rectangle.Empty && !m_dragBox.Contains(e.Location))
            {
                // The box centre gives back the press point, so the dragged item is the one that
                // was pressed, not the one now under the cursor.
                m_dragIndex = m_listBox.IndexFromPoint(m_dragBox.X + m_dragBox.Width / 2, m_dragBox.Y + m_dragBox.Height / 2);
                m_dragBox = Rectangle.Empty;
                if (m_dragIndex >= 0)
                {
                    m_listBox.DoDragDrop(m_listBox.Items[m_dragIndex], DragDropEffects.Move);
                }
                m_dragIndex = -1;
            }
        }

        private void ListBox_DragDrop(object sender, DragEventArgs e)
        {
            int to = m_listBox.IndexFromPoint(m_listBox.PointToClient(new Point(e.X, e.Y)));
            // e.X and e.Y are screen coordinates. A drop below the last item, where no item is
            // under the point, moves the item to the end.
            MoveItem(m_dragIndex, to < 0 ? ItemCount - 1 : to);
        }
    }
}
