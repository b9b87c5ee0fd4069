/*
 * Hosts a thumbnail browser and a scrollbar in one user control; both are set up in
 * InitializeComponent from designer values and the class's resource file. A tooltip controller is
 * registered in the components container, so it is released when that container is disposed.
 * Outside the designer, when the application-wide DevExpress RightToLeft setting is on, the
 * control's window is created with a mirrored layout that its child windows do not inherit.
 */
using System.Windows.Forms;

using Galtarix.Eclipse.EclipseTools;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using BatchViewerScrollbarUI = Galtarix.VRS.UI.Common.Tools.BatchViewerScrollbarUI;

namespace Galtarix.Eclipse.BatchThumbnailViewer
{
    public class BatchThumbnailViewerUI : UserControl
    {
        #region private fields and constants
        // constants
        private const int WS_EX_LAYOUTRTL = 0x00400000;
        private const int WS_EX_NOINHERITLAYOUT = 0x00100000;

        // controls
        protected internal EclipseImageBrowser thumbBrowser;
        protected internal BatchViewerScrollbarUI thumbScrollbar;
        protected internal ToolTipController toolTipController;
        /// <summary>
        /// Owns non-visual components such as toolTipController; it is created in
        /// InitializeComponent and disposed in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;


        #endregion

        #region constructor
        public BatchThumbnailViewerUI()
        {
            // Runs in the constructor so every control field is assigned before any caller touches
            // it.
            InitializeComponent();
        }
        #endregion

        #region Properties
        //A Windows Forms control is positioned relative to its containing control; 
        //the control’s Location property specifies the distances between the left 
        //and top edges of the controls. When the UI works in a culture that reads 
        //right to left (according to the usage of Windows Forms, i.e. by setting 
        //the RightToLeft property to Yes), the control appears mirrored, as if the 
        //RightToLeft property was set to Yes for the UI. This is not desirable.
        //To adjust, use Win32 API to override the extended windows styles when 
        //creating the UI programmatically.
        protected override CreateParams CreateParams
        {
            get
            {
                // Starts from the base parameters so the extended-style flags are added to the
                // existing styles instead of replacing them.
                CreateParams createParameters = base.CreateParams;

                //At run time, the RightToLeft property of the UserControl is 
                //always set to No and overridden by the value of the RightToLeft 
                //property for the parent Form. Because of this, THE UI HAS TO HANDLE
                //THIS PROPERTY ON ITS OWN! (DevExpress doesn't provide options to
                //handle this directly as far as I can see)
                if (!this.DesignMode)
                {
                    // Reads the global DevExpress setting, not this control's own RightToLeft.
                    // CreateParams is read when the handle is created, so a later change to the
                    // setting only takes effect if the handle is recreated.
                    if (WindowsFormsSettings.RightToLeft == DefaultBoolean.True)
                    {
                        createParameters.ExStyle |= WS_EX_LAYOUTRTL |
                                                    WS_EX_NOINHERITLAYOUT;
                    }
                }

                return createParameters;
            }
        }
        #endregion

        #region Windows Form Designer generated code
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    // Disposes toolTipController along with the container. The child controls are
                    // released by the base class, because they are in Controls.
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BatchThumbnailViewerUI));
            this.thumbScrollbar = new BatchViewerScrollbarUI();
            this.toolTipController = new DevExpress.Utils.ToolTipController(this.components);
            this.thumbBrowser = new EclipseImageBrowser();
            ((System.ComponentModel.ISupportInitialize)(this.thumbBrowser)).BeginInit();
            this.SuspendLayout();
            // 
            // thumbScrollbar
            // 
            this.thumbScrollbar.BackColor = System.Drawing.Color.LightSteelBlue;
            resources.ApplyResources(this.thumbScrollbar, "thumbScrollbar");
            this.thumbScrollbar.Name = "thumbScrollbar";
            // 
            // thumbBrowser
            // 
            this.thumbBrowser.ActiveItemOverlay = 4;
            this.thumbBrowser.AllowCollapsibleGroups = false;
            this.thumbBrowser.AllowDragDrop = true;
            this.thumbBrowser.AllowDrop = true;
            this.thumbBrowser.AllowSelectGroup = true;
            this.thumbBrowser.AnimationTime = 100;
            this.thumbBrowser.AutoExpandGroups = false;
            this.thumbBrowser.CancelActionKey = ((System.Collections.Generic.List<System.Windows.Forms.Keys>)(resources.GetObject("thumbBrowser.CancelActionKey")));
            this.thumbBrowser.ControlPadding = new System.Windows.Forms.Padding(0);
            this.thumbBrowser.CursorDragDrop = System.Windows.Forms.Cursors.Hand;
            this.thumbBrowser.CursorDropInvalid = System.Windows.Forms.Cursors.No;
            this.thumbBrowser.CursorSelect = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this.thumbBrowser, "thumbBrowser");
            this.thumbBrowser.GroupCaptionFont = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Bold);
            this.thumbBrowser.GroupCaptionHeight = 20;
            this.thumbBrowser.GroupCaptionLengthThreshold = 100;
            this.thumbBrowser.GroupPadding = new System.Windows.Forms.Padding(30, 10, 30, 10);
            this.thumbBrowser.GroupSeparatorSize = new System.Drawing.Size(5, 5);
            this.thumbBrowser.HoverTime = 750;
            this.thumbBrowser.ItemCaptionFont = new System.Drawing.Font("Arial", 8F);
            this.thumbBrowser.ItemCaptionHeight = 20;
            this.thumbBrowser.ItemSeparatorSize = new System.Drawing.Size(35, 10);
            this.thumbBrowser.ItemSize = 100;
            this.thumbBrowser.LinkedItemSeparatorWidth = 15;
            this.thumbBrowser.Name = "thumbBrowser";
            this.thumbBrowser.PackedGroupLayout = false;
            this.thumbBrowser.RequestCopyKey = ((System.Collections.Generic.List<System.Windows.Forms.Keys>)(resources.GetObject("thumbBrowser.RequestCopyKey")));
            this.thumbBrowser.RequestCutKey = ((System.Collections.Generic.List<System.Windows.Forms.Keys>)(resources.GetObject("thumbBrowser.RequestCutKey")));
            this.thumbBrowser.RequestDeleteSelectionKey = ((System.Collections.Generic.List<System.Windows.Forms.Keys>)(resources.GetObject("thumbBrowser.RequestDeleteSelectionKey")));
            this.thumbBrowser.RequestMoveToNextItemKey = ((System.Collections.Generic.List<System.Windows.Forms.Keys>)(resources.GetObject("thumbBrowser.RequestMoveToNextItemKey")));
            this.thumbBrowser.RequestMoveToPreviousItemKey = ((System.Collections.Generic.List<System.Windows.Forms.Keys>)(resources.GetObject("thumbBrowser.RequestMoveToPreviousItemKey")));
            this.thumbBrowser.RequestPasteKey = ((System.Collections.Generic.List<System.Windows.Forms.Keys>)(resources.GetObject("thumbBrowser.RequestPasteKey")));
            this.thumbBrowser.RequestRefreshThumbnailsKey = ((System.Collections.Generic.List<System.Windows.Forms.Keys>)(resources.GetObject("thumbBrowser.RequestRefreshThumbnailsKey")));
            this.thumbBrowser.RequestSelectAllKey = ((System.Collections.Generic.List<System.Windows.Forms.Keys>)(resources.GetObject("thumbBrowser.RequestSelectAllKey")));
            this.thumbBrowser.ScrollPageDownKey = ((System.Collections.Generic.List<System.Windows.Forms.Keys>)(resources.GetObject("thumbBrowser.ScrollPageDownKey")));
            this.thumbBrowser.ScrollPageUpKey = ((System.Collections.Generic.List<System.Windows.Forms.Keys>)(resources.GetObject("thumbBrowser.ScrollPageUpKey")));
            this.thumbBrowser.ScrollToBottomKey = ((System.Collections.Generic.List<System.Windows.Forms.Keys>)(resources.GetObject("thumbBrowser.ScrollToBottomKey")));
            this.thumbBrowser.ScrollToBottomOfGroupKey = ((System.Collections.Generic.List<System.Windows.Forms.Keys>)(resources.GetObject("thumbBrowser.ScrollToBottomOfGroupKey")));
            this.thumbBrowser.ScrollToNextGroupKey = ((System.Collections.Generic.List<System.Windows.Forms.Keys>)(resources.GetObject("thumbBrowser.ScrollToNextGroupKey")));
            this.thumbBrowser.ScrollToNextRowKey = ((System.Collections.Generic.List<System.Windows.Forms.Keys>)(resources.GetObject("thumbBrowser.ScrollToNextRowKey")));
            this.thumbBrowser.ScrollToPreviousGroupKey = ((System.Collections.Generic.List<System.Windows.Forms.Keys>)(resources.GetObject("thumbBrowser.ScrollToPreviousGroupKey")));
            this.thumbBrowser.ScrollToPreviousRowKey = ((System.Collections.Generic.List<System.Windows.Forms.Keys>)(resources.GetObject("thumbBrowser.ScrollToPreviousRowKey")));
            this.thumbBrowser.ScrollToTopKey = ((System.Collections.Generic.List<System.Windows.Forms.Keys>)(resources.GetObject("thumbBrowser.ScrollToTopKey")));
            this.thumbBrowser.ScrollToTopOfGroupKey = ((System.Collections.Generic.List<System.Windows.Forms.Keys>)(resources.GetObject("thumbBrowser.ScrollToTopOfGroupKey")));
            this.thumbBrowser.ShadowDepth = 2;
            this.thumbBrowser.ShakeOffset = 15;
            this.thumbBrowser.ShakeStep = 5;
            this.thumbBrowser.SwapFrontAndBackSideKey = ((System.Collections.Generic.List<System.Windows.Forms.Keys>)(resources.GetObject("thumbBrowser.SwapFrontAndBackSideKey")));
            // 
            // BatchThumbnailViewerUI
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(198)))), ((int)(((byte)(219)))), ((int)(((byte)(247)))));
            this.Controls.Add(this.thumbBrowser);
            this.Controls.Add(this.thumbScrollbar);
            this.Name = "BatchThumbnailViewerUI";
            ((System.ComponentModel.ISupportInitialize)(this.thumbBrowser)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
