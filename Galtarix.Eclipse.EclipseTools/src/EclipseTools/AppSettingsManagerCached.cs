/*
 * Keeps one lazily created, process-wide holder for an AppSettingsManager reference. Callers store
 * the manager through the property and read it back later. The slot stays null until some caller
 * sets it.
 */
namespace Galtarix.Eclipse.EclipseTools
{
	internal class AppSettingsManagerCached
	{
		#region Singleton

		public static AppSettingsManagerCached GetInstance()
		{
			if (m_oInstance == null)
			{
				m_oInstance = new AppSettingsManagerCached();

			}
			return m_oInstance;
		}

		public AppSettingsManager AppSettingsManager
		{
			get { return m_oAppSettingsManager; }
			set { m_oAppSettingsManager = value; }
		}

		private AppSettingsManagerCached()
		{
			m_oAppSettingsManager = null;
		}

		static private AppSettingsManagerCached m_oInstance = null; //Экземпляр класса

		#endregion Singleton

		private AppSettingsManager m_oAppSettingsManager = null;
	}
}
