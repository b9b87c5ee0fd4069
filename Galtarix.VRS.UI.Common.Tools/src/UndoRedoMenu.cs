namespace Galtarix.VRS.UI.Common.Tools
{
   using System;
   using System.Collections.Generic;
   using System.Windows.Forms;
   using DevExpress.XtraEditors;
   using Galtarix.VRS.UI.Common.Tools.Properties;

   /// <summary>
   /// <code>UndoRedoMenu</code> is UserControl displayed while
   /// Undo/Redo buttons are pressed or dropdown buttons are clicked.
    /// </summary>
    public partial class UndoRedoMenu : XtraUserControl
    {
        /// <summary>
        /// The selection of undo/redo actions.
        /// </summary>
        public event EventHandler<UndoRedoMenuActionArgs> ItemsSelected;

        /// <summary>
        /// The label is clicked.
        /// </summary>
        public event EventHandler LabelClicked;

        /// <summary>
        /// The recommended height is changed.
        /// </summary>
        public event EventHandler<UndoRedoListHeightArgs> HeightChanged;

        /// <summary>
        /// Gets or sets the label text used when a single undo/redo action is
        /// selected.
        /// <para>e.g. "Undo 1 Action"</para>
        /// </summary>
        public string SingleItemLabel
        {
            get { return m_singleItemLabel; }
            set { m_singleItemLabel = value; }
        }

        /// <summary>
        /// Gets or sets the format text used when multiple undo/redo actions are
        /// selected.
        /// </summary>
        /// <example>
        /// "Undo {0:D} Actions"
        /// </example>
        public string MultipleItemsLabelFormat
        {
            get { return m_multipleItemsLabelFormat; }
            set { m_multipleItemsLabelFormat = value; }
        }

        /// <summary>
        /// Gets or sets the label text displayed when not selecting any action.
        /// See <see cref="SingleItemLabel"/> and <see cref="MultipleItemsLabelFormat"/>
        /// for the display of other occasions.
        /// </summary>
        public string DefaultLabel
        {
            get { return m_defaultLabel; }
            set { m_defaultLabel = value; }
        }

        /// <summary>
        /// Gets or sets the index of the current item and refresh the display of
        /// the whole menu.
        /// </summary>
        private int CurrentIndex
        {
            get { return m_currentIndex; }
            set
            {
                // Setting the same value does nothing. Without this check, every mouse move would
                // reselect all the items.
                if (m_currentIndex == value)
                {
                    return;
                }
                m_currentIndex = value;

                // highlight items above the mouse
                for (int i = 0; i <= CurrentIndex; i++)
                {
                    UndoRedoActionList.SetSelected(i, true);
                }

                // deselect the rest
                for (int i = CurrentIndex + 1; i < UndoRedoActionList.ItemCount; i++)
                {
                    UndoRedoActionList.SetSelected(i, false);
                }

                // update undo label UI 
                if (m_currentIndex >= 0 && m_singleItemLabel != null)
                {
                    // CurrentIndex + 1 is the number of selected actions. Index 0 uses the single
                    // label and index 2 formats as "3". A null SingleItemLabel always falls back
                    // to DefaultLabel.
                    UndoRedoLabel.Text = m_currentIndex > 0
                        ? string.Format(m_multipleItemsLabelFormat, CurrentIndex + 1)
                        : m_singleItemLabel;
                }
                else
                {
                    UndoRedoLabel.Text = m_defaultLabel;
                }
            }
        }

        /// <summary>
        /// Gets the recommended height for displaying the whole menu.
        /// </summary>
        private int RecommendedHeight
        {
            // the height of listbox + the height of label
            get { return (this.UndoRedoActionList.ItemHeight * this.UndoRedoActionList.ItemCount) + this.UndoRedoLabel.Height + 2; }
        }

        /// <summary>
        /// Gets the height of the list of undo actions.
        /// </summary>
        public int ItemHeight
        {
            get { return this.UndoRedoActionList.ItemHeight; }
        }

        private string m_singleItemLabel;

        private string m_multipleItemsLabelFormat;

        private string m_defaultLabel;

        private int m_currentIndex = -1;

        /// <summary>
        /// Construct <code>UndoRedoMenu</code>.
        /// </summary>
        public UndoRedoMenu()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Adds the specified List&lt;string&gt; to the beginning of the list.
        /// </summary>
        /// <param name="newActions">
        /// A list of new actions to be added.
        /// </param>
        public void Add(List<string> newActions)
        {
            // The manager raises its events on whichever thread did the work, so calls are moved
            // to the UI thread here. BeginInvoke does not wait, so the update happens after this
            // call returns.
            if (this.UndoRedoActionList.InvokeRequired)
            {
                this.UndoRedoActionList.BeginInvoke(new StringListMethodInvoker(Add), new object[] { newActions });
                return;
            }

            if (newActions.Count == 0)
            {
                return;
            }

            this.UndoRedoActionList.BeginUpdate();
            foreach (string action in newActions)
            {
                // Each item is inserted at the top, so the last string in newActions ends up first
                // in the list. Callers pass the oldest action first.
                this.UndoRedoActionList.Items.Insert(0, action);
                // The MultiSimple list would otherwise keep or toggle selection, so the new top
                // row is deselected on purpose. Selection is driven only by CurrentIndex.
                this.UndoRedoActionList.SetSelected(0, false);
            }
            this.UndoRedoActionList.EndUpdate();

            if (HeightChanged != null)
            {
                HeightChanged(this, new UndoRedoListHeightArgs(this.RecommendedHeight));
            }
        }

        /// <summary>
        /// Removes a certain number of actions from the beginning of the list.
        /// </summary>
        /// <param name="count">
        /// The number of actions to be removed.
        /// </param>
        public void Remove(int count)
        {
            if (this.UndoRedoActionList.InvokeRequired)
            {
                this.UndoRedoActionList.BeginInvoke(new IntMethodInvoker(Remove), new object[] { count });
                return;
            }

            if (count == 0 || this.UndoRedoActionList.ItemCount == 0)
            {
                return;
            }

            this.UndoRedoActionList.BeginUpdate();
            // Removing stops early if the list runs out. A count larger than the item count simply
            // empties the list.
            for (; count > 0 && this.UndoRedoActionList.ItemCount > 0; count--)
            {
                this.UndoRedoActionList.Items.RemoveAt(0);
            }
            this.UndoRedoActionList.EndUpdate();

            if (HeightChanged != null)
            {
                HeightChanged(this, new UndoRedoListHeightArgs(this.RecommendedHeight));
            }
        }

        /// <summary>
        /// Removes all item from the list.
        /// </summary>
        public void Empty()
        {
            if (this.UndoRedoActionList.InvokeRequired)
            {
                this.UndoRedoActionList.BeginInvoke(new MethodInvoker(Empty));
                return;
            }

            if (this.UndoRedoActionList.ItemCount == 0)
            {
                return;
            }

            this.UndoRedoActionList.BeginUpdate();
            this.UndoRedoActionList.Items.Clear();
            this.UndoRedoActionList.EndUpdate();

            if (HeightChanged != null)
            {
                HeightChanged(this, new UndoRedoListHeightArgs(this.RecommendedHeight));
            }
        }

        /// <summary>
        /// Handles the Load event of the UndoRedoMenu control.
        /// </summary>
        /// <param name="sender">Source of the event.</param>
        /// <param name="e">Event arguments.</param>
        private void UndoRedoMenu_Load(object sender, EventArgs e)
        {
            this.UndoRedoLabel.Text = m_defaultLabel;
        }

        /// <summary>
        /// Handles the KeyDown event of the UndoRedoActionList control.
        /// </summary>
        /// <param name="sender">Source of the event.</param>
        /// <param name="e">Key event arguments.</param>
        private void UndoRedoActionList_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Up:
                    // The arrow keys wrap around: Up from the first row, or from no selection,
                    // goes to the last row, and Down from the last row goes to row 0.
                    CurrentIndex = (CurrentIndex > 0)
                        ? CurrentIndex - 1
                        : UndoRedoActionList.ItemCount - 1;
                    break;
                case Keys.Down:
                    CurrentIndex = (CurrentIndex < (UndoRedoActionList.ItemCount - 1))
                        ? CurrentIndex + 1
                        : 0;
                    break;
            }
        }

        /// <summary>
        /// Handles the MouseMove event of the UndoRedoActionList control.
        /// </summary>
        /// <param name="sender">Source of the event.</param>
        /// <param name="e">Mouse argument.</param>
        private void UndoRedoActionList_MouseMove(object sender, MouseEventArgs e)
        {
            // IndexFromPoint gives -1 below the last item, which clears both the selection and the
            // label.
            this.CurrentIndex = this.UndoRedoActionList.IndexFromPoint(e.Location);
        }

        /// <summary>
        /// Handles the MouseLeave event of the UndoRedoActionList control.
        /// </summary>
        /// <param name="sender">Source of the event.</param>
        /// <param name="e">Event arguments.</param>
        private void UndoRedoActionList_MouseLeave(object sender, EventArgs e)
        {
            this.CurrentIndex = -1;
        }

        /// <summary>
        /// Handles the MouseDown event of the UndoRedoActionList control.
        /// </summary>
        /// <param name="sender">Source of the event.</param>
        /// <param name="e">Mouse argument.</param>
        private void UndoRedoActionList_MouseDown(object sender, MouseEventArgs e)
        {
            if (this.CurrentIndex < 0)
            {
                return;
            }
            if (ItemsSelected != null)
            {
                // The event carries a count of actions, not an index. Row 0 means one action.
                ItemsSelected(this, new UndoRedoMenuActionArgs(this.CurrentIndex + 1));
            }
        }

        /// <summary>
        /// Handles the Click event of UndoRedoLabel.
        /// </summary>
        /// <param name="sender">Source of the event.</param>
        /// <param name="e">Event arguments.</param>
        private void UndoRedoLabel_Click(object sender, EventArgs e)
        {
            if (this.LabelClicked != null)
            {
                this.LabelClicked(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Arguments for Undo/Redo menu mouse event. 
        /// </summary>
        public class UndoRedoMenuActionArgs : EventArgs
        {
            /// <summary>
            /// The number of actions that are to be undone/redone.
            /// </summary>
            public readonly int ItemCount;

            /// <summary>
            /// Constructs <code>UndoRedoMenuActionArgs</code>.
            /// </summary>
            /// <param name="count">
            /// The number of actions that are to be undone/redone.
            /// </param>
            public UndoRedoMenuActionArgs(int count)
            {
                this.ItemCount = count;
            }
        }

        /// <summary>
        /// Arguments for undo/redo menu recommended height.
        /// </summary>
        public class UndoRedoListHeightArgs : EventArgs
        {
            /// <summary>
            /// A recommended height for displaying the menu without vertical scroll bar.
            /// </summary>
            public readonly int RecommendedHeight;

            /// <summary>
            /// Constructs <code>UndoRedoListHeightArgs</code>.
            /// </summary>
            /// <param name="height">
            /// A value specifies a recommended height the menu needed.
            /// </param>
            public UndoRedoListHeightArgs(int height)
            {
                this.RecommendedHeight = height;
            }
        }

        #region delegate declaration

        /// <summary>
        /// Delegation for operating a action list and setting the recommended the height, which
        /// has one string list parameter.
        /// </summary>
        /// <param name="aList">
        /// The <code>List</code> to be added.
        /// </param>
        private delegate void StringListMethodInvoker(List<string> aList);

        /// <summary>
        /// Delegation for operating a action list and setting the recommended the height, which
        /// has one int parameter.
        /// </summary>
        /// <param name="aValue">
        /// The number of actions to be removed.
        /// </param>
        private delegate void IntMethodInvoker(int aValue);

        #endregion
    }
}
