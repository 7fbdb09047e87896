/// <summary>
/// Claims only items whose job types include the autorip duplicates filter bit, the same bit the
/// autorip duplicates stage uses, and lets one of them start per pass.
/// </summary>
unsafe class WishedItemsDuplicatesFilterManager : CProcessingItemsManager
{
    static readonly char* s_szName = CopyName(nameof(WishedItemsDuplicatesFilterManager));

    protected override char* GetName()
    {
        return s_szName;
    }

          
    public WishedItemsDuplicatesFilterManager(CProcessingItemsManager pNext)
        : base(TormeraItems.PpqJobType.PPQ_AutoripDuplicatesFilter, pNext)
    {
        
    }

    public override void ProcessItems(IReportCollector* reportCollector)
    {
        m_uiFreeSlots = 1;
        base.ProcessItems(reportCollector);
    }

   
}
