using BelsaTra.Utils;
using MediaManager.Model;

unsafe class TagsWriterItemsManager : CProcessingItemsManager
{   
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
