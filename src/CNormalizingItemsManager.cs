unsafe class CNormalizingItemsManager : CProcessingItemsManager
{
    static readonly char* s_szName = CopyName(nameof(CNormalizingItemsManager));

    protected override char* GetName()
    {
        return s_szName;
    }

     public CNormalizingItemsManager(CProcessingItemsManager pNext)
        : base(TormeraItems.PpqJobType.PPQ_Normalizing, pNext)
    {
    }

    /// <summary>
    /// Normalizing shares the encoder limit. Free slots are the limit minus running jobs, clamped
    /// at zero so the unsigned value cannot wrap.
    /// </summary>
    public override void ProcessItems(IReportCollector* reportCollector)
    {
        uint maxParallelEncodings = Module1.getKernelController()->getMaxParallelEncodings();

        // check, if more encoders are running than set by current settings
        // in this case, set free slots to 0
        if (maxParallelEncodings < m_uiCurrentProcessingItems)
        {
            m_uiFreeSlots = 0;
        }
        else
        {
            m_uiFreeSlots = maxParallelEncodings - m_uiCurrentProcessingItems;
        }

        base.ProcessItems(reportCollector);
    }
}
