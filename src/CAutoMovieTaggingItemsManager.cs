/// <summary>
/// A movie tagging stage for items whose job types include the auto-tagging bit, holding the tag
/// worker it is given.
/// </summary>
unsafe class CAutoMovieTaggingItemsManager : CProcessingItemsManager
{
    static readonly char* s_szName = CopyName(nameof(CAutoMovieTaggingItemsManager));

    protected override char* GetName()
    {
        return s_szName;
    }

    CPPAutoMovieTagWorker* m_AutoTaggerWorker;
   
    public CAutoMovieTaggingItemsManager(CProcessingItemsManager pNext, CPPAutoMovieTagWorker* autoTaggerWorker)
        :base(TormeraItems.PpqJobType.PPQ_AutoTagging, pNext)
    {
        m_AutoTaggerWorker = autoTaggerWorker;
        m_bStopOnWeakStopAll = true;
    }

    public override void ProcessItems(IReportCollector* reportCollector)
    {        
        // Set anew on each pass, so items still running do not lower it: one new item may start
        // per pass.
        m_uiFreeSlots = 1;
        base.ProcessItems(reportCollector);
    }       
}
