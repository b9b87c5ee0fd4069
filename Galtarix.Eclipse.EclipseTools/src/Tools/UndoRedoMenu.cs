/*
 * Shows a list of undo or redo actions where hovering or arrowing to an item highlights it and
 * every item above it, and a click or Enter reports how many top items were chosen. Add inserts
 * new actions at the top, Remove trims from the top and Empty clears the list. When any of these
 * is called off the list's UI thread, it reposts itself with BeginInvoke and returns at once, so
 * the work runs later. After Add or Remove the control resizes to fit the widest item text and
 * raises HeightChanged so the host can size its popup. The mouse, keyboard and focus handlers all
 * go through the CurrentIndex setter, which keeps the selection and the label text in step.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Generic;

using DevExpress.XtraEditors;

using Galtarix.VRS.UI.Common.Tools;

namespace Galtarix.Eclipse.Tools
{
    public class UndoRedoMenu : XtraUserControl
    {
        #region Private Data Members
        private string m_singleItemLabel;

        private string m_multipleItemsLabelFormat;

        private string m_defaultLabel;

        /// <summary>
        /// -1 means nothing is highlighted; otherwise items 0 through this index are selected.
        /// </summary>
        private int m_currentIndex = -1;

        /// <summary>
        /// True while the pointer rests on an item, so gaining focus does not replace that hover
        /// position with item 0.
        /// </summary>
        private bool m_mouseMoving = false;
        #endregion

        #region Designer Members
        private IContainer components = null;

        public ListBoxControl UndoRedoActionList;

        public LabelControl UndoRedoLabel;
        #endregion

        #region Private Delegates
        /// <summary>
        /// Lets Remove repost itself through BeginInvoke.
        /// </summary>
        private delegate void IntMethodInvoker(int aValue);

        /// <summary>
        /// Lets Add repost itself through BeginInvoke.
        /// </summary>
        private delegate void StringListMethodInvoker(List<String> aList);
        #endregion

        #region Public Events

        /// <summary>
        /// ItemCount is CurrentIndex + 1, the number of items chosen counting from the top.
        /// </summary>
        public event EventHandler<UndoRedoMenuActionArgs> ItemsSelected;
        public event EventHandler LabelClicked;
        public event EventHandler<UndoRedoListHeightArgs> HeightChanged;
        #endregion

        #region Public Classes
        public class UndoRedoMenuActionArgs : EventArgs
        {
            public readonly int ItemCount;

            public UndoRedoMenuActionArgs(int count)
            {
                ItemCount = count;
            }
        }

        public class UndoRedoListHeightArgs : EventArgs
        {
            public readonly int RecommendedHeight;
            public readonly int MaxTextWidth;

            public UndoRedoListHeightArgs(int height, int maxTextWidth)
            {
                RecommendedHeight = height;
                MaxTextWidth = maxTextWidth;
            }
        }
        #endregion

        #region Public Properties

        public string SingleItemLabel
        {
            get { return m_singleItemLabel; }
            set { m_singleItemLabel = value; }
        }

        public string MultipleItemsLabelFormat
        {
            get { return m_multipleItemsLabelFormat; }
            set { m_multipleItemsLabelFormat = value; }
        }

        public string DefaultLabel
        {
            set { m_defaultLabel = value; }
            
            get { return m_defaultLabel; }
            
        }

        /// <summary>
        /// The setter selects items 0 through the new value and deselects the rest, so the
        /// selection is always a block starting at the top. Setting the same value returns early
        /// and leaves the selection and label alone.
        /// </summary>
        public int CurrentIndex
        {
            get { return m_currentIndex; }
            set
            {
                if (m_currentIndex == value)
                    return;

                m_currentIndex = value;

                // With a value of -1 this loop does not run and the next loop deselects every
                // item.
                for (int i = 0; i <= CurrentIndex; i++)
                    UndoRedoActionList.SetSelected(i, true);

                for (int i = CurrentIndex + 1; i < UndoRedoActionList.ItemCount; i++)
                    UndoRedoActionList.SetSelected(i, false);

                // Index 0 shows SingleItemLabel. A higher index formats MultipleItemsLabelFormat
                // with the count, so index 2 passes 3. A value of -1, or a null SingleItemLabel,
                // falls back to DefaultLabel.
                if (m_currentIndex >= 0 && m_singleItemLabel != null)
                {
                    UndoRedoLabel.Text = m_currentIndex > 0 ? string.Format(m_multipleItemsLabelFormat, (CurrentIndex + 1))
                                                             : m_singleItemLabel;
                }
                else
                {
                    UndoRedoLabel.Text = m_defaultLabel;
                }

            }
        }

        /// <summary>
        /// Allows one spare row beyond the items, plus the label and a 4-pixel margin. For example,
        /// 5 items at height 20 with a 25-pixel label give 20 * 6 + 25 + 4 = 149.
        /// </summary>
        private int RecommendedHeight
        {
            get { return UndoRedoActionList.ItemHeight * (UndoRedoActionList.ItemCount + 1) + UndoRedoLabel.Height + 4; }
        }

        /// <summary>
        /// Takes the widest measured item text and adds 30 pixels of padding, so an empty list
        /// yields 30.
        /// </summary>
        private int RecomendedMaxTextWidth
        {
            get
            {
                int maxWidth = 0;

                foreach (object str in UndoRedoActionList.Items)
                {
                    // Get width of undo or redo list item text
                    int currWidth = Utilities.GetStringWidth(UndoRedoActionList.Handle, str.ToString(), UndoRedoActionList.Font);
                    maxWidth = (currWidth > maxWidth) ? currWidth : maxWidth;
                }

                // padding
                return (maxWidth + 30);

            }
        }

        public int ItemHeight
        {
            get { return UndoRedoActionList.ItemHeight; }
        }
        #endregion

        #region Constructor
        public UndoRedoMenu()
        {
            InitializeComponent();
        }
        #endregion

        #region Load Event Handler
        /// <summary>
        /// Shows the default label once loaded, because DefaultLabel is normally assigned after
        /// construction.
        /// </summary>
        private void UndoRedoMenu_Load(object sender, EventArgs e)
        {
            UndoRedoLabel.Text = m_defaultLabel;
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Adds additional items to the list.
        /// </summary>
        /// <param name="newActions">List of additional items.</param>
        public void Add(List<String> newActions)
        {
            if (UndoRedoActionList.InvokeRequired)
            {
                UndoRedoActionList.BeginInvoke(new StringListMethodInvoker(Add), new object[] { newActions });
                return;
            }

            // Returning here skips the resize and HeightChanged when nothing is added.
            if (newActions.Count == 0)
                return;

            UndoRedoActionList.BeginUpdate();
            foreach (string action in newActions)
            {
                // Each insert goes above the one before, so the last entry of newActions ends up
                // at the top. The new item is then deselected.
                UndoRedoActionList.Items.Insert(0, action);
                UndoRedoActionList.SetSelected(0, false);
            }
            UndoRedoActionList.EndUpdate();

            int aItemHeight = ItemHeight;
            int maxWidth = RecomendedMaxTextWidth;
            int recommendedFullHeight = RecommendedHeight;
            int recommendedHeight = 0;

            // The list's height leaves out the label and the margin and is capped at two thirds of
            // the primary screen's working area. The control itself keeps the uncapped full
            // height. For example, 60 rows at height 20 give 1220, which a 1040-pixel working area
            // caps to 693.
            recommendedHeight = recommendedFullHeight - (UndoRedoLabel.Height + 4);
            recommendedHeight = Math.Min(recommendedHeight, (2 * Screen.PrimaryScreen.WorkingArea.Height) / 3);

            UndoRedoActionList.Size = new System.Drawing.Size(maxWidth, recommendedHeight);
            Size = new System.Drawing.Size(maxWidth, recommendedFullHeight);

            // Reports the uncapped full height together with the padded width.
            if (HeightChanged != null)
                HeightChanged(this, new UndoRedoListHeightArgs(recommendedFullHeight, maxWidth));

        }

        /// <summary>
        /// Removes n number of items from the list starting at index 0.
        /// </summary>
        /// <param name="count">Number of items to remove.</param>
        public void Remove(int count)
        {
            if (UndoRedoActionList.InvokeRequired)
            {
                UndoRedoActionList.BeginInvoke(new IntMethodInvoker(Remove), new object[] { count });
                return;
            }
            // Returning here skips the resize and the event when there is nothing to remove.
            if (count == 0 || UndoRedoActionList.ItemCount == 0)
                return;
            UndoRedoActionList.BeginUpdate();
            // Stops once the list runs out, so a count larger than the number of items just
            // empties the list.
            for (; count > 0 && UndoRedoActionList.ItemCount > 0; --count)
                UndoRedoActionList.Items.RemoveAt(0);
            UndoRedoActionList.EndUpdate();

            int aItemHeight = ItemHeight;
            int maxWidth = RecomendedMaxTextWidth;
            int recommendedFullHeight = RecommendedHeight;
            int recommendedHeight = 0;

            recommendedHeight = recommendedFullHeight - (UndoRedoLabel.Height + 4);
            recommendedHeight = Math.Min(recommendedHeight, (2 * Screen.PrimaryScreen.WorkingArea.Height) / 3);
    
            UndoRedoActionList.Size = new System.Drawing.Size(maxWidth, recommendedHeight);
            Size = new System.Drawing.Size(maxWidth, recommendedFullHeight);

            if (HeightChanged != null)
                HeightChanged(this, new UndoRedoListHeightArgs(recommendedFullHeight, maxWidth));
        }

        /// <summary>
        /// Remove all items from the list.
        /// </summary>
        public void Empty()
        {
            if (UndoRedoActionList.InvokeRequired)
            {
                UndoRedoActionList.BeginInvoke(new MethodInvoker(Empty));
                return;
            }

            // Empty does not resize the control. The event carries the values for an empty list:
            // one item height plus the label and margin, and a width of 30.
            if (UndoRedoActionList.ItemCount == 0)
                return;

            UndoRedoActionList.BeginUpdate();
            UndoRedoActionList.Items.Clear();
            UndoRedoActionList.EndUpdate();

            if (HeightChanged != null)
                HeightChanged(this, new UndoRedoListHeightArgs(RecommendedHeight, RecomendedMaxTextWidth));
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Any navigation key clears m_mouseMoving. Up stops at 0 and Down stops at the last item.
        /// End and PageDown on an empty list set -1.
        /// </summary>
        private void UndoRedoActionList_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Up:
                    m_mouseMoving = false;

                    if (CurrentIndex > 0)
                        CurrentIndex--;
                    break;

                case Keys.Down:
                    m_mouseMoving = false;

                    if (CurrentIndex < UndoRedoActionList.ItemCount - 1)
                        CurrentIndex++;
                    break;

                case Keys.Home:
                case Keys.PageUp:
                    m_mouseMoving = false;
                    CurrentIndex = 0;
                    break;

                case Keys.End:
                case Keys.PageDown:
                    m_mouseMoving = false;
                    CurrentIndex = UndoRedoActionList.ItemCount - 1;
                    break;

                case Keys.Enter:
                    m_mouseMoving = false;
                    // Enter with nothing highlighted raises no event.
                    if (CurrentIndex < 0)
                        break;

                    if (ItemsSelected != null)
                        ItemsSelected(this, new UndoRedoMenuActionArgs(CurrentIndex + 1));
                    break;
            }
        }

        private void UndoRedoActionList_MouseMove(object sender, MouseEventArgs e)
        {
            // The hovered index drives the highlight, and an index below zero counts as not
            // hovering.
            CurrentIndex = UndoRedoActionList.IndexFromPoint(e.Location);
            m_mouseMoving = CurrentIndex >= 0;
        }

        private void UndoRedoActionList_MouseLeave(object sender, EventArgs e)
        {
            // Leaving the list drops the highlight and restores the default label through the
            // setter.
            CurrentIndex = -1;
            m_mouseMoving = false;
        }

        /// <summary>
        /// Uses the index set by the last MouseMove, not the point that was clicked.
        /// </summary>
        private void UndoRedoActionList_MouseDown(object sender, MouseEventArgs e)
        {
            if (CurrentIndex < 0)
                return;

            if (ItemsSelected != null)
                ItemsSelected(this, new UndoRedoMenuActionArgs(CurrentIndex + 1));
        }

        /// <summary>
        /// Forwards a click on the label to the host.
        /// </summary>
        private void UndoRedoLabel_Click(object sender, EventArgs e)
        {
            if (LabelClicked != null)
                LabelClicked(this, EventArgs.Empty);
        }

        #endregion

        /// <summary>
        /// Keyboard focus highlights the top item, unless the mouse is already choosing one.
        /// </summary>
        private void UndoRedoActionList_Enter(object sender, EventArgs e)
        {
            if (UndoRedoActionList.ItemCount > 0 && !m_mouseMoving)
                CurrentIndex = 0;
        }

        #region Component Designer generated code

        /// <summary>
        /// Disposes the designer container before the base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// MultiSimple selection lets the CurrentIndex setter keep several items selected at once.
        /// Both controls dock to the top, with the list above the label.
        /// </summary>
        private void InitializeComponent()
        {
            this.UndoRedoActionList = new DevExpress.XtraEditors.ListBoxControl();
            this.UndoRedoLabel = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.UndoRedoActionList)).BeginInit();
            this.SuspendLayout();
            // 
            // UndoRedoActionList
            // 
            this.UndoRedoActionList.Dock = System.Windows.Forms.DockStyle.Top;
            this.UndoRedoActionList.ItemHeight = 20;
            this.UndoRedoActionList.Location = new System.Drawing.Point(0, 0);
            this.UndoRedoActionList.Name = "UndoRedoActionList";
            this.UndoRedoActionList.SelectionMode = System.Windows.Forms.SelectionMode.MultiSimple;
            this.UndoRedoActionList.Size = new System.Drawing.Size(200, 187);
            this.UndoRedoActionList.TabIndex = 0;
            this.UndoRedoActionList.Enter += new System.EventHandler(this.UndoRedoActionList_Enter);
            this.UndoRedoActionList.KeyDown += new System.Windows.Forms.KeyEventHandler(this.UndoRedoActionList_KeyDown);
            this.UndoRedoActionList.MouseDown += new System.Windows.Forms.MouseEventHandler(this.UndoRedoActionList_MouseDown);
            this.UndoRedoActionList.MouseLeave += new System.EventHandler(this.UndoRedoActionList_MouseLeave);
            this.UndoRedoActionList.MouseMove += new System.Windows.Forms.MouseEventHandler(this.UndoRedoActionList_MouseMove);
            // 
            // UndoRedoLabel
            // 
            this.UndoRedoLabel.Appearance.Options.UseTextOptions = true;
            this.UndoRedoLabel.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.UndoRedoLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.UndoRedoLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this.UndoRedoLabel.Location = new System.Drawing.Point(0, 187);
            this.UndoRedoLabel.Name = "UndoRedoLabel";
            this.UndoRedoLabel.Size = new System.Drawing.Size(200, 25);
            this.UndoRedoLabel.TabIndex = 1;
            this.UndoRedoLabel.Click += new System.EventHandler(this.UndoRedoLabel_Click);
            // 
            // UndoRedoMenu
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.UndoRedoLabel);
            this.Controls.Add(this.UndoRedoActionList);
            this.Name = "UndoRedoMenu";
            this.Size = new System.Drawing.Size(200, 300);
            this.Load += new System.EventHandler(this.UndoRedoMenu_Load);
            ((System.ComponentModel.ISupportInitialize)(this.UndoRedoActionList)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
