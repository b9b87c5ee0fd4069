/*
 * Works the job and batch life cycle of JobsManager as the main form does, against the shared
 * TestEnvironment. NewName appends a random file name with its dot removed, so names differ
 * between runs and from jobs left by other tests. Each step is checked by looking the name up
 * again, after RefreshJobsList wherever a rename or deletion has to show.
 */
using System;
using System.IO;
using System.Linq;
using Galtarix.Eclipse.CommonException;
using Galtarix.Eclipse.JobsManagement;
using Xunit;

// Jobs and batches as the main form works them, through JobsManager.
[Collection("Jobs")]
public class JobsBatchesTests
{
	readonly TestEnvironment env;
	JobsManager Jobs => env.Jobs;

	public JobsBatchesTests(TestEnvironment env)
	{
		this.env = env;
	}

	static string NewName(string prefix) => prefix + " " + Path.GetRandomFileName().Replace(".", "");

	[Fact]
	public void JobIsCreatedSavedAsRenamedAndDeleted()
	{
		string name = NewName("Job");
		Jobs.NewJob(name);
		Assert.Equal(name, Jobs.CurrentJob.Name);
		Assert.Contains(Jobs.JobsList, j => j.Name == name);

		string copy = NewName("Copy");
		// Save as makes the copy current and leaves the original job in place, which is reopened
		// at the end.
		Jobs.SaveCurrentJobAs(copy, false);
		Assert.Equal(copy, Jobs.CurrentJob.Name);
		Assert.True(Jobs.JobExists(name));

		string renamed = NewName("Renamed");
		Jobs.RenameCurrentJob(renamed);
		// JobExists is asked only after the refresh, so it answers for the renamed job and not the
		// old name.
		Jobs.RefreshJobsList();
		Assert.True(Jobs.JobExists(renamed));
		Assert.False(Jobs.JobExists(copy));

		Jobs.DeleteCurrentJob();
		Jobs.RefreshJobsList();
		Assert.Null(Jobs.CurrentJob);
		Assert.False(Jobs.JobExists(renamed));

		Jobs.OpenJob(name);
		Assert.Equal(name, Jobs.CurrentJob.Name);
	}

	[Fact]
	public void JobIsSavedAsTemplateAndANewJobIsMadeFromIt()
	{
		env.NewJob(NewName("Model"));
		string template = NewName("Template");
		Jobs.SaveCurrentJobAsTemplate(template, false);
		Assert.Contains(Jobs.JobTemplatesList, t => t.Name == template);

		string name = NewName("FromTemplate");
		Jobs.NewJobFromTemplate(name, template);
		Assert.Equal(name, Jobs.CurrentJob.Name);
		Assert.True(Jobs.JobExists(name));

		Jobs.DeleteJobTemplate(template);
		Assert.False(Jobs.JobTemplateExists(template));
		Jobs.DeleteCurrentJob();
	}

	[Fact]
	public void BatchesAreCreatedUnderTheNextNameOpenedClosedRenamedAndDeleted()
	{
		DiskJob job = env.NewJob(NewName("Batches"));
		string first = Jobs.CurrentBatch.Name;
		// NextBatchName gives the name NewBatch(true) then uses, and moves on once that name is
		// taken.
		string next = Jobs.NextBatchName;
		Assert.NotEqual(first, next);

		Jobs.NewBatch(true);
		Assert.Equal(next, Jobs.CurrentBatch.Name);
		Assert.NotEqual(next, Jobs.NextBatchName);

		Jobs.CloseBatch(true, true, false, false);
		Assert.Null(Jobs.CurrentBatch);
		Jobs.OpenBatch(first);
		Assert.Equal(first, Jobs.CurrentBatch.Name);

		Jobs.RenameBatch(first, "Renamed");
		Assert.Equal("Renamed", Jobs.CurrentBatch.Name);
		Assert.Null(job.GetBatch(first));

		// Deleting the open batch leaves no current batch, while the job's other batch stays.
		Jobs.DeleteBatch(job.Name, "Renamed");
		Assert.Null(Jobs.CurrentBatch);
		Assert.Null(job.GetBatch("Renamed"));
		Assert.NotNull(job.GetBatch(next));
	}

	[Fact]
	public void OpeningABatchThatIsGoneIsRefused()
	{
		env.NewJob(NewName("Gone"));
		var e = Assert.Throws<EclipseCommonException>(() => Jobs.OpenBatch("No such batch"));
		Assert.Equal((int)BatchExceptionEnum.OPEN_INVALID_BATCH, e.ErrorCode);
	}
}
