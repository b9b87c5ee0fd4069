/*
 * Reads the document file name pattern that the restore stored in the patient records job's
 * release settings. It checks that the name rules accept the pattern and that it turns index
 * values into a path.
 */
using System;
using System.IO;
using System.Text;
using Galtarix.Eclipse.EclipseTools;
using Galtarix.Eclipse.JobsManagement;
using Galtarix.VRS.UI.Common.Tools;
using PriteVik;
using Xunit;
using MultiPageSettings = Galtarix.Eclipse.AdvancedMultiPagesRelease.ReleaseSettings;

// The document file names the restored predefined jobs carry, as the release scripts read them.
public class PredefinedNameTests : IClassFixture<RestoreFixture>
{
	/// <summary>
	/// Taking the fixture makes the predefined restore run before these tests; the fixture itself
	/// is not used.
	/// </summary>
	public PredefinedNameTests(RestoreFixture fixture)
	{
	}

	[Fact]
	public void PredefinedJobsFileNameIsValidAndNamesADocumentByItsIndexValues()
	{
		DiskJob patients = DiskJob.Load(PredefinedJob.PatientRecords, false, null, true);
		string xml = patients.GetReleaseScriptData(new Guid("{9AC3FD0C-5753-42fc-907A-587948AC9585}")).Settings;
		string pattern = Serialization.Read<MultiPageSettings>(new MemoryStream(Encoding.UTF8.GetBytes(xml))).DocumentFileName;
		Assert.True(DefaultName.IsValid(pattern));
		// The pattern is {Batch Name}\{IndexValue2} - {IndexValue1}. With batch "B1" and index
		// values ["42", "Smith"], IndexValue2 is "Smith" and IndexValue1 is "42", giving B1\Smith
		// - 42.
		Assert.Equal(@"B1\Smith - 42", DefaultName.CalculateDefaultName(pattern, "B1", 1, string.Empty, new[] { "42", "Smith" }, false));
	}
}
