/*
 * Checks what the main window's menus offer under a standalone role and that a selected page can
 * be deleted. The class uses the same MainWindow fixture and borrows RibbonCommandTests' helpers
 * to open a job and scan pages.
 */
using System.Collections.Generic;
using Galtarix.Eclipse.EclipseTools;
using Galtarix.Eclipse.JobsManagement;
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
		// The role type, the role and the Publish menu's visibility are kept, so the window can be
		// put back as it was.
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
			// Restoring both the role type and the role, then rebuilding the menu, leaves later
			// tests the window's own menu.
			settings.RoleType = type;
			settings.Role = role;
			RibbonBarManager.GetInstance().UpdateUI_ApplicationMenuMode();
		}
		// After the restore, the Publish menu's visibility is the same as before the test.
		Assert.Equal(shown, m_window.Form.IsVisible(EclipseRibbonItemID.ApplicationMenuPublish));
	}

	[Fact]
	public void ASelectedPageIsDeletedInTheModeAJobOpensIn()
	{
		// A RibbonCommandTests over the same window, so its internal helpers act on this test's
		// job.
		RibbonCommandTests commands = new RibbonCommandTests(m_window);
		commands.OpenJobWithBatch();
		commands.ScanFolder(2);
		JobsManager jobs = JobsManager.GetInstance();
		// Selects page 1 of document 1; with two pages scanned, one remains after the delete.
		jobs.SelectPages(new SortedList<int, List<int>> { { 1, new List<int> { 1 } } });
		// The page mini toolbar's Delete and the Delete key run this.
		jobs.DeleteSelected();
		Assert.Equal(1, jobs.CurrentBatch.PageCount);
	}
}
