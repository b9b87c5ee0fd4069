/*
 * Event data pairing a WorkingModeStateID with the ViewerState of each viewer keyed by ViewerID.
 * The dictionary reference is kept as given.
 */
using System;
using System.Collections.Generic;

namespace Galtarix.VRS.UI.Common.Tools
{
	public class WorkingModeStateChangedEventArgs : EventArgs
	{
		public WorkingModeStateID WorkingModeStateID;
		public Dictionary<ViewerID, ViewerState> Viewers;

		public WorkingModeStateChangedEventArgs(WorkingModeStateID workingModeStateID,
			Dictionary<ViewerID, ViewerState> viewers)
		{
			WorkingModeStateID = workingModeStateID;
			Viewers = viewers;
		}
	}
}
