/*
 * Checks LogManager's filtering, entry format, exception chains and size rotation. LogManager is a
 * process-wide instance, so each test initializes it afresh against a new temp folder. The
 * constructor creates that folder and Dispose deletes it with everything the manager wrote there.
 */
using System;
using System.IO;
using Galtarix.VRS.UI.Common.Tools;
using Xunit;

public class LogManagerTests : IDisposable
{
    private readonly string m_Folder = Path.Combine(Path.GetTempPath(), "LogManagerTests" + Guid.NewGuid().ToString("N"));

    public LogManagerTests()
    {
        Directory.CreateDirectory(m_Folder);
    }

    public void Dispose()
    {
        Directory.Delete(m_Folder, true);
    }

    [Fact]
    public void WritesTheLevelsAtOrAboveItsOwnUnderTheirNames()
    {
        LogManager log = LogManager.GetInstance();
        // Warn is the threshold, so lower levels are dropped.
        log.Initialize("Test", m_Folder, LogLevel2.Warn);
        log.Log(this, "info text", LogLevel2.Info);
        log.Log(this, "debug text", LogLevel2.DEBUG);
        log.Log(this, new InvalidOperationException("outer", new ArgumentException("inner")), LogLevel2.critical);
        log.Log(this, "error text", LogLevel2.Exceptions);

        string text = File.ReadAllText(Path.Combine(m_Folder, "log.txt"));
        // Each entry names the class of the object passed as source, here the test class.
        Assert.Contains("Application: [Source: LogManagerTests, ThreadID: ", text);
        Assert.DoesNotContain("debug text", text);
        // Entries logged at the Exceptions level are labelled Error.
        Assert.Contains("Error: error text", text);
        // Fatal writes the whole chain, the innermost exception first.
        Assert.True(text.IndexOf("Message: inner") < text.IndexOf("Message: outer"));
    }

    [Fact]
    public void AFullLogBecomesThePreviousLog()
    {
        LogManager log = LogManager.GetInstance();
        log.Initialize("Test", m_Folder, LogLevel2.Debug);
        // A log of 1048577 bytes counts as full, so the next write rotates the file before
        // appending.
        File.WriteAllText(Path.Combine(m_Folder, "log.txt"), new string('x', 1048577));
        log.Log(this, "after rotation", LogLevel2.Error);

        // The old file moves whole to logPrev.txt, and a new log.txt holds the entry.
        Assert.Equal(1048577, new FileInfo(Path.Combine(m_Folder, "logPrev.txt")).Length);
        Assert.Contains("after rotation", File.ReadAllText(Path.Combine(m_Folder, "log.txt")));
    }
}
