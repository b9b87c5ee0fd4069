/// <summary>
/// Written for this build from its callers (032 JobsManager, DiskJob) and its implementation,
/// NetScriptGenerator.
/// </summary>
namespace Galtarix.Eclipse.Scripting.NetScript
{
    /// <summary>
    /// Generates, opens and checks the .NET scripts of a job.
    /// </summary>
    public interface INetScriptGenerator
    {
        void GenerateDocumentScript(string scriptsPath, string jobName, string originalJobName, object indexFields, string scriptID);

        void EditDocumentScript(string scriptsPath, string jobName, string originalJobName, string scriptID);

        bool IsDocumentScriptCompiled(string scriptsPath, string jobName, string originalJobName, string scriptID);

        void GenerateFieldScript(string scriptsPath, object indexField, string originalIndexFieldName, string scriptID);
    }
}
