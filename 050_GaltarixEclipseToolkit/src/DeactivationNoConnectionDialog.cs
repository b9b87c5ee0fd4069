using System.Windows.Forms;

namespace Galtarix.Eclipse.Toolkit
{
  public partial class DeactivationNoConnectionDialog : System.Windows.Forms.Form
  {
    #region Construction
    /// <summary>
    /// The manager is kept so the form can bind to its controllers.
    /// </summary>
    public DeactivationNoConnectionDialog(DeactivationNoConnectionDialogManager mgr)
    {
      InitializeComponent();

      m_DialogManager = mgr;
    }
    #endregion

    DeactivationNoConnectionDialogManager m_DialogManager;
  }
}
