/*
 * Tests for the Tools helpers: naming and placing release files from AdvancedReleaseSettings, and
 * finding a free file name. They also cover swapping the desktop root for a %Desktop% token and
 * back, closing the marquee waiting dialog, keeping EclipseToolsManager's static start-up status,
 * and ViewersManager's modes and saved viewer states. The marquee test pumps Windows messages
 * itself, so a timer running on the UI thread can act on the dialog while the test waits.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Galtarix.VRS.UI.Common.Tools;
using Xunit;

public class UtilitiesTests
{
    [Fact]
    public void ReleaseFilesAreNamedAndPlacedAsTheSettingsSay()
    {
        // Per the asserts, BatchHeader_SavedIn 1 puts the header in a folder named after the batch
        // under Images_ReleasePath. DocumentIndex_SavedIn 2 puts index files in the custom folder.
        var settings = new AdvancedReleaseSettings { Images_ReleasePath = "out", BatchHeader_SavedIn = 1, DocumentIndex_SavedIn = 2,
            DocumentIndex_CustomFolderName = "idx", DocumentIndex_Name = 2, DocumentIndex_Extension = "txt" };

        Assert.Equal(Path.Combine("out", "B1", "B1.DAT"), Utilities.BuildFullBatchHeaderName("B1", settings));
        // With DocumentIndex_Name 2 the document number names the file, padded to eight digits:
        // "4" becomes 00000004. With 3, the value "v" names it instead.
        Assert.Equal(Path.Combine("idx", "00000004.txt"), Utilities.BuildFullDocumentIndexName("B1", "4", "v", settings));
        settings.DocumentIndex_Name = 3;
        Assert.Equal(Path.Combine("idx", "v.txt"), Utilities.BuildFullDocumentIndexName("B1", "4", "v", settings));
    }

    [Fact]
    public void ATakenFileNameGetsTheFirstFreeNumber()
    {
        string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        try
        {
            string name = Path.Combine(folder, "doc.pdf");
            Assert.Equal(name, Utilities.UniqueFileName(name));
            Utilities.TryCreateFile(name);
            Utilities.TryCreateFile(Path.Combine(folder, "doc(2).pdf"));
            // doc.pdf and doc(2).pdf are taken, so the first free number is 3. A name that is not
            // yet taken is returned unchanged.
            Assert.Equal(Path.Combine(folder, "doc(3).pdf"), Utilities.UniqueFileName(name));
        }
        finally
        {
            Utilities.DeleteDirectory(folder);
        }
    }

    [Fact]
    public void StoredReleaseFoldersComeBackAsTheyWere()
    {
        string desktop = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
        string folder = Path.Combine(desktop, "My Scanned Documents");

        Assert.Equal("%Desktop%" + folder.Substring(desktop.Length), Utilities.ConvertRoot(true, folder));
        Assert.Equal(folder, Utilities.ConvertRoot(false, Utilities.ConvertRoot(true, folder)));
        // desktop+"2" is a sibling folder whose path merely begins with the desktop path, and it
        // is left as it is.
        Assert.Equal(desktop + "2", Utilities.ConvertRoot(desktop + "2", desktop, "%Desktop%"));
    }

    /// <summary>
    /// Supplies the form that the waiting dialogs are shown over, and answers every exception with
    /// OK.
    /// </summary>
    class MainFormOf : IMainForm
    {
        readonly Form form;
        public MainFormOf(Form form) { this.form = form; }
        public Form GetMainForm() => form;
        public DialogResult ShowException(object source, Exception e) => DialogResult.OK;
    }

    [Fact]
    public void AMarqueeDialogWithoutCancelOffersNoCancellation()
    {
        using (var form = new Form())
        using (var timer = new Timer { Interval = 10 })
        {
            form.Show();
            var tools = new EclipseToolsManager();
            tools.Initialize(new MainFormOf(form));
            var manager = new WaitingDialogManager();
            manager.Initialize(tools, LogManager.GetInstance());
            bool? buttonShown = null;
            bool cancelled = false;
            manager.MarqueeDialogRequestCancellation += (s, e) => cancelled = true;
            // Ticks on the UI thread while the marquee dialog is up. The first tick that finds it
            // visible records whether its cancel button shows, sends Escape as a key-down message
            // (0x100), then closes the dialog. The buttonShown check makes this happen only once.
            timer.Tick += (s, e) =>
            {
                var dialog = Application.OpenForms.OfType<WaitingMarqueeDialog>().FirstOrDefault(d => d.Visible);
                if (dialog == null || buttonShown != null) return;
                buttonShown = dialog.cancelButton.Visible;
                var escape = Message.Create(dialog.Handle, 0x100, (IntPtr)Keys.Escape, IntPtr.Zero);
                dialog.PreProcessMessage(ref escape);
                manager.CloseMarquee();
            };
            timer.Start();
            // The false argument asks for no cancellation: the cancel button should stay hidden,
            // and Escape must not raise MarqueeDialogRequestCancellation.
            manager.ShowMarqueeDialogExt("Wait", "Working", false);
            // Pumps messages until the tick has seen the dialog, giving up after ten seconds so
            // that a dialog that never appears fails the assert instead of hanging the run.
            for (DateTime end = DateTime.Now.AddSeconds(10); buttonShown == null && DateTime.Now < end; )
                Application.DoEvents();
            Assert.False(buttonShown);
            Assert.False(cancelled);
        }
    }

    [Fact]
    public void AStatusSetBeforeAToolsManagerIsMadeStaysSet()
    {
        // The status is static, so it is reset to None at the end, leaving other tests the
        // default.
        EclipseToolsManager.ApplicationInitStatus = InitStatus.Initializing;
        new EclipseToolsManager();
        Assert.Equal(InitStatus.Initializing, EclipseToolsManager.ApplicationInitStatus);
        EclipseToolsManager.ApplicationInitStatus = InitStatus.None;
    }

    [Fact]
    public void TheDefaultLayoutsCurrentImageViewerIsTheOneShown()
    {
        var viewers = new ViewersManager();
        // Initialized with null, so no ribbon form is attached.
        viewers.Initialize(null);
        viewers.WorkingMode = WorkingMode.KeyFromImage;
        Assert.Equal(ViewerID.SingleImage, viewers.GetCurrentImageViewerState().ViewerID);
    }

    [Fact]
    public void LoadingStatesThatLackAModeLeavesTheListWithoutDuplicates()
    {
        var saved = new List<ViewerState> { new ViewerState() };
        new ViewersManager().Load(WorkingMode.Normal, saved);
        // After Load adds the states the list lacks, each mode, state id and viewer combination
        // must occur only once.
        Assert.Equal(saved.Count, saved.Select(s => new { s.WorkingMode, s.WorkingModeStateID, s.ViewerID }).Distinct().Count());
    }

    [Fact]
    public void TheWorkingModeChangesWithoutARibbonForm()
    {
        var viewers = new ViewersManager();
        viewers.Initialize(null);
        viewers.SetCurrentWorkingMode(WorkingMode.Normal);
        Assert.Equal(WorkingMode.Normal, viewers.WorkingMode);
    }
}
