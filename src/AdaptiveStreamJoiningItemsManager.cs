/// <summary>
/// Claims items whose session data is a capture item that needs an adaptive streaming join, and
/// gives each one a join job built over the joiner passed in. The base class starts that job when a
/// slot is free and polls it on every pass.
/// </summary>
unsafe class AdaptiveStreamJoiningItemsManager : CProcessingItemsManager
{
    static readonly char* s_szName = CopyName(nameof(AdaptiveStreamJoiningItemsManager));

    protected override char* GetName()
    {
        return s_szName;
    }

    ManagedInterfaces.IAdaptiveStreamingJoiner adaptiveStreamingJoiner;
    
    public AdaptiveStreamJoiningItemsManager(CProcessingItemsManager pNext, 
        ManagedInterfaces.IAdaptiveStreamingJoiner joiner)
        : base(TormeraItems.PpqJobType.PPQ_AdaptiveStreamingJoiner, pNext)
    {
        adaptiveStreamingJoiner = joiner;
    }

    public override void ProcessItems(IReportCollector* reportCollector)
    {
        // The count still holds the value left by the previous pass, because the base class resets
        // it only afterwards. For example, one join still running gives 0 slots, and none running
        // gives 1.
        m_uiFreeSlots = m_uiCurrentProcessingItems > 0 ? 0u : 1u;
        base.ProcessItems(reportCollector);
    }

    protected override bool ShouldProcessThisItem(CPostProcessingItem *item)
    {
        CaptureCore.CaptureCoreTormeraItemBase captureItem = null;

        if ((captureItem = item->session.sessionData as CaptureCore.CaptureCoreTormeraItemBase) != null)
        {
            if (captureItem.NeedsAdaptiveStreamingJoin)
            {
                item->asyncInfo = new TormeraComponents.AdaptiveStreamJoining_PPQJob(adaptiveStreamingJoiner, captureItem);
                item->state = IPostProcessingQueue.CJob.eStates.Processed;
                return true;
            }
        }
        return false;
    }
}
