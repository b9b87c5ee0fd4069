using DevExpress.XtraEditors;

namespace Galtarix.VRS.UI.Common.Tools
{
    /// <summary>
    /// The text box of the SharePoint password (its PasswordChar is set by the form).
    /// </summary>
    public class CustomTextEdit : TextEdit
    {
    }
}
