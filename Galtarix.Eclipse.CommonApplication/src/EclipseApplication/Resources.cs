using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using Galtarix.VRS.UI.Common.OEMBase;
using Galtarix.VRS.UI.Common.Tools;
using Galtarix.Eclipse.GeneralUI;
using Galtarix.Eclipse.Tools;

namespace Galtarix.Eclipse.EclipseApplication
{
	public class Resources : OEMResourceManager
	{
		private string GetAssemblyProduct()
		{
			// Uses the assembly of GetType(), so a subclass in another assembly reports its own
			// product. Throws if that assembly has no AssemblyProductAttribute, since
			// attributes[0] is read without a length check.
			object[] attributes = Assembly.GetAssembly(GetType()).GetCustomAttributes(typeof(AssemblyProductAttribute), false);
			return ((AssemblyProductAttribute)attributes[0]).Product;
		}

		private string GetAssemblyVersion(int values)
		{
			return EclipseUtilities.GetVersion(Assembly.GetAssembly(GetType()), values);
		}

		public override string ApplicationName
		{
			get { return GetAssemblyProduct(); }
		}

		public override string ProductVersion
		{
			get { return GetAssemblyVersion(6); }
		}

		public override string ProductVersionShort
		{
			get { return GetAssemblyVersion(3); }
		}

		public override string Copyright
		{
			get { return Properties.Resources.Copyright; }
		}

		public override string FullCopyright
		{
			get { return Properties.Resources.FullCopyright; }
		}

		public override Icon ApplicationIcon
		{
			get { return Properties.Resources.ApplicationIcon; }
		}

		public override Image ApplicationMenuImage
		{
			get { return Properties.Resources.ApplicationMenu; }
		}

		public override Image AboutImage
		{
			get { return Properties.Resources.About; }
		}

		public override Color AboutForeColor
		{
			get { return Color.FromArgb(0, 255, 255, 255); }
		}

		public override Color AboutBackColor
		{
			get { return Color.FromArgb(0, 45, 104, 178); }
		}

		public override Image SplashScreenImage
		{
			// The splash screen reuses the About image.
			get { return Properties.Resources.About; }
		}

		public override string DefaultThemeName
		{
			get { return "Blue"; }
		}

		public Resources()
		{
			// Overwrites any previously registered instance, so the most recently constructed
			// Resources is the one used.
			OEMResourceManager.Instance = this;
		}

		public override void InitSplashScreen(Form splashScreen)
		{
			// The cast throws InvalidCastException unless the form passed in is an
			// OEMSplashScreen.
			OEMSplashScreen realSplashScreen = (OEMSplashScreen)splashScreen;
			realSplashScreen.SetVersionParams(Color.FromArgb(0, 255, 255, 255), new Point(205, 185), ContentAlignment.MiddleLeft);
			realSplashScreen.SetStatusParams(Color.FromArgb(0, 255, 255, 255));
		}
	}
}
