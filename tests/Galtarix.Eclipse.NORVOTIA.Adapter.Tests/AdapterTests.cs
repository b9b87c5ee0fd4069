/*
 * Tests the NORVOTIA adapter objects on their own, with no release script involved. The release
 * data's keyed collections and custom strings are checked, then the variable interface's
 * brace-macro expansion against a batch header and a current document, then the setup data's
 * serialize and deserialize round trip. Each test fills an adapter directly and reads it back
 * through the calls a release script would use.
 */
using System;
using System.Collections.Generic;
using Galtarix.Eclipse.Base;
using Galtarix.Eclipse.DataContract;
using Galtarix.Eclipse.NORVOTIA.Adapter;
using Xunit;

public class AdapterTests
{
    // A released document as the release manager hands it on: its number and index values.
    class Document : IDocument
    {
        /// <summary>
        /// Each row is one index entry: column 0 holds the label and column 1 the value, so
        /// IndexDataCount is the row count.
        /// </summary>
        readonly string[,] index;
        public Document(int number, string[,] index) { Number = number; this.index = index; }
        public int Number { get; }
        public DateTime CreationDateTime => DateTime.Now;
        public int PageCount => 1;
        public int IndexDataCount => index.GetLength(0);
        public IPage GetPage(int pageNumber) => null;
        public Guid GetIndexDataId(int position) => Guid.Empty;
        public string GetIndexDataLabel(int position) => index[position, 0];
        public string GetIndexDataValue(int position) => index[position, 1];
        /// <summary>
        /// Lookup by label always returns null here, so the 42 that the macro test expects can only
        /// come from the positional label and value calls.
        /// </summary>
        public string GetIndexDataValue(string label) => null;
    }

    [Fact]
    public void ReleaseDataCarriesValuesImageFilesAndCustomStrings()
    {
        ReleaseDataAdapter data = new ReleaseDataAdapter { CustomStorageString = new Dictionary<string, string>() };
        // Each Add takes the item and its key, so Item finds it either by zero-based position (1
        // gives the second file) or by that key.
        data.ImageFiles.Add(new ImageFileAdapter { FileName = "/b/p1.tif" }, "/b/p1.tif");
        data.ImageFiles.Add(new ImageFileAdapter { FileName = "/b/p2.tif" }, "/b/p2.tif");
        data.Values.Add(new ValueAdapter { Destination = "Invoice", Value = "42" }, "Invoice");
        data.set_DocumentCustomStorageString("k", "a");
        // The same key is set twice, so the later value, b, is what is read back; a key never set
        // reads as an empty string.
        data.set_DocumentCustomStorageString("k", "b");

        // Item takes its index by ref as an object, so the position and the key must be boxed
        // variables.
        object second = 1, byName = "Invoice";
        Assert.Equal("/b/p2.tif", data.ImageFiles.Item(ref second).FileName);
        Assert.Equal("42", data.Values.Item(ref byName).Value);
        Assert.Equal(("b", ""), (data.get_DocumentCustomStorageString("k"), data.get_DocumentCustomStorageString("x")));
    }

    [Fact]
    public void VariableInterfaceExpandsMacrosEnvironmentAndIndexNames()
    {
        Environment.SetEnvironmentVariable("NORVOTIA_TEST", "env");
        VariableInterfaceAdapter variables = new VariableInterfaceAdapter();
        variables.StartBatch(new BatchHeader { JobName = "Claims", BatchName = "B7", CreationDateTime = DateTime.Now });
        // Document number 2 gets document ID 9, and its second index entry has a null value.
        variables.SetCurrentDocument(new Document(2, new[,] { { "Invoice No", "42" }, { "Empty", null } }), 9, "scan.tif");

        // {Batch Name} gives B7 and the padded { Batch Class Name } gives Claims. {@invoice no}
        // finds label Invoice No regardless of case, and {%NORVOTIA_TEST%} reads env. {Document
        // ID} gives 9, and the null {@Empty} gives nothing, which leaves the trailing slash.
        Assert.Equal("B7/Claims/42/env/9/", variables.Expand("{Batch Name}/{ Batch Class Name }/{@invoice no}/{%NORVOTIA_TEST%}/{Document ID}/{@Empty}"));
        // Unknown macros, unset variables and an unclosed brace are all left in the text
        // unchanged.
        Assert.Equal("{Unknown}-{%NORVOTIA_UNSET%}-{open", variables.Expand("{Unknown}-{%NORVOTIA_UNSET%}-{open"));
    }

    [Fact]
    public void SetupDataRoundTripsWithItsCredentialsEncrypted()
    {
        ReleaseSetupDataAdapter setup = new ReleaseSetupDataAdapter { Name = "Archive", Password = "s3cret", ConnectString = "DSN=x", New = false };
        setup.CustomProperties.Add("Folder", "C:\\Out");
        setup.Links.Add("{Batch Name}", 1, "Batch");

        // The text must not hold the password in plain form, yet loading it must give the password
        // back.
        string text = setup.SerializeSettings();
        ReleaseSetupDataAdapter loaded = new ReleaseSetupDataAdapter();
        loaded.DeserializeSettings(text);

        object first = 0;
        Assert.DoesNotContain("s3cret", text);
        Assert.Equal(("Archive", "s3cret", "DSN=x", false), (loaded.Name, loaded.Password, loaded.ConnectString, loaded.New));
        Assert.Equal("C:\\Out", loaded.CustomProperties.Item(ref first).Value);
        // The short SourceType read back is the second argument given to Links.Add.
        Assert.Equal(("{Batch Name}", (short)1), (loaded.Links.Item(ref first).Source, loaded.Links.Item(ref first).SourceType));
    }
}
