/*
 * Checks the document script generator against a temporary scripts folder. The generated source
 * must name the job's index fields, a script must count as compiled only after an edit, and both a
 * broken source and a missing editor must be reported. Index fields are supplied as remoting
 * proxies, so no real field objects are needed. The constructor clears VISUAL and points EDITOR at
 * the true command, so an edit returns at once; Dispose clears EDITOR and removes the folder.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using Galtarix.Eclipse.CommonException;
using Galtarix.Eclipse.Scripting.NetScript;
using Galtarix.EclipseModule;
using Xunit;

public class NetScriptGeneratorTests : IDisposable
{
    // The job's index fields as the script generator sees them: only their names are read.
    class Field : RealProxy
    {
        readonly string name;
        public Field(string name) : base(typeof(IndexField)) { this.name = name; }
        /// <summary>
        /// Every call on the proxy, whatever the member, returns the name, so any string member
        /// read gives the field's name.
        /// </summary>
        public override IMessage Invoke(IMessage msg)
        {
            return new ReturnMessage(name, null, 0, null, (IMethodCallMessage)msg);
        }
    }

    class Fields : IndexFields
    {
        readonly IndexField[] fields;
        public Fields(params string[] names) { fields = names.Select(n => (IndexField)new Field(n).GetTransparentProxy()).ToArray(); }
        public int Count => fields.Length;
        /// <summary>
        /// The key is cast to int, so only positional lookup works.
        /// </summary>
        public IndexField this[object key] => fields[(int)key];
        /// <summary>
        /// Changes are refused, since the generator only reads the fields.
        /// </summary>
        public Page Add(object item, object key, object before, object after) => throw new NotSupportedException();
        public void Remove(object key) => throw new NotSupportedException();
        public IEnumerator GetEnumerator() => fields.GetEnumerator();
    }

    /// <summary>
    /// A unique folder for each instance. The tests never create it, so Dispose checks that it
    /// exists.
    /// </summary>
    readonly string scripts = Path.Combine(Path.GetTempPath(), "netscript-" + Guid.NewGuid().ToString("N"));
    readonly INetScriptGenerator generator = new NetScriptGenerator();

    public NetScriptGeneratorTests()
    {
        Environment.SetEnvironmentVariable("VISUAL", null);
        Environment.SetEnvironmentVariable("EDITOR", "true");
    }

    public void Dispose()
    {
        Environment.SetEnvironmentVariable("EDITOR", null);
        if (Directory.Exists(scripts))
            Directory.Delete(scripts, true);
    }

    [Fact]
    public void GeneratedScriptCompilesAfterEdit()
    {
        // As JobsManager: generated under the job's name, then edited and checked under the
        // stored project name.
        generator.GenerateDocumentScript(scripts, "1st Job-A", "1st Job-A", new Fields("Invoice No", "Date"), "s1");
        // The job name 1st Job-A becomes the file _1st_Job_A.cs: the leading digit gets an
        // underscore, and the space and hyphen become underscores.
        Assert.Contains("document.IndexFields[\"Invoice No\"]", File.ReadAllText(Path.Combine(scripts, "s1", "_1st_Job_A.cs")));
        // A freshly generated script is not compiled until it has been edited.
        Assert.False(generator.IsDocumentScriptCompiled(scripts, "1st_Job_A", "1st_Job_A", "s1"));

        generator.EditDocumentScript(scripts, "1st_Job_A", "1st_Job_A", "s1");

        Assert.True(generator.IsDocumentScriptCompiled(scripts, "1st_Job_A", "1st_Job_A", "s1"));
    }

    [Fact]
    public void BrokenScriptIsNotCompiledAndNoEditorIsReported()
    {
        // Null fields are accepted.
        generator.GenerateDocumentScript(scripts, "Job", "Job", null, "s2");
        generator.EditDocumentScript(scripts, "Job", "Job", "s2");
        // The appended text breaks the source, so the next edit's build throws
        // InvalidOperationException or a subtype.
        File.AppendAllText(Path.Combine(scripts, "s2", "Job.cs"), "not C#");

        Assert.ThrowsAny<InvalidOperationException>(() => generator.EditDocumentScript(scripts, "Job", "Job", "s2"));
        Assert.False(generator.IsDocumentScriptCompiled(scripts, "Job", "Job", "s2"));

        // With neither EDITOR nor VISUAL set, editing throws EclipseCommonException with code
        // DevelopmentToolRequired.
        Environment.SetEnvironmentVariable("EDITOR", null);
        EclipseCommonException ex = Assert.Throws<EclipseCommonException>(() => generator.EditDocumentScript(scripts, "Job", "Job", "s2"));
        Assert.Equal((int)ValidationScriptExceptionEnum.DevelopmentToolRequired, ex.ErrorCode);
    }
}
