/*
 * Checks DefaultName, which turns a pattern of braced tags into a file or folder name. It covers
 * validation, the overloads that fill tags from batch, document, page and index values, and the
 * export-connector overload that leaves unknown tags in place.
 */
using System;
using System.IO;
using Galtarix.VRS.UI.Common.Tools;
using Xunit;

public class DefaultNameTests
{
    [Fact]
    public void BuildsThePageNameOfADocumentOfABatch()
    {
        string pattern = DefaultName.BatchName.Tag + DefaultName.Separator.Tag + DefaultName.DocumentNumberP.Tag + "_p" + DefaultName.PageNumber.Tag;

        Assert.True(DefaultName.IsValid(pattern));
        // DocumentNumberP pads 12 to eight digits, 00000012, while PageNumber gives 3 as is.
        Assert.Equal("BATCH001_00000012_p3", DefaultName.CalculateDefaultName(pattern, "BATCH001", 12, 3, "scan.tif", new string[0], false));
    }

    [Fact]
    public void EveryTagGroupIsReplaced()
    {
        string pattern = "{Original File Name}-{YYYY}-{HHmmss}-" + DefaultName.IndexValue.TagOf(2) + "-{Document Number Padded[3]}";
        string name = DefaultName.CalculateDefaultName(pattern, "B", 7, @"C:\in\scan.tif", new[] { "x", "a/b" }, false);

        // The original name loses its folder and extension. TagOf(2) takes the second index value,
        // a/b, whose slash becomes an underscore, and Padded[3] turns 7 into 007.
        Assert.Matches(@"^scan-\d{4}-\d{6}-a_b-007$", name);
        // Index values may make subfolders when the settings allow it.
        Assert.Equal("a" + Path.DirectorySeparatorChar + "b",
            DefaultName.CalculateDefaultName(DefaultName.IndexValue.TagOf(2), "B", 7, "", new[] { "x", "a/b" }, true));
    }

    [Fact]
    public void ExportConnectorVariablesKeepUnknownTags()
    {
        string name = DefaultName.CalculateDefaultName("J", "{Job Name}/{Document Count}/{Unknown}", "B", DateTime.Now,
            5, 1, 9, 0, "", "", new string[0], true, true);

        // Known tags are filled from the arguments, with 5 as the document count; the unknown tag
        // stays verbatim.
        Assert.Equal("J/5/{Unknown}", name);
    }

    [Theory]
    [InlineData("{Batch Name}{Unknown}")]
    [InlineData("{Batch Name}:x")]
    [InlineData("{Batch Name")]
    [InlineData(" ")]
    public void PatternsWithUnknownTagsOrInvalidCharactersAreInvalid(string pattern)
    {
        // An unknown tag, a colon, an unclosed brace and a blank pattern each fail validation.
        Assert.False(DefaultName.IsValid(pattern));
    }
}
