/*
 * Carries one ViewParameters value to change handlers in a readonly field that only the
 * constructor sets.
 */
using System;
using System.Windows.Forms;

namespace Galtarix.VRS.UI.Common.Tools.Events
{
	public class ViewParameterChangedEventArgs : EventArgs
	{
		public readonly ViewParameters ViewParameter;
		
		public ViewParameterChangedEventArgs(ViewParameters viewParameter) : base()
		{
			ViewParameter = viewParameter;
		}
	}
}
