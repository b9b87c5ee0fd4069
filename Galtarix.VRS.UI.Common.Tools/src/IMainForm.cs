using System;
using System.Windows.Forms;

namespace Galtarix.VRS.UI.Common.Tools
{
    /// <summary>
    /// The MainForm interface is created in order to provide a sort of "proxy" connection between
    /// the main application and the classes maintaining the viewers (IBatchesListViewer,
    /// IJobThumbnailViewer, ISingleImageViewer, IDualImageViewer).
    /// 
    /// Because the viewers are base UserControls, they will only see this interface rather than
    /// having to know about the actual MainForm class.
    /// </summary>
   
    public interface IMainForm
    {
        /// <summary>
        /// Returns the window to use as the owner of dialogs shown by viewers.
        /// </summary>
        Form GetMainForm();
        /// <summary>
        /// The returned DialogResult lets the caller decide whether to continue after the error was
        /// shown.
        /// </summary>
        DialogResult ShowException(Object source, Exception e);
    }
}
