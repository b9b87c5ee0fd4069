using System.Windows.Forms;

namespace Galtarix.Eclipse.Toolkit
{
  public partial class DeactivationDialog : System.Windows.Forms.Form
  {
    #region "Construction"
    /// <summary>
    /// The manager is kept so the form can bind to its controllers.
    /// </summary>
    public DeactivationDialog(DeactivationDialogManager mgr)
    {
      InitializeComponent();

      m_DialogManager = mgr;
    }
    #endregion

    private DeactivationDialogManager m_DialogManager;
  }
}
