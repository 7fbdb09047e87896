/*
 * A download stage for items whose job types include its bit. It keeps running downloads within
 * the configured maximum, and when a download finishes it stores the working file's extension as
 * the original format, also setting the working dir for CD rips.
 */
using System;
using ManagedConfig;

unsafe class CDownloadingItemsManager : CProcessingItemsManager
{   
    static readonly char* s_szName = CopyName(nameof(CDownloadingItemsManager));

    protected override char* GetName()
    {
        return s_szName;
    }

    public CDownloadingItemsManager(CProcessingItemsManager pNext)
        : base(TormeraItems.PpqJobType.PPQ_Download, pNext)
    {
        m_bStopOnWeakStopAll = true;
    }

    public override void ProcessItems(IReportCollector* reportCollector)
    {
        m_uiFreeSlots = 0;
        uint dlLimit = (uint)PostProcessingConfig.Instance.MaxDownloadLimit;
        if (dlLimit > m_uiCurrentProcessingItems)
        {
            // For example, a limit of 3 with 1 download left running by the previous pass gives 2;
            // at or above the limit, the value stays 0.
            m_uiFreeSlots = dlLimit - m_uiCurrentProcessingItems;
        }

        base.ProcessItems(reportCollector);
    }

    protected override void ProcessRunningItem(CPostProcessingItem* item)
    {
        AssertAccess(item);
        if (IPostProcessingQueue.CJob.eStates.Finished == item->state)
        {
            String strExt = BelsaTra.Utils.GenUtils.FileExtensionWithoutDot(new String(item->workingFile));
            item->session.originalFileData.originalFileFormat = strExt;

            if (IPostProcessingQueue.eItemSource.CDRip == item->itemSource)
                PostProcessDownloadedTrack(item);
        }
    }
}
