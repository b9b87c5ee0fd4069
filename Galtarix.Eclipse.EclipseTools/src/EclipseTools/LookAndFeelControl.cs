using System.Windows.Forms;

namespace Galtarix.Eclipse.EclipseTools
{
    /// <summary>
    /// Panel with the property grid in which the theme colours and fonts are edited; ThemesManager
    /// listens to the grid's PropertyValueChanged.
    /// </summary>
    public class LookAndFeelControl : UserControl
    {
        public PropertyGrid propertyGridLookAndFeel;

        public LookAndFeelControl()
        {
            propertyGridLookAndFeel = new PropertyGrid();
            propertyGridLookAndFeel.Name = "propertyGridLookAndFeel";
            propertyGridLookAndFeel.Dock = DockStyle.Fill;
            Controls.Add(propertyGridLookAndFeel);
        }

        /// <summary>
        /// Shows the given properties in the grid.
        /// </summary>
        public void Initialize(LookAndFeelProperties lookAndFeelProperties)
        {
            propertyGridLookAndFeel.SelectedObject = lookAndFeelProperties;
        }
    }
}
