/// <summary>
/// A tagging stage for items whose job types include the auto-tagging bit, the same bit the movie
/// tagging stage uses. It holds a lyrics autotagger made from the kernel's features at construction
/// and lets one item start per pass.
/// </summary>
unsafe class CAutoTaggingItemsManager : CProcessingItemsManager
{
    static readonly char* s_szName = CopyName(nameof(CAutoTaggingItemsManager));

    protected override char* GetName()
    {
        return s_szName;
    }

    TormeraComponents.ILyricsAutotagger lyricsAutotagger;

    public CAutoTaggingItemsManager(CProcessingItemsManager pNext)
        : base(TormeraItems.PpqJobType.PPQ_AutoTagging, pNext)
    {
        m_bStopOnWeakStopAll = true;

        lyricsAutotagger = TormeraComponents.TormeraKernelBase.Features.createLyricsAutotagger();
    }

    public override void ProcessItems(IReportCollector* reportCollector)
    {
        m_uiFreeSlots = 1; // wir koennen es uns leisten, das mehrfach pro Durchlauf auszufuehren
        base.ProcessItems(reportCollector);
    }

}
