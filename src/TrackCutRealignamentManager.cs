/*
 * A realignment stage for items whose job types include its bit, letting one item start per pass.
 * When an item finishes, the autoripper's start and end markers for its tormera id are searched
 * for in its working file. The byte offsets found, or -1, are then passed back to the autoripper.
 */
using ManagedInterfaces;


unsafe class TrackCutRealignamentManager : CProcessingItemsManager
{
    static readonly char* s_szName = CopyName(nameof(TrackCutRealignamentManager));

    protected override char* GetName()
    {
        return s_szName;
    }

    protected IAutoRipper4TrackCutRealignmentManager m_autoRipper;

    public TrackCutRealignamentManager(CProcessingItemsManager pNext, IAutoRipper4TrackCutRealignmentManager ripper)
        : base(TormeraItems.PpqJobType.PPQ_RealignTrackCutterMove, pNext)
    {
        m_autoRipper = ripper;
    }

    public override void ProcessItems(IReportCollector* reportCollector)
    {
        m_uiFreeSlots = 1;
        base.ProcessItems(reportCollector);
    }

    /// <summary>
    /// When the stage finishes an item, the autoripper's two markers are looked for in the item's
    /// working file, and the autoripper gets their offsets.
    /// </summary>
    protected override void ProcessRunningItem(CPostProcessingItem *item)
    {
        base.ProcessRunningItem(item);
        // The search runs only on the finishing call, not on the polls while the item is still
        // running.
        if (IPostProcessingQueue.CJob.eStates.Finished == item->state)
        {
            string startMarker, endMarker;
            m_autoRipper.getTrackCutMarkers(item->tormeraId, out startMarker, out endMarker);
            using (TrackCutRealignamentTask task = new TrackCutRealignamentTask(item->workingFile, startMarker, endMarker))
            {
                task.Start();
                // Stop joins the thread, so the search is complete before the offsets are read.
                task.Stop();
                m_autoRipper.setTrackCutOffsets(item->tormeraId, task._startIndex, task._endIndex);
            }
        }
    }
}
