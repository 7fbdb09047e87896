/*
 * A quality filter stage that claims only items whose job types include its bit. Because the slot
 * count is reset to ten on every pass, up to ten of these items can start in each pass.
 */
using ManagedConfig;

unsafe class CAutoRipQualityFilterManager : CProcessingItemsManager
{       
    static readonly char* s_szName = CopyName(nameof(CAutoRipQualityFilterManager));

    protected override char* GetName()
    {
        return s_szName;
    }

    public CAutoRipQualityFilterManager(CProcessingItemsManager pNext)
        : base(TormeraItems.PpqJobType.PPQ_AutoRipQuality, pNext)
    {
       
    }

    public override void ProcessItems(IReportCollector* reportCollector)
    {
        m_uiFreeSlots = 10; // wir koennen es uns leisten, das mehrfach pro Durchlauf auszufuehren
        base.ProcessItems(reportCollector);
    }  
}
