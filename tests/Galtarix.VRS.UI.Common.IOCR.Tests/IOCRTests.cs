/*
 * Tests for the recognition library's configuration, exceptions and event arguments. They check
 * that EngineConfig's folder properties end in a backslash and that the licence file path is
 * derived from the data folder. They also check that exception messages are built from the
 * embedded error texts, and that the completed-operation event arguments carry their result.
 */
using System;
using Galtarix.VRS.UI.Common.IOCR;
using Galtarix.VRS.UI.Common.IOCR.Exceptions;
using Xunit;

namespace Galtarix.VRS.UI.Common.IOCR.Tests
{
    public class IOCRTests
    {
        /// <summary>
        /// Exposes EngineConfig's constructor, with empty folders and only a licence file name.
        /// </summary>
        class Config : EngineConfig
        {
            public Config() : base("", "", "a.lic", false) { }
        }

        // Engines join file names straight onto the folders.
        [Fact]
        public void EngineConfigFoldersEndInABackslash()
        {
            Config config = new Config();
            Assert.Equal("a.lic", config.LicFilePath);
            config.DistributionFolder = @"C:\dist";
            config.DataFolder = @"C:\d\";
            Assert.Equal(@"C:\dist\", config.DistributionFolder);
            // LicFilePath is built from DataFolder plus the file name: C:\d\ and a.lic give
            // C:\d\a.lic.
            Assert.Equal(@"C:\d\a.lic", config.LicFilePath);
            // An empty folder stays empty; no backslash is added to it.
            config.DataFolder = "";
            Assert.Equal("", config.DataFolder);
        }

        // Callers show these messages: they come from the embedded error texts.
        [Fact]
        public void ExceptionsWrapTheirDetailInTheErrorTexts()
        {
            Assert.Equal("Unable to start Recognition engine properly: x", new LoadEngineException("x").Message);
            Assert.Equal("Unable to load image \"p.tif\": bad", new LoadImageException("p.tif", "bad").Message);
            OCRException ex = new OCRException(new InvalidOperationException("boom"));
            Assert.Equal("General error boom", ex.Message);
            Assert.IsType<InvalidOperationException>(ex.InnerException);
        }

        // A handler of an asynchronous zone recognition reads its result.
        [Fact]
        public void ACompletedOperationGivesItsResult()
        {
            Assert.Equal("r", new OCREventArgs.AsyncOperCompletedEventArgs(null, false, "r").Result);
        }
    }
}
