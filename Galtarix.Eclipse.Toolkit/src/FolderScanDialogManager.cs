using System.Windows.Forms;
using Galtarix.Eclipse.Toolkit.Controllers;

namespace Galtarix.Eclipse.Toolkit
{
	/// <summary>
	/// Summary description for FolderScanDialogManager.		
	/// </summary>
	public class FolderScanDialogManager : FolderScanManager
	{
		#region Declarations
		protected DialogResult          m_DialogResult; 
		protected IWin32Window          m_Form;   
		private ButtonController        m_Cancel  = new ButtonController();
		private ButtonController        m_OK      = new ButtonController();
		#endregion Declarations

		#region Constructor
		public FolderScanDialogManager(FolderScan folderScan)
		{
			AddController(OK,       OKAction);
			AddController(Cancel,   CancelAction);
	
			// With auto-commit off, field edits stay pending until OK pushes the commit; Cancel
			// therefore keeps the stored settings.
			AutoCommit = false;

			// CommitChanged is registered after the field controllers' commit methods, so it runs
			// once their values are stored.
			Commit.AddControl(null, CommitChanged);

			// Assigned last, after the OK, Cancel and commit handlers are in place.
			FolderScan = folderScan;
		}
		#endregion Constructor

		#region Properties 
		/// <summary>
		/// Gets reference to the Cancel ButtonController.
		/// See also OK property.
		/// </summary>
		public ButtonController Cancel
		{
			get {return m_Cancel;}
		}
		/// <summary>
		/// Gets reference to the OK ButtonController.
		/// The OK ButtonController handles the user
		/// choosing an 'OK' option/button. This should
		/// set any property to it's new value.
		/// See also Cancel property
		/// </summary>
		public ButtonController OK
		{
			get {return m_OK;}
		}
		/// <summary>
		/// Gets/sets the dialog result value - a dialog OK/Cancel or Abort
		/// </summary>
		public DialogResult DialogResult
		{
			get { return m_DialogResult;}
			set 
			{ 
				// The field is stored before the form is touched, so it holds the value even when
				// no form is attached yet.
				m_DialogResult = value;
				// Eliminates infinite recursion: Settings the dialog result property of the form cycles
				// back here that has code to set the the form's dialogresult property - stackoverflow. 
				if (m_Form != null)
				{  
					((Form) m_Form).DialogResult = value;
				}
			}
		}
		
		/// <summary>
		/// Gets/sets the form field - in this case a dialog
		/// </summary>
		public Form Form 
		{
			// Throws InvalidCastException if m_Form holds an IWin32Window that is not a Form.
			get { return (Form) m_Form;}
			set 
			{
				m_Form	     = value; 
				// The same object serves as both the dialog window and the parent control for the
				// managed widgets.
				ParentControl= (Form) m_Form;
			}
		}
		#endregion Properties 

		#region Methods - dialog field invocation¨
		/// <summary>
		/// When the user click cancel control is returned back to
		/// the dialog and the dialogresult property is set to "cancel".
		/// Any settings in the properties will remain from the most
		/// recent dialog opening.
		/// </summary>
		/// <param name="sender">The object that initiated this event handler</param> 
		/// <param name="e">Contains any method arguments given via FolderScanManager.OnChanged</param> 
		private void CancelAction(object sender, ChangedEventArgs e)
		{
			// Do nothing - when de close method invoked you lose your options/settings
		}
		
		/// <summary>
		/// When the user chooses OK - the common commit action is invoked.
		/// This commit action causes all the individual commit methods to be
		/// invoked.  The commit methods are invoked in the order in which they
		/// are added, not in the order in which the fields are added.  This method
		/// is invoked by using the ButtonController's OnChanged method. See the 
		/// associated Controller and ButtonController classes.
		/// </summary>
		/// <param name="sender">The object that initiated this event handler</param> 
		/// <param name="e">Contains any method arguments hooked up by FolderScanManager.OKAction to Controller.OnChanged</param> 
		private void OKAction(object sender, ChangedEventArgs e)
		{
			// Only a pushed OK starts the commit; other changes on the OK controller are ignored.
			if (e.Changes.Pushed)
			{
				// OK does not write settings itself; pushing the shared commit runs every
				// registered commit method in the order they were added, then CommitChanged.
				Commit.Push();
			}
		}
		
		/// <summary>
		/// The commit method invoked during BatchClassController.KFS_COMMIT
		/// Data is accessible here because BatchClassController.KFS_Commit has
		/// been invoked - both of which are sorted out from widget input -in 
		/// this case a dialog class are updated.  More input validation can be inserted
		/// here if validation goes beyond the scope of the event method OKAction
		/// and the focusing/activiation methods invoked during FolderScanDialogManager. 
		/// Invoked using the ControllerList:Controller.OnChanged method.
		/// </summary>
		/// <param name="sender">The object that initiated this event handler</param> 
		/// <param name="e">Arguments associated with the event sent obtained via OnChanged in ControllerList</param> 
		private void CommitChanged(object sender, ChangedEventArgs e)
		{
			// Set the form's dialog result property....  
			if (e.Changes.Pushed && m_Committed)
			{
				// Setting the form's DialogResult to OK closes a modal dialog; it only happens
				// after a pushed commit with m_Committed set, so a failed commit leaves the dialog
				// open.
				Form.DialogResult = DialogResult.OK;
			}
		}
		#endregion Methods - locally defined private methods
	}
}
