/*
 * Checks that Utilities.LoadExporterAssemblies finds the exporters in the program folder, here the
 * test output folder, and that Locate picks one by Id and requested interface. TestIndexExporter
 * is the plug-in to find: it implements IExporter with fixed values and does nothing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Galtarix.Eclipse.Base;
using Galtarix.VRS.UI.Common.Tools;
using Xunit;

public class TestIndexExporter : IExporter
{
    /// <summary>
    /// The fixed Id that Locate is asked for.
    /// </summary>
    public static readonly Guid ClassId = new Guid("{0C4A1D9E-6C36-4C3B-9E0D-2D3F2B1A7E11}");
    public Guid Id { get { return ClassId; } }
    public string Name { get { return "Test"; } }
    public string Description { get { return "Test"; } }
    public string DefaultExtension { get { return "tst"; } }
    public bool IsCustomizable { get { return false; } }
    public void SerializeSettings(Stream output) { }
    public void DeserializeSettings(Stream input) { }
    public void Setup(IDictionary<string, string> releaseData) { }
}

public class PlugInTests
{
    [Fact]
    public void ExportersOfTheProgramFolderAreLoadedAndLocatedById()
    {
        List<IExporter> exporters = Utilities.LoadExporterAssemblies(false);

        Assert.Contains(exporters, e => e is TestIndexExporter);
        // The tools assembly is built against the contracts but holds no plug-in.
        Assert.DoesNotContain(exporters, e => e.GetType().Assembly == typeof(Utilities).Assembly);
        Assert.IsType<TestIndexExporter>(Utilities.Locate<IExporter>(exporters, TestIndexExporter.ClassId));
        // The Id matches but the exporter lacks the requested interface, so nothing is returned.
        Assert.Null(Utilities.Locate<IDocumentOutputConverter>(exporters, TestIndexExporter.ClassId));
    }
}
