/*
 * Keeps a dialog result and the form it belongs to, and copies each new result onto that form once
 * one is set.
 */
using System.Windows.Forms;

namespace Galtarix.Eclipse.Toolkit.Controllers
{
   /// <summary>
   /// Manages dialog controllers as well as those that manage dialogs.
   /// </summary>
   public abstract class DialogManager : ControllerGroupManager
   {
      protected DialogResult m_DialogResult;

      public DialogResult DialogResult
      {
         get
         {
            return m_DialogResult;
         }

         set
         {
            m_DialogResult = value;
            // Without a form the result is only stored, and assigning a form later does not copy
            // it across.
            if (m_Form != null)
            {
               ((Form)m_Form).DialogResult = value;
            }
         }
      }

      /// <summary>
      /// Only the Form setter assigns this field, so the casts back to Form hold.
      /// </summary>
      protected IWin32Window m_Form;

      public Form Form
      {
         get
         {
            return (Form)m_Form;
         }

         set
         {
            m_Form = value;
         }
      }
   }
}
