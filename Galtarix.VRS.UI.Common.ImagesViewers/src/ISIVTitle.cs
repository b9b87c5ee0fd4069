using System;
using System.Windows.Forms;

namespace Galtarix.VRS.UI.Common.ImagesViewers
{
    /// <summary>
    /// Contract for a viewer title bar: the host places the Control, wires the click and mouse
    /// events, and asks it to refresh placement or theme.
    /// </summary>
    public interface ISIVTitle
    {
        #region Events


        /// <summary>
        /// Double Click on tile bar
        /// </summary>
        event EventHandler DoubleClick;

        /// <summary>
        /// Click on tile bar
        /// </summary>
        event EventHandler Click;

        /// <summary>
        /// Mouse down on the tile bar
        /// </summary>
        event EventHandler<MouseEventArgs> MouseDown;
        #endregion

        #region Properties

        /// <summary>
        /// Get Control
        /// </summary>
        Control Control { get; }


        /// <summary>
        /// Get Tooltip
        /// </summary>
        string Tooltip { get; }
        #endregion

        #region Methods

        /// <summary>
        /// Update UI Placement
        /// </summary>
        void UpdateUI_Placement();

        /// <summary>
        /// Update UI Theme
        /// </summary>
        void UpdateUI_Theme();




        #endregion
    }
}
