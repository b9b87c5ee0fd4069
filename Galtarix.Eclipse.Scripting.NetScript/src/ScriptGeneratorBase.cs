using System.CodeDom;
using System.CodeDom.Compiler;
using System.IO;
using System.Text.RegularExpressions;
using Microsoft.CSharp;

/// <summary>
/// Written for this build from its callers (NetScriptGenerator, FieldScriptGenerator,
/// ValidationScriptGenerator).
/// </summary>
namespace Galtarix.Eclipse.Scripting.NetScript
{
    /// <summary>
    /// The file layout shared by the script generators. A script is a C# project in its own folder,
    /// ScriptsPath\&lt;script folder&gt;: the project file, the sources and, once compiled,
    /// bin\&lt;project&gt;.dll. That folder is what DiskJob packs into the job's script CAB.
    /// </summary>
    internal abstract class ScriptGeneratorBase
    {
        private const string ProjectTemplate =
@"<Project ToolsVersion=""4.0"" DefaultTargets=""Build"" xmlns=""http://schemas.microsoft.com/developer/msbuild/2003"">
  <PropertyGroup>
    <OutputType>Library</OutputType>
    <AssemblyName>{0}</AssemblyName>
    <RootNamespace>{0}</RootNamespace>
    <TargetFrameworkVersion>v4.8</TargetFrameworkVersion>
    <OutputPath>bin\</OutputPath>
  </PropertyGroup>
  <ItemGroup>
    <Reference Include=""System"" />
    <Reference Include=""{1}"">
      <HintPath>{2}</HintPath>
    </Reference>
  </ItemGroup>
  <ItemGroup>
    <Compile Include=""*.cs"" />
  </ItemGroup>
  <Import Project=""$(MSBuildToolsPath)\Microsoft.CSharp.targets"" />
</Project>
";

        private readonly string m_ScriptsPath;

        /// <param name="scriptsPath">Scripts path</param>
        protected ScriptGeneratorBase(string scriptsPath)
        {
            m_ScriptsPath = scriptsPath;
        }

        /// <summary>
        /// Non-word characters become underscores, as in JobsManager, and a leading digit gets an
        /// underscore before it, so the result can name a namespace and a class.
        /// </summary>
        protected string ReplaceNonAlphanumericCharacters(string strSource)
        {
            string result = Regex.Replace(strSource, @"\W", "_");
            return result.Length > 0 && char.IsDigit(result[0]) ? "_" + result : result;
        }

        protected string ScriptFolder(string folderName)
        {
            return Path.Combine(m_ScriptsPath, folderName);
        }

        protected string SourceFile(string folderName, string className)
        {
            return Path.Combine(ScriptFolder(folderName), className + ".cs");
        }

        protected string AssemblyFile(string folderName, string projectName)
        {
            return Path.Combine(ScriptFolder(folderName), "bin", projectName + ".dll");
        }

        /// <summary>
        /// The assembly a script is compiled against, from the program's own folder.
        /// </summary>
        private static string ReferencePath(string reference)
        {
            return Path.Combine(Path.GetDirectoryName(typeof(ScriptGeneratorBase).Assembly.Location), reference);
        }

        /// <summary>
        /// Creates the script folder and its project file, which builds every source of the folder
        /// against the given reference into bin\&lt;project&gt;.dll.
        /// </summary>
        protected void CreateScriptProject(string folderName, string projectName, string className, string reference)
        {
            Directory.CreateDirectory(ScriptFolder(folderName));
            File.WriteAllText(Path.Combine(ScriptFolder(folderName), projectName + ".csproj"),
                              string.Format(ProjectTemplate, projectName, Path.GetFileNameWithoutExtension(reference), ReferencePath(reference)));
        }

        /// <summary>
        /// Adds the imports that validation and field scripts share.
        /// </summary>
        protected void AddCommonImports(ref CodeNamespace objCodeNamespace)
        {
            objCodeNamespace.Imports.Add(new CodeNamespaceImport("System"));
            objCodeNamespace.Imports.Add(new CodeNamespaceImport("Galtarix.EclipseModule"));
        }

        /// <summary>
        /// Writes the namespace as C# source, &lt;class&gt;.cs in the script folder.
        /// </summary>
        protected void SaveScript(string folderName, string projectName, string className, CodeNamespace objCodeNamespace)
        {
            CodeCompileUnit unit = new CodeCompileUnit();
            unit.Namespaces.Add(objCodeNamespace);
            using (CodeDomProvider provider = new CSharpCodeProvider())
            using (StreamWriter writer = new StreamWriter(SourceFile(folderName, className)))
            {
                provider.GenerateCodeFromCompileUnit(unit, writer, new CodeGeneratorOptions { BracingStyle = "C" });
            }
        }

        /// <summary>
        /// Builds the script folder's sources as its project does. A failed build leaves no
        /// assembly behind, so the script counts as not compiled.
        /// </summary>
        protected CompilerResults Compile(string folderName, string projectName, string reference)
        {
            string output = AssemblyFile(folderName, projectName);
            Directory.CreateDirectory(Path.GetDirectoryName(output));
            File.Delete(output);
            CompilerParameters parameters = new CompilerParameters(new[] { "System.dll", ReferencePath(reference) }, output);
            using (CodeDomProvider provider = new CSharpCodeProvider())
            {
                CompilerResults results = provider.CompileAssemblyFromFile(parameters, Directory.GetFiles(ScriptFolder(folderName), "*.cs"));
                if (results.Errors.HasErrors)
                    File.Delete(output);
                return results;
            }
        }
    }
}
