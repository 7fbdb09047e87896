/*
 * Drives whole runs of the component through the test Host and checks, from the reports of each
 * pass, how the stages let items through. It covers slot limits, one adaptive-stream join at a
 * time, fake autorip items, duplicate filtering and the deleting of duplicate files. Each test
 * builds its own Host and runs passes until no item is active.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using CaptureCore;
using ManagedConfig;
using MediaManager.Constants;
using MediaManager.Model;
using TormeraComponents.MM;
using Xunit;
using static TormeraItems.PpqJobType;
using eStates = IPostProcessingQueue.CJob.eStates;
using eItemSource = IPostProcessingQueue.eItemSource;

public class ChainTests
{
    /// <summary>
    /// PostProcessingConfig.Instance is shared by all tests, so each test starts from these values;
    /// the duplicate test turns its two flags on afterwards.
    /// </summary>
    public ChainTests()
    {
        PostProcessingConfig.Instance.KeepOneBestVersion = false;
        PostProcessingConfig.Instance.FilterTheNewCopiesOfReviewed = false;
        PostProcessingConfig.Instance.MaxDownloadLimit = 1;
    }

    [Fact]
    public void SlotLimitsLetOneDownloadAndOneEncodingThroughAPass()
    {
        Host host = new Host(1);
        host.Add("a", PPQ_Encoding);
        host.Add("b", PPQ_Encoding);
        CPostProcessingItem c = host.Add("c", PPQ_Download);
        CPostProcessingItem d = host.Add("d", PPQ_Download);
        // Only the CD rip d is expected to get originalFile.workingDir, the directory of its
        // working file "/media/d.mp3".
        d.itemSource = eItemSource.CDRip;

        host.RunUntilDone();

        foreach (var (stage, items) in new[] { ("CEncodingItemsManager", "ab"), ("CDownloadingItemsManager", "cd") })
        {
            // For each stage, its two items must finish in two different passes, which is what a
            // limit of one per pass gives.
            var left = host.reports.Where(r => r.stage == stage && items.Contains(r.item) && r.state == eStates.Processed);
            Assert.Equal(2, left.Select(r => r.pass).Distinct().Count());
        }
        Assert.Equal(4, host.reports.Count(r => r.stage == "CProcessedItemsManager" && r.state == eStates.Processed));
        // The format is the working file's extension without the dot: "/media/c.mp3" gives "mp3".
        Assert.Equal("mp3", c.session.originalFileData.originalFileFormat);
        Assert.Null(c.originalFile.workingDir);
        Assert.Equal("/media", d.originalFile.workingDir);
    }

    [Fact]
    public void AdaptiveStreamJoinsRunOneAtATime()
    {
        Host host = new Host(1);
        CaptureCoreTormeraItemBase captureA = new CaptureCoreTormeraItemBase { NeedsAdaptiveStreamingJoin = true };
        CaptureCoreTormeraItemBase captureB = new CaptureCoreTormeraItemBase { NeedsAdaptiveStreamingJoin = true };
        CPostProcessingItem a = host.Add("a", 0);
        CPostProcessingItem b = host.Add("b", 0);
        a.session.sessionData = captureA;
        b.session.sessionData = captureB;

        host.Pass();
        host.Pass();
        // a's join has started while b still waits in the queue, as only one join runs at a time.
        Assert.Equal(eStates.Processing, a.state);
        Assert.Equal(eStates.Queued, b.state);

        // the host's join of a is done
        captureA.NeedsAdaptiveStreamingJoin = false;
        // Clearing the flag makes a's join job report that it has ended; each try runs another
        // pass until b's join starts.
        Assert.True(SpinWait.SpinUntil(() => host.Pass() > 0 && eStates.Processing == b.state, 5000));
        Assert.True(host.Reported("CProcessedItemsManager", "a", eStates.Processed));

        captureB.NeedsAdaptiveStreamingJoin = false;
        host.RunUntilDone();
        Assert.True(host.Reported("CProcessedItemsManager", "b", eStates.Processed));
    }

    [Fact]
    public void RTRecordingHandsFakeAutoripItemsBackUnprocessed()
    {
        Host host = new Host(1);
        CPostProcessingItem item = host.Add("rec", PPQ_Encoding);
        item.session.isFakeAutoripItem = true;

        host.RunUntilDone();

        // The fake autorip item comes back NotAssigned from the RT recording stage and reaches no
        // later stage, although it asked for encoding.
        Assert.True(host.Reported("CRTRecordingItemsManager", "rec", eStates.NotAssigned));
        Assert.DoesNotContain(host.reports, r => r.stage != "CPreFilterManager" && r.stage != "CRTRecordingItemsManager");
    }

    [Fact]
    public void DuplicatesGoBackUnprocessedAtTheLastStage()
    {
        PostProcessingConfig.Instance.KeepOneBestVersion = true;
        PostProcessingConfig.Instance.FilterTheNewCopiesOfReviewed = true;
        MediaLibrary library = new MediaLibrary();
        library.Files.Add(new MediaFile { TormeraId = "rev", WorkingDir = "d", IsReviewed = true, MediaType = MediaTypes.File });
        library.Files.Add(new MediaFile { TormeraId = "auto", WorkingDir = "d", MediaType = MediaTypes.File });
        // GetFiles matches both the tormera id and the working dir, which is why every item below
        // gets working dir "d".
        MMHolder.DataProvider = library;
        Host host = new Host(1);
        CPostProcessingItem[] items =
        {
            host.Add("rev", 0),   // a reviewed copy exists
            host.Add("rev", 0),   // a CD rip, but the reviewed copy is no CD
            host.Add("auto", 0),  // an autoripper item, and a copy exists
            host.Add("auto", 0),  // not from the autoripper, and the copy is not reviewed
        };
        items[1].itemSource = eItemSource.CDRip;
        items[2].itemSource = eItemSource.Autoripper;
        foreach (CPostProcessingItem item in items)
            item.originalFile.workingDir = "d";

        host.RunUntilDone();

        var last = host.reports.Where(r => r.stage == "CProcessedItemsManager").Select(r => (r.item, r.state));
        // The expected reports run in add order. The new copy of a reviewed file and the
        // autoripper item with a copy are handed back NotAssigned. The CD rip, whose reviewed copy
        // is of type File rather than CD24, is processed, and so is the item whose copy is not
        // reviewed.
        Assert.Equal(new[] { ("rev", eStates.NotAssigned), ("rev", eStates.Processed), ("auto", eStates.NotAssigned), ("auto", eStates.Processed) }, last);
    }

    [Fact]
    public void LastStageDeletesDuplicateFilesThroughTheHost()
    {
        Host host = new Host(1);
        // The ids 7 and 9 should reach the host's deleteTormeraFiles, which Host records in
        // deletedFiles.
        host.Add("a", 0).session.duplicateFilesToBeDeleted = new List<int> { 7, 9 };

        host.RunUntilDone();

        Assert.Equal(new[] { 7, 9 }, host.deletedFiles);
        Assert.True(host.Reported("CProcessedItemsManager", "a", eStates.Processed));
    }
}
