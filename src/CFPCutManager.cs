/*
 * A fingerprint cutting stage for items whose job types include its bit, with a limit on
 * concurrent cuts set at construction; the component passes the processor count as that limit.
 */
using TormeraComponents;
using BelsaTra.Utils;


unsafe class CFPCutManager : CProcessingItemsManager
{
    static readonly char* s_szName = CopyName(nameof(CFPCutManager));

    protected override char* GetName()
    {
        return s_szName;
    }

    IFingerprintManager* m_pFPManager;

    uint maxAllowedConcurrentFPCuttings;

    public CFPCutManager(CProcessingItemsManager pNext, IFingerprintManager* pFPManager, uint maxAllowedConcurrentFPCuttings)
        : base(TormeraItems.PpqJobType.PPQ_FPCut, pNext)
    {
        m_pFPManager = pFPManager;
        this.maxAllowedConcurrentFPCuttings = maxAllowedConcurrentFPCuttings;
    }

    public override void ProcessItems(IReportCollector* reportCollector)
    {
        if (maxAllowedConcurrentFPCuttings < m_uiCurrentProcessingItems)
        {
            m_uiFreeSlots = 0; 
        }
        else
        {
            // For example, a limit of 8 with 5 cuts running from the previous pass gives 3 new
            // starts.
            m_uiFreeSlots = maxAllowedConcurrentFPCuttings - m_uiCurrentProcessingItems;
        }            
        base.ProcessItems(reportCollector);
    }
}
