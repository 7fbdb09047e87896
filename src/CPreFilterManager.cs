/// <summary>
/// The first stage of the chain, which claims items whose job types include its bit, holds the
/// negative filter it is given, and lets one item start per pass.
/// </summary>
unsafe class CPreFilterManager : CProcessingItemsManager
{
    static readonly char* s_szName = CopyName(nameof(CPreFilterManager));

    protected override char* GetName()
    {
        return s_szName;
    }

    protected INegativeFilter *negativeFilter;
    public CPreFilterManager(CProcessingItemsManager pNext, INegativeFilter *filter)
        : base(TormeraItems.PpqJobType.PPQ_PreFilter, pNext)
    {
        negativeFilter = filter;
    }

    public override void ProcessItems(IReportCollector* reportCollector)
    {
        m_uiFreeSlots = 1;
        base.ProcessItems(reportCollector);
    }
}
