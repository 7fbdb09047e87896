using TormeraComponents;
using BelsaTra.Utils;
using TormeraError;


unsafe class CFPCutManager : CProcessingItemsManager
{
    IFingerprintManager* m_pFPManager;

    uint maxAllowedConcurrentFPCuttings;

    /// <summary>
    /// No free slots when the running cuts already exceed the limit, which avoids unsigned
    /// wraparound. For example, a limit of 4 with 1 running gives 3.
    /// </summary>
    public override void ProcessItems(IReportCollector* reportCollector)
    {
        if (maxAllowedConcurrentFPCuttings < m_uiCurrentProcessingItems)
        {
            m_uiFreeSlots = 0; 
        }
        else
        {
            m_uiFreeSlots = maxAllowedConcurrentFPCuttings - m_uiCurrentProcessingItems;
        }            
        base.ProcessItems(reportCollector);
    }
}
