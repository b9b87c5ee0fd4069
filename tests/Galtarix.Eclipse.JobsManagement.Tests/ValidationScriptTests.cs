/*
 * Takes a job's validation script through JobsManager: generation, compilation in the edit step,
 * saving with the job, and deletion. NetScriptGenerator checks for the compiled script under the
 * storage's scripts path by project name and script ID, before and after the edit. EDITOR is set
 * only around the edit and cleared in the finally block, so later tests run without it.
 */
using System;
using System.IO;
using Galtarix.Eclipse.EclipseStorage;
using Galtarix.Eclipse.EclipseStorage.Metadata;
using Galtarix.Eclipse.JobsManagement;
using Galtarix.Eclipse.Scripting.NetScript;
using Xunit;

// The job's validation script, as the ribbon's script commands work it through JobsManager.
[Collection("Jobs")]
public class ValidationScriptTests
{
	readonly TestEnvironment env;
	JobsManager Jobs => env.Jobs;

	public ValidationScriptTests(TestEnvironment env)
	{
		this.env = env;
	}

	[Fact]
	public void ScriptIsGeneratedEditedIntoACompiledScriptKeptWithTheJobAndDeleted()
	{
		string name = "Script " + Path.GetRandomFileName().Replace(".", "");
		env.NewJob(name);
		Jobs.NewIndexField();
		Jobs.NewValidationScript(Jobs.CurrentJob, ScriptType.Validation);
		ValidationScript script = Jobs.CurrentJob.Profile.ValidationScripts[0];
		INetScriptGenerator generator = new NetScriptGenerator();
		Assert.False(generator.IsDocumentScriptCompiled(Storage.StorageInfo.ScriptsPath, script.ProjectName, script.ProjectName, script.ScriptID));
		// The development tool is the editor EDITOR names; "true" leaves the script as generated.
		Environment.SetEnvironmentVariable("EDITOR", "true");
		try
		{
			Jobs.EditValidationScript(Jobs.CurrentJob, ScriptType.Validation);
		}
		finally
		{
			Environment.SetEnvironmentVariable("EDITOR", null);
		}
		Assert.True(generator.IsDocumentScriptCompiled(Storage.StorageInfo.ScriptsPath, script.ProjectName, script.ProjectName, script.ScriptID));

		// The job is saved before it is closed, so on reopening its profile still holds the script
		// with the same ID.
		Jobs.SaveCurrentJob();
		Jobs.CloseJob();
		Jobs.OpenJob(name);
		Assert.True(Jobs.ValidationScriptExists(Jobs.CurrentJob, ScriptType.Validation));
		Assert.Equal(script.ScriptID, Jobs.CurrentJob.Profile.ValidationScripts[0].ScriptID);

		Jobs.DeleteValidationScript(Jobs.CurrentJob, ScriptType.Validation);
		Assert.False(Jobs.ValidationScriptExists(Jobs.CurrentJob, ScriptType.Validation));
		// Deletion also removes the script's folder, named by its ID, from the scripts path.
		Assert.False(Directory.Exists(Path.Combine(Storage.StorageInfo.ScriptsPath, script.ScriptID)));
	}
}
