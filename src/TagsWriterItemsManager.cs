using PostProcessing;
using BelsaTra.Utils;
using MediaManager.Model;

unsafe class TagsWriterItemsManager : CProcessingItemsManager
{   
    static readonly char* s_szName = CopyName(nameof(TagsWriterItemsManager));

    protected override char* GetName()
    {
        return s_szName;
    }

    IDiskOperationsHandler m_DiskOpsHandler;    

    public TagsWriterItemsManager(CProcessingItemsManager pNext
        , IDiskOperationsHandler diskOpsHandler)
        : base(TormeraItems.PpqJobType.PPQ_TagsWriter, pNext)
    {
        m_DiskOpsHandler = diskOpsHandler;
    }

    public override void ProcessItems(IReportCollector* reportCollector)
    {
        // All items may be written in one pass.
        m_uiFreeSlots = (uint)GetAllItemsCount(); // wir koennen es uns leisten, das mehrfach pro Durchlauf auszufuehren
        base.ProcessItems(reportCollector);
    }       

    /// <summary>
    /// Claims each item that can be tagged and has tags, with the job that writes them into its file.
    /// </summary>
    protected override bool ShouldProcessThisItem(CPostProcessingItem *item)
    {
        if (canTagItem(item) && null != item->tags)
        {
            item->asyncInfo = new WriteTagsJob(m_DiskOpsHandler, item);
            return true;
        }
        return false;
    }
}
