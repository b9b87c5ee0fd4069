using System;
using System.CodeDom;
using Galtarix.EclipseModule;

/// <summary>
/// This namespace is generated to support:
/// 1) Generation of scripts for index fields.
/// 2) Generation of scripts for documents.
/// </summary>
namespace Galtarix.Eclipse.Scripting.NetScript
{
    /// <summary>
    /// The core functionality behind NetScriptGenerator that performs script generation
    /// activities on index fields and documents.
    /// </summary>
    public class NetScriptGenerator : INetScriptGenerator
    {
        /// <summary>
        ///  Generate a NetScript document script.
        /// </summary>
        /// <param name="scriptsPath">Scripts path</param>
        /// <param name="jobName">Current name of the job or cabinet</param>
        /// <param name="originalJobName">Original name of this job or cabinet</param>
        /// <param name="indexFields">Index field types</param>
        /// <param name="scriptID">Unique script identifier</param>
        public void GenerateDocumentScript(string scriptsPath, string jobName, string originalJobName, object indexFields, string scriptID)
        {
            // An indexFields argument that is not an IndexFields becomes null here and is passed
            // on to the generator unchanged; no check is made in this method.
            IndexFields oIndexFieldTypes = indexFields as IndexFields;
            // Each call builds a fresh generator from the scripts path, so no state is kept
            // between generate, edit and compile checks.
            ValidationScriptGenerator oGenerator = new ValidationScriptGenerator(scriptsPath);

            oGenerator.Generate(jobName, originalJobName, oIndexFieldTypes, scriptID);
        }

        /// <summary>
        /// Opens a NetScript document script.
        /// </summary>
        /// <param name="scriptsPath">Scripts path</param>
        /// <param name="jobName">Current name of the job or cabinet</param>
        /// <param name="originalJobName">Original name of this job or cabinet</param>
        /// <param name="scriptID">Unique script identifier</param>
        public void EditDocumentScript(string scriptsPath, string jobName, string originalJobName, string scriptID)
        {
            ValidationScriptGenerator oGenerator = new ValidationScriptGenerator(scriptsPath);

            oGenerator.Edit(jobName, originalJobName, scriptID);
        }

        /// <summary>
        /// Determines whether the specified NetScript document script is compiled.
        /// </summary>
        /// <param name="scriptsPath">Scripts path</param>
        /// <param name="jobName">Current name of the job or cabinet</param>
        /// <param name="originalJobName">Original name of this job or cabinet</param>
        /// <param name="scriptID">Unique script identifier</param>
        /// <returns>True if the script is compiled, false otherwise</returns>
        public bool IsDocumentScriptCompiled(string scriptsPath, string jobName, string originalJobName, string scriptID)
        {
            ValidationScriptGenerator oGenerator = new ValidationScriptGenerator(scriptsPath);

            // The result comes entirely from the generator for this job and script ID; this class
            // adds no checks of its own.
            return oGenerator.IsCompiled(jobName, originalJobName, scriptID);
        }

        /// <summary>
        /// Generate a NetScript field script.
        /// </summary>
        /// <param name="scriptsPath">Scripts path</param>
        /// <param name="indexField">Index field type</param>
        /// <param name="originalIndexFieldName">original index field name</param>
        /// <param name="scriptID">Unique script identifier</param>
        public void GenerateFieldScript(string scriptsPath, object indexField, string originalIndexFieldName, string scriptID)
        {
        }
    }

    /// <summary>
    /// Manages generating script code for an index field and performs actual file management
    /// of all script files.
    /// </summary>
    internal sealed class FieldScriptGenerator : ScriptGeneratorBase
    {
        /// <summary>
        /// Creates a field script generator for the given scripts path.
        /// </summary>
        /// <param name="scriptsPath">Scripts path</param>
        public FieldScriptGenerator(string scriptsPath) : base(scriptsPath) { }

        /// <summary>
        /// Use CodeDOM to generate a script for an index field. 
        /// </summary>
        /// <param name="oFieldType">Index field type</param>
        /// <param name="nScriptID">Unique script identifier</param>
        public void Generate(IndexField oFieldType, int nScriptID)
        {
            // The script ID becomes eight lowercase hex digits, zero-padded, so 26 gives
            // "0000001a" and -1 gives "ffffffff"; the same string is passed to both
            // CreateScriptProject and SaveScript so they refer to one project.
            string sNamespaceName = nScriptID.ToString("x8");
            // The cleaned field name serves as the project name, the namespace and the class name,
            // so all three change together when the field is renamed.
            string sIdentifier = ReplaceNonAlphanumericCharacters(oFieldType.Name);

            // The project must be created before the script is saved into it; the namespace,
            // project and class names passed here must match those given to SaveScript.
            CreateScriptProject(sNamespaceName, sIdentifier, sIdentifier, "Index.exe");

            // Create a CodeDOM namespace that will contain the script project code
            CodeNamespace objCodeNamespace = new CodeNamespace(sIdentifier);

            // Add the namespace imports that are common between validation and field scripts 
            AddCommonImports(ref objCodeNamespace);

            // Create the object that will be the container for this class
            CodeTypeDeclaration objContainerClass = new CodeTypeDeclaration(sIdentifier);
            // The base type is given by name only, so it resolves when the saved script is
            // compiled, not here.
            objContainerClass.BaseTypes.Add("FieldScript");

            // Add container class to namespace object
            objCodeNamespace.Types.Add(objContainerClass);

            // Save the CodeDom tree/namespace as the script
            SaveScript(sNamespaceName, sIdentifier, sIdentifier, objCodeNamespace);
        }
    }
}
