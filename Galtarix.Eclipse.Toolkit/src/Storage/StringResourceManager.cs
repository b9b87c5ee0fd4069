using System.Resources;
using System.Globalization;
using System.Windows.Forms;
using System.Text;

namespace Galtarix.Eclipse.Toolkit.Storage
{
	/// <summary>
	/// This class is responsible for retrieving the correct string
	/// from the application's string resources, e.g. Taurus.resources.StringResources.resources
	/// </summary>
   #region StringResourceManager

   public class StringResourceManager
	{
		#region Public methods and Variables
		private static ResourceManager m_mgr;
		private static CultureInfo m_culture;

      /// <summary>
      /// <para>Defines the resource for the application name.</para>
      /// <para>This does not get localized.</para>
      /// </summary>
      private static string GlobalApplicationString = "Info.Taurus.GlobalName";
      private static string TaurusStringResourceBaseName = "Taurus.Resources.StringResources";

      public StringResourceManager(){}

      public static void Initialize()
		{
			refresh();
			m_culture = System.Threading.Thread.CurrentThread.CurrentUICulture;
		}

      public static void refresh()
      {
			// The resources are looked up in the executing assembly under this base name. Calling
			// refresh replaces the manager but leaves the recorded culture unchanged.
			m_mgr = new System.Resources.ResourceManager(TaurusStringResourceBaseName,
                                          System.Reflection.Assembly.GetExecutingAssembly()); 
		}
		
      /// <summary>
      /// On first use, Initialize is called lazily. GetString is called without the stored culture,
      /// so the current UI culture applies, and a missing key returns null rather than empty.
      /// </summary>
      public static string getString(string strCode)
		{
			if (m_mgr == null)
			{
				Initialize();
			}

			if (m_mgr != null)
			{
				return m_mgr.GetString(strCode);
			}

			return string.Empty;
		}

      /// <summary>
      /// This returns some application global string. This name does not change by language.
      /// </summary>
      /// <returns></returns>
      public static string getGlobalApplicationString()
      {
         if (m_mgr == null)
         {
            Initialize();
         }

         if (m_mgr != null)
         {
            return m_mgr.GetString(GlobalApplicationString);
         }

         // return this if we can't lookup the value for some reason
         return "Capio";
      }
		#endregion Public methods and Variables
	}
   #endregion StringResourceManager
}
