/*
 * Runs standalone storage end to end on plain files in a fresh temp folder for each test: the
 * constructor initialises Storage and takes job storage in Database mode and batch storage in Disk
 * mode, and Dispose terminates Storage and removes the folder. SaveJob and LoadJobHeader write and
 * read a job's parts as one combined stream. The tests save, load, rename and delete jobs,
 * batches, page images and scan profiles, roll back interrupted saves from their backups, check
 * path helpers and batch-name limits, and take job IDs from two managers sharing one settings
 * file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Galtarix.Eclipse.CommonException;
using Galtarix.Eclipse.DataContract;
using Galtarix.Eclipse.EclipseStorage;
using Galtarix.Eclipse.EclipseStorage.Metadata;
using Galtarix.Eclipse.EclipseStorage.Shared;
using Galtarix.Eclipse.EclipseTools;
using Galtarix.Eclipse.Toolkit;
using Galtarix.Eclipse.Toolkit.Pages;
using Xunit;

// Standalone storage on plain files, through Storage as the program starts and calls it.
public class StorageTests : IDisposable
{
    /// <summary>
    /// A new GUID folder per test class instance, and xUnit makes one instance per test, so no two
    /// tests share files.
    /// </summary>
    readonly string root = Path.Combine(Path.GetTempPath(), "storage-" + Guid.NewGuid().ToString("N"));
    readonly IJobStorage jobs;
    readonly IBatchStorage batches;

    public StorageTests()
    {
        Func<string, string> dir = name => Path.Combine(root, name);
        // Storage.Init has to run before GetJob and GetBatch below; every storage folder is placed
        // under root.
        Storage.Init(AppMode.Standalone, new AppSettingsManager { JobsPath = dir("Jobs"), BatchesPath = dir("Batches"),
            JobTemplatesPath = dir("Templates"), ScanProfilesPath = dir("Profiles"), RolesPath = dir("Roles"),
            AppProfilePath = root, AccessControlPath = root, ScriptsPath = dir("Scripts") }, "user");
        jobs = Storage.GetJob(StorageMode.Database);
        batches = Storage.GetBatch(StorageMode.Disk);
    }

    public void Dispose()
    {
        Storage.Terminate();
        // Only an IOException is swallowed, so a batch still being deleted in the background
        // doesn't fail the test; the temp folder may then stay behind.
        try
        {
            Directory.Delete(root, true);
        }
        catch (IOException)
        {
            // A deleted batch may still be going in the background.
        }
    }

    /// <summary>
    /// The stream starts at position 0; Text reads from the current position to the end and leaves
    /// the stream open.
    /// </summary>
    static Stream Bytes(string text) => new MemoryStream(System.Text.Encoding.UTF8.GetBytes(text));

    static string Text(Stream stream) => new StreamReader(stream).ReadToEnd();

    // The job's parts as the program saves them: one combined stream, one item a part.
    void SaveJob(string name, bool template, int nextBatch, params JobMetaData[] extra)
    {
        // The next batch name is "B" plus the number, so nextBatch 7 gives "B7", which the first
        // test reads back as the name of its batch.
        JobHeader header = new JobHeader { JobsBatchesPath = Paths.JobsBatchesPath(jobs.GetJobsBatchesRootPath()), NextBatchName = "B" + nextBatch };
        // Items are keyed by the part's number, so Dictionary.Add throws if an extra part repeats
        // Header, Profile or ScanSettings.
        var items = new Dictionary<int, StreamItem> {
            { (int)JobMetaData.Header, new StreamItem { Type = (int)JobMetaData.Header, StreamData = header.GetStream(true) } },
            { (int)JobMetaData.Profile, new StreamItem { Type = (int)JobMetaData.Profile, StreamData = Bytes("profile " + nextBatch) } },
            { (int)JobMetaData.ScanSettings, new StreamItem { Type = (int)JobMetaData.ScanSettings, StreamData = Bytes("scan") } } };
        foreach (JobMetaData type in extra)
            items.Add((int)type, new StreamItem { Type = (int)type, StreamData = Bytes("session") });
        using (Stream data = items.CombineToStream())
            jobs.SaveJobMetaData(new JobMetaDataArgs(name, template), data);
    }

    JobHeader LoadJobHeader(string name)
    {
        // Only the header part of the non-template job is read.
        using (Stream s = jobs.GetJobMetaData(new JobMetaDataArgs(name, false) { Type = JobMetaData.JobHeader }))
            return JobHeader.Load(name, s, true);
    }

    [Fact]
    public void JobWithBatchDocumentsAndPageImagesIsSavedLoadedRenamedAndDeleted()
    {
        jobs.ValidateJobName(jobs.GetJobsBatchesRootPath(), "Invoices", false);
        SaveJob("Invoices", false, 7);
        JobHeader header = LoadJobHeader("Invoices");
        // The batch folder is derived from the jobs-batches path stored in the header, not built
        // by hand.
        string jobBatches = Paths.JobBatchesPath(header.JobsBatchesPath, "Invoices");
        batches.New("Invoices", jobBatches, "B7");
        string batchPath = Paths.GetBatchPath(jobBatches, "B7");
        batches.Open("Invoices", batchPath, "user", "station");

        var document = new DocumentInfo { Number = 1 };
        for (int seq = 1; seq <= 2; seq++)
        {
            string scanned = Path.Combine(root, "scan" + seq + ".tif");
            File.WriteAllText(scanned, "image " + seq);
            // The returned path, not the scanned file, is what the page records, so later reads go
            // through the batch.
            string stored = Storage.GetImage(StorageMode.KeepOnDisk).SavePageImage(scanned, "Invoices", batchPath, Paths.PageFileName(seq), false, PageMetaData.Output);
            document.Pages.Add(new PageInfo { Number = seq, PageSeqNumber = seq, OutputFileName = stored, Page = new Page(new Image(stored), Page.ImageType.Output) });
        }
        using (Stream data = new DocumentList(new List<DocumentInfo> { document }).DocumentsProfileData)
            batches.SaveBatchMetaData("Invoices", batchPath, data, BatchMetaData.DocumentsProfile, TransactionInfo.Default);
        batches.Close("Invoices", batchPath, false);
        // Page 3 is written straight into the output folder after Close and is in no document, so
        // SyncData is expected to remove it, as checked below.
        string orphan = Path.Combine(Paths.BatchOutputPath(batchPath), Paths.PageFileName(3));
        File.WriteAllText(orphan, "left by a failed scan");
        batches.SyncData("Invoices", batchPath, false);

        Assert.Equal(("Invoices", "B7"), (jobs.GetJobNames(false).Single(), header.NextBatchName));
        DocumentList loaded;
        using (Stream data = batches.GetBatchMetaData("Invoices", batchPath, BatchMetaData.DocumentsProfile))
            loaded = BinaryDeserializer.ReadStream<DocumentList>(data, "DocumentList");
        Assert.Equal(new[] { 1, 2 }, loaded.Documents.Single().Pages.Select(p => p.PageSeqNumber));
        Assert.Equal("image 2", Text(Storage.GetImage(StorageMode.Auto).GetPageImageStream("Invoices", batchPath, Path.GetFileName(loaded.Documents[0].Pages[1].OutputFileName), PageMetaData.Output)));
        Assert.False(File.Exists(orphan));

        // Rename returns the new batch path, which the image read and Delete below must use
        // instead of batchPath.
        string renamed = batches.Rename("Invoices", "B7", batchPath, jobBatches, "Paid");
        Assert.Equal(new[] { "Paid" }, batches.GetBatchHeaders("Invoices", jobBatches).Select(h => h.BatchName));
        Assert.Equal("image 1", Text(Storage.GetImage(StorageMode.Auto).GetPageImageStream("Invoices", renamed, Paths.PageFileName(1), PageMetaData.Output)));
        batches.Delete("Invoices", renamed);
        Assert.Empty(batches.GetBatchHeaders("Invoices", jobBatches));
        Assert.False(Directory.Exists(renamed));
    }

    [Fact]
    public void BatchSaveInterruptedHalfWayIsRolledBackFromTheBackup()
    {
        string jobBatches = Path.Combine(root, "Batches", "Job");
        string batchPath = Paths.GetBatchPath(jobBatches, "B1");
        batches.New("Job", jobBatches, "B1");
        // The first of several files of one save (begun, not committed), then the program stops.
        using (Stream data = new BatchHeader { Owner = "half saved" }.StorageStream)
            batches.SaveBatchMetaData("Job", batchPath, data, BatchMetaData.BatchHeader, new TransactionInfo());

        var locked = Assert.Throws<EclipseCommonException>(() => batches.Open("Job", batchPath, "user", "station"));
        // The exception data is keyed by the enum member's name, and IsBackupValid must be true
        // for Restore to make sense.
        Assert.Equal(((int)BatchExceptionEnum.Batch_BatchLocked, true), (locked.ErrorCode, (bool)locked.Data[BatchExceptionParamEnum.IsBackupValid.ToString()]));
        batches.Restore("Job", batchPath);
        using (Stream data = batches.GetBatchMetaData("Job", batchPath, BatchMetaData.BatchHeader))
            Assert.Equal("", BatchHeader.Load("Job", "B1", data).Owner ?? "");
        Assert.Equal("user", batches.Open("Job", batchPath, "user", "station").Owner);
    }

    [Fact]
    public void JobSaveFailingHalfWayIsRolledBackFromTheBackup()
    {
        SaveJob("Job", false, 1);
        // The session part has no workstation to be named after, so the save fails after the
        // header and profile were written.
        Assert.ThrowsAny<Exception>(() => SaveJob("Job", false, 2, JobMetaData.Session));

        Assert.Equal("B1", LoadJobHeader("Job").NextBatchName);
        Assert.Equal("profile 1", Text(jobs.GetJobMetaData(new JobMetaDataArgs("Job", false) { Type = JobMetaData.Profile })));
        // No leftover folder of the failed transaction may remain under the job.
        Assert.False(Directory.Exists(Path.Combine(root, "Jobs", "Job", "Tx", "U")));
    }

    [Fact]
    public void JobTemplatesAndScanProfilesAreSavedAndListed()
    {
        SaveJob("Basic", true, 1);
        // The new job takes the template's profile, which is why "profile 1" is read from it
        // below.
        jobs.NewJobFromTemplate("From basic", "Basic");
        ProfileStorageFacade profiles = Storage.GetProfile();
        profiles.SaveScanProfile(Bytes("300 dpi"), "Scanner 1", "Letters");
        profiles.SaveScanProfile(Bytes("200 dpi"), "Scanner 1", "Forms");

        Assert.Equal(new[] { "Basic" }, jobs.GetJobNames(true));
        Assert.Equal(new[] { "From basic" }, jobs.GetJobNames(false));
        Assert.Equal("profile 1", Text(jobs.GetJobMetaData(new JobMetaDataArgs("From basic", false) { Type = JobMetaData.Profile })));
        // The names are sorted because the listing order isn't part of what is checked.
        Assert.Equal(new[] { "Forms", "Letters" }, profiles.GetScanProfileNames()["Scanner 1"].Select(p => p.ProfileName).OrderBy(n => n));
        Assert.Equal("300 dpi", Text(profiles.GetScanProfile("Scanner 1", "Letters")));
        // Checking a name that already exists, with the last argument true, is expected to throw.
        Assert.Throws<EclipseCommonException>(() => profiles.CheckScanProfile("Scanner 1", "Forms", true));
    }

    // A forward-only stream whose connection drops once after its first bytes, as a network stream's may.
    class DroppingStream : MemoryStream
    {
        /// <summary>
        /// Makes the drop happen only once; later reads go on from the current position.
        /// </summary>
        bool dropped;
        public DroppingStream(string text) : base(System.Text.Encoding.UTF8.GetBytes(text)) { }
        /// <summary>
        /// Not seekable, so a saver can't rewind and retry the read.
        /// </summary>
        public override bool CanSeek => false;
        public override int Read(byte[] buffer, int offset, int count)
        {
            // The first Read starts at position 0 and returns at most 4 bytes; the next one
            // throws. For "200 dpi" (7 bytes) only "200 " arrives before the drop.
            if (Position > 0 && !dropped)
            {
                dropped = true;
                throw new IOException("connection lost");
            }
            return base.Read(buffer, offset, Math.Min(count, 4));
        }
    }

    [Fact]
    public void ProfileSaveCutOffHalfWayFailsAndKeepsTheSavedProfile()
    {
        ProfileStorageFacade profiles = Storage.GetProfile();
        profiles.SaveScanProfile(Bytes("300 dpi"), "Scanner 1", "Letters");

        // The failed save must leave the earlier "300 dpi" content in place.
        Assert.Throws<IOException>(() => profiles.SaveScanProfile(new DroppingStream("200 dpi"), "Scanner 1", "Letters"));
        Assert.Equal("300 dpi", Text(profiles.GetScanProfile("Scanner 1", "Letters")));
    }

    [Fact]
    public void RenamingAProfileThatIsGoneKeepsTheProfileOfTheNewName()
    {
        ProfileStorageFacade profiles = Storage.GetProfile();
        profiles.SaveScanProfile(Bytes("200 dpi"), "Scanner 1", "Forms");

        // "Letters" was never saved; the rename must fail without touching the existing "Forms".
        Assert.ThrowsAny<IOException>(() => profiles.RenameScanProfile("Scanner 1", "Letters", "Forms"));
        Assert.Equal("200 dpi", Text(profiles.GetScanProfile("Scanner 1", "Forms")));
    }

    [Fact]
    public void RenamedJobTakesItsBatchesAlongAndDeletedJobLeavesNothing()
    {
        SaveJob("Old", false, 1);
        string jobsBatches = Paths.JobsBatchesPath(jobs.GetJobsBatchesRootPath());
        batches.New("Old", Paths.JobBatchesPath(jobsBatches, "Old"), "B1");

        // The batches folder is passed so the job's batches move with it, as the header check
        // under "New" shows.
        jobs.RenameJob("Old", jobsBatches, "New");
        Assert.Equal(new[] { "New" }, jobs.GetJobNames(false));
        Assert.Equal("B1", batches.GetBatchHeaders("New", Paths.JobBatchesPath(jobsBatches, "New")).Single().BatchName);
        Assert.Throws<EclipseCommonException>(() => jobs.VerifyRenameJob("New", jobsBatches));

        jobs.DeleteJob("New", jobsBatches, false);
        Assert.Empty(jobs.GetJobNames(false));
        Assert.False(Directory.Exists(Paths.JobBatchesPath(jobsBatches, "New")));
    }

    [Fact]
    public void PathsOfAJobsPartsAndTheLimitsOfABatchName()
    {
        // This local hides the jobs field and is only a relative root for the path helpers.
        string jobs = Path.Combine("r", "Jobs");
        Assert.Equal(Path.Combine(jobs, "J", "D", "Job.JobHeader"), Paths.JobHeaderFullName(jobs, "J"));
        Assert.Equal(Paths.JobProfileFullName(Paths.JobDataPath(Paths.JobPath(jobs, "J"))), Paths.JobProfileFullName(jobs, "J"));
        // Page 12 becomes the eight-digit name 00000012.tif under Master for the ORG image kind.
        Assert.Equal(Path.Combine("b", "Master", "00000012.tif"), Paths.PageImagePath("b", Paths.PageFileName(12), PageMetaData.ORG, ShortPathConversion.Off));
        Assert.Equal(string.Empty, Paths.JobBatchesPath(null, "J"));

        // A 200-character name is rejected with its own error code; a name holding a slash is
        // rejected too.
        var tooLong = Assert.Throws<EclipseCommonException>(() => batches.New("J", Path.Combine(root, "Batches", "J"), new string('x', 200)));
        Assert.Equal((int)BatchExceptionEnum.Batch_BatchNameTooLong, tooLong.ErrorCode);
        Assert.Throws<EclipseCommonException>(() => batches.New("J", Path.Combine(root, "Batches", "J"), "a/b"));
    }

    [Fact]
    public void TwoProcessesTakingJobIdsWithinOneTickOfTheFileTimeGetDifferentIds()
    {
        // The manager of a second process on the same file.
        var ctor = typeof(GlobalSettingsManager).GetConstructor(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic, null, Type.EmptyTypes, null);
        var a = (GlobalSettingsManager)ctor.Invoke(null);
        string file = Paths.GlobalSettingsFilePath(Storage.StorageInfo.JobsBatchesRootPath);
        // Each write lands in the same tick of the file system's clock (a whole millisecond, which
        // the file keeps) as the one before.
        DateTime tick = new DateTime(DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond * TimeSpan.TicksPerMillisecond);
        // After each ID is taken, the file's write time is set back to the same tick, so a manager
        // can't see a change by the time alone.
        Func<int, int> inTick = id => { File.SetLastWriteTime(file, tick); return id; };
        File.SetLastWriteTime(file, tick);
        var b = (GlobalSettingsManager)ctor.Invoke(null);

        // Arguments are evaluated left to right, so a takes its ID and writes before b takes its
        // own.
        Assert.NotEqual(inTick(a.AcquireJobID()), inTick(b.AcquireJobID()));
    }
}
