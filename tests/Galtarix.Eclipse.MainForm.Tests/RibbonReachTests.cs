using Galtarix.Eclipse.EclipseTools;
using Galtarix.Eclipse.MainForm;
using Xunit;

// What a user can reach in the main window's menus.
[Collection("MainWindow")]
public class RibbonReachTests
{
	readonly MainWindow m_window;

	public RibbonReachTests(MainWindow window)
	{
		m_window = window;
	}

	[Fact]
	public void AStandaloneStationHasNoPublishMenuToOpen()
	{
		AppSettingsManager settings = m_window.Settings;
		RoleType type = settings.RoleType;
		AppRole role = settings.Role;
		bool shown = m_window.Form.IsVisible(EclipseRibbonItemID.ApplicationMenuPublish);
		try
		{
			settings.RoleType = RoleType.Standalone;
			settings.Role = AppRole.CreateDefaultAppRole(RoleType.Standalone);
			RibbonBarManager.GetInstance().UpdateUI_ApplicationMenuMode();
			Assert.False(m_window.Form.IsVisible(EclipseRibbonItemID.PublishJob));
			Assert.False(m_window.Form.IsVisible(EclipseRibbonItemID.ApplicationMenuPublish));
		}
		finally
		{
			settings.RoleType = type;
			settings.Role = role;
			RibbonBarManager.GetInstance().UpdateUI_ApplicationMenuMode();
		}
		Assert.Equal(shown, m_window.Form.IsVisible(EclipseRibbonItemID.ApplicationMenuPublish));
	}
}
