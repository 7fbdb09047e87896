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
        // One realignment per pass.
        m_uiFreeSlots = 1;
        base.ProcessItems(reportCollector);
    }
}
