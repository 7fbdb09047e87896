/*
 * Claims fake autorip items, setting their original file's folder and format from the working
 * file, and takes them off the list as not assigned when they finish. Other items pass on unless
 * their job types name this stage.
 */
using ManagedInterfaces;
using TormeraComponents.MM;
using ManagedConfig;
using TormeraItems;
using TormeraComponents;

unsafe class CRTRecordingItemsManager : CProcessingItemsManager
{
    static readonly char* s_szName = CopyName(nameof(CRTRecordingItemsManager));

    protected override char* GetName()
    {
        return s_szName;
    }

   
    public CRTRecordingItemsManager(CProcessingItemsManager pNext)
        : base(TormeraItems.PpqJobType.PPQ_RTRecording, pNext)
    {
    }

    protected override bool ShouldProcessThisItem(CPostProcessingItem *item)
    {
        // determine whether we process this item

        if (item->session.isFakeAutoripItem)
        {
            createRecordingItemData(item);
            return true;
        }
        return false;
    }

    protected override void ProcessRunningItem(CPostProcessingItem *item)
    {
        base.ProcessRunningItem(item);

        if (IPostProcessingQueue.CJob.eStates.Finished == item->state)
        {
            // The NotAssigned state keeps the base class from handing the item to the next stage.
            sendJobUnprocessed(item);
        }
    }
}
