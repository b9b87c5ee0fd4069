/*
 * Event data holding a single RibbonTabID passed in at construction.
 */
using System;

namespace Galtarix.VRS.UI.Common.Tools
{
	public class RibbonTabChangedEventArgs : EventArgs
	{
		public RibbonTabID RibbonTabID;

		public RibbonTabChangedEventArgs(RibbonTabID ribbonTabID)
		{
			RibbonTabID = ribbonTabID;
		}
	}
}
