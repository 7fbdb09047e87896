
unsafe class CFPUploadManager : CProcessingItemsManager
{
    static readonly char* s_szName = CopyName(nameof(CFPUploadManager));

    protected override char* GetName()
    {
        return s_szName;
    }

    IFingerprintManager* m_pFPManager;

    public CFPUploadManager(CProcessingItemsManager pNext, IFingerprintManager* pFPManager)
        : base(TormeraItems.PpqJobType.PPQ_FPUpload, pNext)
    {
        m_pFPManager = pFPManager;
    }

    /// <summary>
    /// One upload is started per pass; the fingerprint manager applies its own limits on top of
    /// this.
    /// </summary>
    public override void ProcessItems(IReportCollector* reportCollector)
    {
        // we can do it more than one time, since the FP-Manager will check for its own factors if there's enough
        m_uiFreeSlots = 1; 
        base.ProcessItems(reportCollector);
    }
}       
