/// <summary>
/// An encoding stage for items whose job types include its bit, holding the encoder factory it is
/// given. New encodings start only while the kernel's parallel limit is not reached.
/// </summary>
unsafe class CEncodingItemsManager : CProcessingItemsManager
{
    static readonly char* s_szName = CopyName(nameof(CEncodingItemsManager));

    protected override char* GetName()
    {
        return s_szName;
    }

    IEncoderFactory *m_pEncoderFactory;

    public CEncodingItemsManager(CProcessingItemsManager pNext, IEncoderFactory *pEncoderFactory)
        : base(TormeraItems.PpqJobType.PPQ_Encoding, pNext)
    {
        m_pEncoderFactory = pEncoderFactory;
    }

    public override void ProcessItems(IReportCollector* reportCollector)
    {

        uint maxParallelEncodings = Module1.getKernelController()->getMaxParallelEncodings();

        // check, if more encoders are running than set by current settings
        // in this case, set free slots to 0
        if (maxParallelEncodings < m_uiCurrentProcessingItems)
            maxParallelEncodings = m_uiCurrentProcessingItems;

        // For example, a limit of 4 with 1 running gives 3, while a limit of 2 with 3 running was
        // raised to 3 and so gives 0 rather than an underflow.
        m_uiFreeSlots = maxParallelEncodings - m_uiCurrentProcessingItems;

        base.ProcessItems(reportCollector);
    }
}
