using System.Windows.Forms;
using Galtarix.Eclipse.EclipseTools;
using Xunit;

// The viewers that each tab's layout names, as the window shows them.
public partial class RibbonCommandTests
{
	[Fact]
	public void TheHomeTabsThumbnailsTakeTheMainAreaThatTheCorrectionsTabsPageTakes()
	{
		OpenJobWithBatch();
		ScanFolder(5);
		Control page = Find(m_window.Form, "singleImageViewerUI"), thumbnails = Find(m_window.Form, "batchThumbnailViewerUI");
		// The single image viewer shows when the program is idle.
		Form.SetSelectedRibbonTab(EclipseRibbonTabID.tabVrsCorrections);
		RunIdle(() => page.Visible);
		Form.SetSelectedRibbonTab(EclipseRibbonTabID.tabHome);
		RunIdle(() => thumbnails.Visible && !page.Visible);
		Assert.Equal(page.Bounds, thumbnails.Bounds);
	}
}
