using System.IO;
using System.Linq;
using Galtarix.Eclipse.Base;
using Galtarix.Eclipse.CommonException;
using Galtarix.Eclipse.JobsManagement;
using Xunit;

// What the job setup offers for export, and what a refused export says.
[Collection("Jobs")]
public class ExportChoiceTests
{
	readonly TestEnvironment env;
	JobsManager Jobs => env.Jobs;

	public ExportChoiceTests(TestEnvironment env)
	{
		this.env = env;
		env.NewJob("Choice " + Path.GetRandomFileName().Replace(".", ""));
	}

	// The Release Script combo lists the scripts by name: the release scripts of the program's
	// folder, not the jobs manager's own adapter of the export connectors.
	[Fact]
	public void ReleaseScriptsAreTheScriptsOfTheProgramsFolderEachWithItsName()
	{
		Assert.Equal(new[] { "Galtarix.Eclipse.AdvancedMultiPagesRelease", "Galtarix.Eclipse.AdvancedSinglePageRelease", "Galtarix.Eclipse.AscentCaptureRelease", "Galtarix.Eclipse.SharePoint2007Release" },
			Jobs.ReleaseScripts.Select(r => r.GetType().Assembly.GetName().Name).OrderBy(name => name));
		Assert.All(Jobs.ReleaseScripts, r => Assert.False(string.IsNullOrEmpty(r.Name)));
	}

	// A batch whose required index field is empty is refused, with a message the release window shows.
	[Fact]
	public void BatchWithAnEmptyRequiredIndexFieldIsRefusedWithItsMessage()
	{
		Jobs.NewIndexField();
		Jobs.SetCurrentIndexFieldRequired(true);
		env.ScanPages(1);
		ReleaseManager.ReleaseStopEventArgs result = env.Export(false);
		Assert.Equal(ReleaseResult.Failed, result.Result);
		Assert.Equal((int)BatchExceptionEnum.CannotReleaseInvalidBatch, ((EclipseCommonException)result.Exception).ErrorCode);
		Assert.Equal("Index validation failed.", result.Exception.Message);
	}
}
