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
}
