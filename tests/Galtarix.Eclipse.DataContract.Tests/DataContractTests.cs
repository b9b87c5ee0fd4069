/*
 * Round-trips batch and job headers through their streams and checks who may open a batch. Batch
 * headers are written out and read back through Reload, which always passes BATCH001 as the batch
 * name. Job headers go through GetStream and Load, with a placeholder standing in for the common
 * data folder.
 */
using System;
using System.IO;
using Galtarix.Eclipse.DataContract;
using Galtarix.Eclipse.Toolkit;
using Xunit;

public class DataContractTests
{
    static BatchHeader Reload(Stream stream)
    {
        // Rewinds first, because Load reads from the stream's current position, wherever writing
        // the header left it.
        stream.Position = 0;
        return BatchHeader.Load("Job", "BATCH001", stream);
    }

    [Fact]
    public void BatchHeaderIsSavedAndLoadedBackWithoutItsRuntimeStatus()
    {
        BatchHeader header = new BatchHeader { Owner = "ann", DocumentCount = 3, PageCount = 7, State = BatchHeaderState.Validated,
            ExportState = BatchExportState.Successful, Status = new BatchStatus(BatchStatusCode.Exporting) };

        // StorageStream and FullStream differ only in the runtime Status. The stored copy comes
        // back with BatchStatus.Empty, while the full copy keeps the exporting status and its
        // message.
        BatchHeader stored = Reload(header.StorageStream);
        BatchHeader full = Reload(header.FullStream);

        // BatchName comes from Reload's argument, not from anything set on the header.
        Assert.Equal(("ann", 3, 7, BatchHeaderState.Export, BatchExportState.Succeeded, "BATCH001"),
                     (stored.Owner, stored.DocumentCount, stored.PageCount, stored.State, stored.ExportState, stored.BatchName));
        Assert.Equal(BatchStatus.Empty, stored.Status);
        Assert.True(full.Status.IsCode(BatchStatusCode.EXPORTING));
        Assert.Equal("Exporting...", full.Status.Message);
    }

    [Fact]
    public void JobHeaderStoresItsPathUnderTheCommonDataPlaceholder()
    {
        string common = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
        JobHeader header = new JobHeader { JobID = 4, JobsBatchesPath = Path.Combine(common, "Jobs") };

        Stream stream = header.GetStream(true);
        string text = new StreamReader(stream).ReadToEnd();
        // Rewinds because ReadToEnd left the stream at its end.
        stream.Position = 0;
        // Loading turns the placeholder back into the full path, as the JobsBatchesPath check
        // shows. NextBatchName was never set, yet it comes back as BATCH001.
        JobHeader loaded = JobHeader.Load("Job", stream, true);

        Assert.Contains("%CommonApplicationData%", text);
        Assert.DoesNotContain(common + "/Jobs", text);
        Assert.Equal((4, header.JobsBatchesPath, "BATCH001"), (loaded.JobID, loaded.JobsBatchesPath, loaded.NextBatchName));
    }

    [Fact]
    public void BatchAccessDependsOnLicenceOwnerAndErrorState()
    {
        BatchHeader header = new BatchHeader { Owner = "ann", State = BatchHeaderState.Index };

        // At Index state the owner is refused with a Scan licence and let in with an Index
        // licence. Another user is refused with Export but let in with None.
        Assert.False(header.IsAccessible(EclipseLicenseLevel.Scan, "ann"));
        Assert.True(header.IsAccessible(EclipseLicenseLevel.Index, "ann"));
        Assert.False(header.IsAccessible(EclipseLicenseLevel.Export, "bob"));
        Assert.True(header.IsAccessible(EclipseLicenseLevel.None, "bob"));
        // Once the batch is Faulted, another user opens it with the Export licence that was
        // refused above.
        header.State = BatchHeaderState.Faulted;
        Assert.True(header.IsAccessible(EclipseLicenseLevel.Export, "bob"));
    }
}
