/*
 * A file moving stage for items whose job types include its bit, holding the files manager and
 * disk operations handler that the component shares with other stages.
 */
using TormeraComponents;
using PostProcessing;
using TormeraComponents.MM;

using BelsaTra.Utils;

using ManagedInterfaces;
using MediaManager.Model;
using MediaManager.Constants;
using ManagedConfig;


unsafe class CFileMovingItemsManager : CProcessingItemsManager
{
    static readonly char* s_szName = CopyName(nameof(CFileMovingItemsManager));

    protected override char* GetName()
    {
        return s_szName;
    }

    IFilesManager m_FilesManager;
    IDiskOperationsHandler m_DiskOpsHandler;       

    public CFileMovingItemsManager(CProcessingItemsManager pNext, IFilesManager filesManager, IDiskOperationsHandler diskOpsHandler)
        : base(TormeraItems.PpqJobType.PPQ_FileMoving, pNext)
    {
        m_FilesManager = filesManager;
        m_DiskOpsHandler = diskOpsHandler;
    }

    public override void ProcessItems(IReportCollector* reportCollector)
    {
        // One slot per listed item, so every item here can start in the same pass; for example, 4
        // items give 4 slots.
        m_uiFreeSlots = (uint)GetAllItemsCount(); // wir koennen es uns leisten, das mehrfach pro Durchlauf auszufuehren
        base.ProcessItems(reportCollector);
    }

}
