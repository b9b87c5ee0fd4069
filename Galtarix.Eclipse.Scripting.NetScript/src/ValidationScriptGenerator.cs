using System;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.IO;
using Galtarix.Eclipse.CommonException;
using Galtarix.EclipseModule;

/// <summary>
/// Written for this build from its callers (NetScriptGenerator, 032 JobsManager).
/// </summary>
namespace Galtarix.Eclipse.Scripting.NetScript
{
    /// <summary>
    /// Manages the document validation script of a job: a project in ScriptsPath\&lt;script ID&gt;
    /// named after the job, whose class reads each index field of the document it validates.
    /// </summary>
    internal sealed class ValidationScriptGenerator : ScriptGeneratorBase
    {
        /// <summary>
        /// The object model a validation script is written against (030).
        /// </summary>
        private const string ModuleAssembly = "EvvoNor.EclipseModule.dll";

        /// <param name="scriptsPath">Scripts path</param>
        public ValidationScriptGenerator(string scriptsPath) : base(scriptsPath) { }

        /// <summary>
        /// Use CodeDOM to generate the validation script of a job.
        /// </summary>
        /// <param name="jobName">Current name of the job</param>
        /// <param name="originalJobName">Original name of the job</param>
        /// <param name="indexFields">Index fields of the job, or null for none</param>
        /// <param name="scriptID">Unique script identifier, the script's folder</param>
        public void Generate(string jobName, string originalJobName, IndexFields indexFields, string scriptID)
        {
            string sIdentifier = ReplaceNonAlphanumericCharacters(jobName);

            CreateScriptProject(scriptID, sIdentifier, sIdentifier, ModuleAssembly);

            CodeNamespace objCodeNamespace = new CodeNamespace(sIdentifier);
            AddCommonImports(ref objCodeNamespace);

            CodeTypeDeclaration objContainerClass = new CodeTypeDeclaration(sIdentifier);
            CodeMemberMethod objValidate = new CodeMemberMethod();
            objValidate.Name = "Validate";
            objValidate.Attributes = MemberAttributes.Public;
            objValidate.Parameters.Add(new CodeParameterDeclarationExpression("Document", "document"));

            // One local per index field, read from the document by the field's name.
            if (indexFields != null)
            {
                foreach (IndexField oField in indexFields)
                {
                    objValidate.Statements.Add(new CodeVariableDeclarationStatement("IndexField", ReplaceNonAlphanumericCharacters(oField.Name),
                        new CodeIndexerExpression(new CodePropertyReferenceExpression(new CodeArgumentReferenceExpression("document"), "IndexFields"),
                                                  new CodePrimitiveExpression(oField.Name))));
                }
            }
            objContainerClass.Members.Add(objValidate);
            objCodeNamespace.Types.Add(objContainerClass);

            SaveScript(scriptID, sIdentifier, sIdentifier, objCodeNamespace);
        }

        /// <summary>
        /// Opens the script in the development tool, the editor that VISUAL or EDITOR names, and
        /// compiles it once the editor is closed.
        /// </summary>
        /// <param name="jobName">Current name of the job</param>
        /// <param name="originalJobName">Name the script project was created with</param>
        /// <param name="scriptID">Unique script identifier, the script's folder</param>
        public void Edit(string jobName, string originalJobName, string scriptID)
        {
            string sIdentifier = ReplaceNonAlphanumericCharacters(originalJobName);
            string sSource = SourceFile(scriptID, sIdentifier);
            if (!File.Exists(sSource))
                throw ExceptionFactory.CreateException(ValidationScriptExceptionEnum.NoScriptFound);

            string sEditor = Environment.GetEnvironmentVariable("VISUAL");
            if (string.IsNullOrEmpty(sEditor))
                sEditor = Environment.GetEnvironmentVariable("EDITOR");
            if (string.IsNullOrEmpty(sEditor))
                throw ExceptionFactory.CreateException(ValidationScriptExceptionEnum.DevelopmentToolRequired);

            using (Process oEditor = Process.Start(new ProcessStartInfo(sEditor, "\"" + sSource + "\"") { UseShellExecute = false }))
            {
                oEditor.WaitForExit();
            }

            CompilerResults results = Compile(scriptID, sIdentifier, ModuleAssembly);
            foreach (CompilerError error in results.Errors)
            {
                if (!error.IsWarning)
                    throw new InvalidOperationException(error.ToString());
            }
        }

        /// <summary>
        /// Determines whether the script has been compiled: its assembly stands in its bin folder.
        /// </summary>
        public bool IsCompiled(string jobName, string originalJobName, string scriptID)
        {
            return File.Exists(AssemblyFile(scriptID, ReplaceNonAlphanumericCharacters(originalJobName)));
        }
    }
}
