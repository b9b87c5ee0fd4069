/*
 * Creates an invisible form, kept out of the taskbar, that closes itself as soon as its Load event
 * fires.
 */
using System;
using System.Windows.Forms;

namespace Galtarix.Eclipse.ExportService
{
    public partial class FormDummy : Form
    {
        public FormDummy()
        {
            InitializeComponent();
            this.Visible = false;
        }

        private void FormDummy_Load(object sender, EventArgs e)
        {
            Close();
        }
    }
}
