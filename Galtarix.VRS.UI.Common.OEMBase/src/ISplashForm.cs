/*
 * Declares the calls a splash screen accepts for setting its version text colour, location and
 * alignment, its status colour and its status text.
 */
using System.Drawing;


namespace Galtarix.VRS.UI.Common.OEMBase;

public interface ISplashForm
{
	void SetVersionParams(Color foreColor, Point location, System.Drawing.ContentAlignment textAlign);
	
	void SetStatusParams(Color foreColor);
	
	void SetStatusText(string statusText);
}
