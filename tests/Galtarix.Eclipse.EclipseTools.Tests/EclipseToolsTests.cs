/*
 * Tests the tools' shared managers and helpers: undo and redo, themes, saved settings and roles,
 * image viewers, shortcut keys and incremental names. Undo and redo run through Step, a named
 * action that may be hidden, and Actor, which keeps a list of done step names and a log of every
 * undo and redo. UndoRedoManager, ThemesManager, EclipseViewersManager and ShortcutKeysManager are
 * all fetched through GetInstance, so the undo tests clear their manager first to drop any earlier
 * test's actions.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using Galtarix.Eclipse.EclipseTools;
using Galtarix.Eclipse.EclipseTools.ShortcutKey;
using Galtarix.Eclipse.Tools;
using Xunit;

public class UndoRedoTests
{
    class Step : CompleteUndoableAction
    {
        public readonly string Name;
        /// <summary>
        /// The hidden flag goes to the base class; the description is just the name, which is what
        /// ActionsUndone reports.
        /// </summary>
        public Step(string name, bool hidden) : base(new EclipseViewerState(), hidden) { Name = name; }
        protected override string CreateDescription() { return Name; }
    }

    // Keeps a list as the program's managers keep their document: a step is undone in StartUndo, redone in EndRedo.
    class Actor : IUndoableManager
    {
        public readonly List<string> Done = new List<string>();
        public readonly List<string> Log = new List<string>();
        /// <summary>
        /// An undo takes effect at StartUndo and a redo at EndRedo; the other four calls do
        /// nothing.
        /// </summary>
        public void StartUndo(CompleteUndoableAction action) { Done.Remove(((Step)action).Name); Log.Add("undo " + ((Step)action).Name); }
        public void EndUndo(UndoableAction action) { }
        public void StartRedo(UndoableAction action) { }
        public void EndRedo(CompleteUndoableAction action) { Done.Add(((Step)action).Name); Log.Add("redo " + ((Step)action).Name); }
        public void StartCleanup(CompleteUndoableAction action, bool done) { }
        public void EndCleanup(UndoableAction action, bool done) { }
    }

    [Fact]
    public void RecordedActionIsUndoneAndRedone()
    {
        var manager = UndoRedoManager.GetInstance();
        // Cleared first, because the single manager may still hold another test's actions.
        manager.Clear();
        var actor = new Actor();
        // The step is marked done before it is added, just as a real action would already have
        // happened.
        actor.Done.Add("rotate");
        manager.Add(actor, new Step("rotate", false));
        var undone = new List<string>();
        EventHandler<UndoRedoManager.ActionsEventArgs> handler = (s, e) => undone.AddRange(e.Actions);
        manager.ActionsUndone += handler;

        // Undo(1) undoes one action; with only one recorded, nothing is left to undo.
        manager.Undo(1);
        Assert.Empty(actor.Done);
        Assert.Equal(new[] { "rotate" }, undone);
        Assert.False(manager.IsUndoable);
        manager.Redo(1);
        Assert.Equal(new[] { "rotate" }, actor.Done);
        Assert.False(manager.IsRedoable);
        // Removed so the shared manager holds no handler after the test.
        manager.ActionsUndone -= handler;
    }

    [Fact]
    public void HiddenActionsAreUndoneLastFirstAndRedoneInOrder()
    {
        var manager = UndoRedoManager.GetInstance();
        manager.Clear();
        var actor = new Actor();
        manager.Add(actor, new Step("scan", false));
        // Hidden steps added after scan go with it: one Undo(1) takes back all three, latest
        // first, and one Redo(1) brings all three back in the order they were added.
        manager.Add(actor, new Step("select 1", true));
        manager.Add(actor, new Step("select 2", true));

        manager.Undo(1);
        manager.Redo(1);

        Assert.Equal(new[] { "undo select 2", "undo select 1", "undo scan", "redo scan", "redo select 1", "redo select 2" }, actor.Log);
    }

    [Fact]
    public void UndoWhileAnActionIsOpenIsRefused()
    {
        var manager = UndoRedoManager.GetInstance();
        manager.Clear();
        var actor = new Actor();
        // Opens an action with no state yet; it stays pending until EndAction is called with the
        // same id.
        Guid id = manager.StartAction(actor, null);

        // Undo while the action is pending throws PendingActionException, which carries a message.
        var ex = Assert.Throws<PendingActionException>(() => manager.Undo(1));
        Assert.False(string.IsNullOrEmpty(ex.Message));
        // Closing with the returned id and a step records the action, which makes it undoable.
        manager.EndAction(id, actor, new Step("merge", false));
        Assert.True(manager.IsUndoable);
    }
}

public class ThemeTests
{
    [Fact]
    public void LoadThemeSwitchesTheCurrentThemeAndTheSkin()
    {
        var themes = ThemesManager.GetInstance();
        Assert.Contains("Black", themes.ThemesList);

        // Sets both the current theme and the DevExpress skin to Black.
        themes.LoadTheme("Black");

        Assert.Equal("Black", themes.CurrentTheme.Name);
        Assert.Equal("Black", UserLookAndFeel.Default.SkinName);
    }

    [Fact]
    public void EditedColoursReachTheThemeAsThemeRoleOrOwnColour()
    {
        var themes = ThemesManager.GetInstance();
        var properties = new LookAndFeelProperties();
        properties.LassoColor = new EclipseColor(Color.Red);
        properties.SelectionColor = new EclipseColor(DevExColors.Highlight);
        // Initialize takes null for its first three arguments here; the colours come from
        // properties.
        themes.Initialize(null, null, null, new ThemeSettings(), new LookAndFeelControl(), properties);

        themes.UpdateCurrentTheme();

        // Compared by ARGB, because Color equality also compares how the colour was created, not
        // only its value.
        Assert.Equal(Color.Red.ToArgb(), themes.CurrentTheme.LassoColor.ToArgb());
        // A colour chosen as a theme role, DevExColors.Highlight, becomes the system Highlight
        // colour rather than a fixed value.
        Assert.Equal(SystemColors.Highlight, themes.CurrentTheme.SelectionColor);
    }
}

public class SettingsTests
{
    [Fact]
    public void SettingIsKeptAcrossARestart()
    {
        string dir = Path.Combine(Path.GetTempPath(), "eclipsetools-" + Guid.NewGuid());
        Directory.CreateDirectory(dir);
        // Each call builds a new instance from the same folders, as a restart would.
        Func<AppSettingsManager> start = () => AppSettingsManager.CreateInstance("user", dir, dir, dir, dir, dir,
            Path.Combine(dir, "Roles"), dir, dir, RoleType.Standalone, "Blue", Path.Combine(dir, "Scripts"));

        var settings = start();
        settings.LastJobUsed = "Invoices";
        settings.SaveSettings();
        // Cleared in memory only, after the save, so the new instance must read Invoices from
        // disk.
        settings.LastJobUsed = "";

        Assert.Equal("Invoices", start().LastJobUsed);
        // Starting up also writes the standalone role file under Roles.
        Assert.True(File.Exists(Path.Combine(dir, "Roles", AppRole.c_StandaloneRoleFile)));
        Directory.Delete(dir, true);
    }

    [Fact]
    public void RoleHidesItemsOnlyInItsOwnView()
    {
        var role = AppRole.CreateDefaultAppRole(RoleType.Scanner);
        string scan = EclipseRibbonItemID.barButtonItemScanAll.ToString();

        Assert.True(role.GetVisible(scan));
        // The Scanner role shows the scan-all button but hides the rescan tab.
        Assert.False(role.GetVisible(EclipseRibbonTabID.tabRescan.ToString()));
        role.SetRibbonItemIDValue(scan, false);
        Assert.False(role.GetVisible(scan));
        // With ShowAllItems set, the item reads as shown even though it was set hidden.
        role.ShowAllItems = true;
        Assert.True(role.GetRibbonItemIDValue(scan));
    }
}

public class ViewersAndKeysTests
{
    [Fact]
    public void KeyFromImageShowsTheSingleImageAndNormalModeGetsItsThumbnailsBack()
    {
        var viewers = EclipseViewersManager.GetInstance();
        viewers.Load(EclipseWorkingMode.Normal, null);
        viewers.SetCurrentWorkingMode(EclipseWorkingMode.Normal);
        viewers.SetCurrentImageViewer(EclipseImageViewerID.CompactBatchThumbnail);

        viewers.SetCurrentWorkingMode(EclipseWorkingMode.KeyFromImage);
        // KeyFromImage switches to the single image viewer, and returning to normal mode brings
        // back the thumbnails chosen before.
        Assert.Equal(EclipseImageViewerID.SingleImage, viewers.CurrentImageViewerID);
        viewers.SetCurrentWorkingMode(EclipseWorkingMode.Normal);
        Assert.Equal(EclipseImageViewerID.CompactBatchThumbnail, viewers.CurrentImageViewerID);

        var saved = new List<EclipseViewerState>();
        // Save and then Load restore the same viewer.
        viewers.Save(saved);
        viewers.Load(EclipseWorkingMode.Normal, saved);
        Assert.Equal(EclipseImageViewerID.CompactBatchThumbnail, viewers.CurrentImageViewerID);
    }

    [Fact]
    public void PressedKeyFindsItsActionAndTooltipsShowTheKeys()
    {
        var keys = ShortcutKeysManager.GetInstance();
        keys.Initialize(true);
        EclipseKeysAction action;

        // F1 is Help in the main form; F12 has no action there.
        Assert.True(keys.TryGetKeysAction(EclipseKeysActionScope.MainForm, out action, new EclipseKeysPair(Keys.F1, Keys.None)));
        Assert.Equal(EclipseKeysAction.Help, action);
        Assert.False(keys.TryGetKeysAction(EclipseKeysActionScope.MainForm, out action, new EclipseKeysPair(Keys.F12, Keys.None)));
        // The tooltip text has a leading space and brackets; here it shows Ctrl+C for copying in
        // the batch explorer.
        Assert.Equal(" (Ctrl+C)", keys.GetStringShortcutKeysWithBrackets(EclipseKeysActionScope.BatchExplorer, EclipseKeysAction.EditCopy, EclipseKeysAction.None));
    }

    [Fact]
    public void BatchNameCountsUpKeepingItsDigitsAndSortsByNumber()
    {
        var name = new IncrementalName("Batch0099");
        // Increasing Batch0099 carries into the next digit and keeps the width, giving Batch0100.
        name.Increase();

        Assert.Equal("Batch0100", name.FullName);
        // Names compare by number and ignore case, so PC2 sorts before pc10, where plain string
        // order would put pc10 first.
        Assert.True(new IncrementalName("PC2").CompareTo(new IncrementalName("pc10")) < 0);
        // con.txt is refused because CON is a reserved device name on Windows.
        Assert.Throws<Galtarix.Eclipse.CommonException.EclipseCommonException>(() => EclipseUtilities.ValidateFileName("con.txt"));
    }
}
