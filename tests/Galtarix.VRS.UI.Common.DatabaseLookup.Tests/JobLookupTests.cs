using System.Collections.Generic;
using System.IO;
using Galtarix.Eclipse.CommonException;
using Galtarix.Eclipse.EclipseStorage.Metadata;
using Galtarix.Eclipse.JobsManagement;
using Galtarix.VRS.UI.Common.DatabaseLookup.Entities.Data;
using Galtarix.VRS.UI.Common.DatabaseLookup.Tests;
using Xunit;

// A job's database lookup field on the test database, through the jobs manager as the program
// indexes a document.
[Collection("Jobs")]
public class JobLookupTests
{
	readonly TestEnvironment env;

	public JobLookupTests(TestEnvironment env)
	{
		this.env = env;
	}

	[DatabaseFact]
	public void LookupValueFillsTheFieldsThatReferToItsColumns()
	{
		JobsManager jobs = env.Jobs;
		string name = "Lookup " + Path.GetRandomFileName().Replace(".", "");
		env.NewJob(name);
		// The job's settings: a lookup field on the customers table, by code, row by row; a field
		// whose default is the row's city.
		jobs.NewIndexField();
		jobs.SetCurrentIndexFieldLabel("Code");
		jobs.SetCurrentIndexFieldType(IndexFieldInfo.Type.DatabaseLookup);
		var dataSource = new DataSourceObject(DataSourceType.Odbc);
		dataSource.Connection.AddProperty("dsn", DatabaseLookupTests.Dsn);
		dataSource.Connection.AddProperty("uid", "lookup");
		dataSource.Connection.AddProperty("pwd", "lookup");
		dataSource.AddTable(new TableObject("customers", "code", "name", new List<string> { "code", "name", "city", "credit" }));
		dataSource.ActiveTableName = "customers";
		jobs.CurrentIndexField.DataSource = dataSource;
		jobs.CurrentIndexField.LoadType = LoadTableType.MatchingRows;
		System.Guid code = jobs.CurrentIndexField.Id;
		jobs.NewIndexField();
		jobs.SetCurrentIndexFieldLabel("City");
		System.Guid city = jobs.CurrentIndexField.Id;
		jobs.SaveCurrentJob();
		// Opened again, the job builds its database tokens from the table's columns.
		jobs.CloseJob();
		jobs.OpenJob(name);
		jobs.SetCurrentIndexField(city);
		jobs.SetCurrentIndexFieldDefault(jobs.CurrentJob.DefaultIndexValue.Odbc.TagOf("city"));
		jobs.NewBatch(true);
		jobs.NewDocument();

		jobs.SetIndexValue(code, "C200", 100, true);

		Assert.Equal("Nantes", jobs.CurrentDocument.GetINDEXEDValueData(city).Value);
		// A code without a row is refused.
		var refused = Assert.IsType<EclipseCommonException>(Record.Exception(() => jobs.SetIndexValue(code, "C999", 100, true)));
		Assert.Equal((int)IndexingExceptionEnum.DbLookupSetting_NoMatchingRow, refused.ErrorCode);
	}
}
