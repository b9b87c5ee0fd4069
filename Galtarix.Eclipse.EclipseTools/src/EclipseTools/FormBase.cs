using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace Galtarix.Eclipse.EclipseTools
{
    /// <summary>
    /// Names the help topic of a form; FormBase opens it on F1.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = true)]
    public class HelpAttribute : Attribute
    {
        public HelpID ID { get; set; }

        public HelpAttribute()
        {
        }

        public HelpAttribute(HelpID id)
        {
            ID = id;
        }
    }

    /// <summary>
    /// Base of the dialogs: F1 opens the help topic that the form's HelpAttribute names.
    /// </summary>
    public class FormBase : XtraForm
    {
        protected override void OnHelpRequested(HelpEventArgs hevent)
        {
            HelpAttribute help = (HelpAttribute)Attribute.GetCustomAttribute(GetType(), typeof(HelpAttribute));
            if (help != null)
            {
                HelpManager.GetInstance().ShowHelp(help.ID);
                hevent.Handled = true;
            }
            base.OnHelpRequested(hevent);
        }
    }
}
