/*
 * Event data pairing a WorkingMode with a two-level map from working-mode state to each viewer's
 * ViewerState. The map is stored by reference, not copied.
 */
using System;
using System.Collections.Generic;

namespace Galtarix.VRS.UI.Common.Tools
{
	public class WorkingModeChangedEventArgs : EventArgs
	{
		public WorkingMode WorkingMode;
		public Dictionary<WorkingModeStateID, Dictionary<ViewerID, ViewerState>> WorkingModeStates;

		public WorkingModeChangedEventArgs(WorkingMode workingMode,
			Dictionary<WorkingModeStateID, Dictionary<ViewerID, ViewerState>> workingModeStates)
		{
			WorkingModeStates = workingModeStates;
			WorkingMode = workingMode;
		}
	}
}
