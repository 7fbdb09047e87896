/*
 * The last stage, which claims every item. When an item finishes, a duplicate is returned
 * unprocessed; any other item has the session's listed duplicate files deleted and is removed as
 * processed. Both paths take the item off the list and change its state from Finished, so the base
 * hand-off, which would need a next manager, is skipped.
 */
using System.Collections.Generic;
using BelsaTra.Utils;
using ManagedConfig;
using ManagedInterfaces;
using TormeraComponents.MM;


unsafe partial class CProcessedItemsManager : CProcessingItemsManager
{
    static readonly char* s_szName = CopyName(nameof(CProcessedItemsManager));

    protected override char* GetName()
    {
        return s_szName;
    }

    IFeaturesValidator featuresValidator;
    IMoInterfaceForPPQ moInterfaceForPPQ;
    IJobSectionManager* m_pJobSectionManager;

    /// <summary>
    /// Cleared at the start of each pass, so autoripper items are deleted only in the pass that
    /// sets this flag.
    /// </summary>
    private bool m_bDeleteAutoItemsInCurrentIteration = false;

    Dictionary<string, int> mapWishlistUIDToSessionId;

    public CProcessedItemsManager(IMoInterfaceForPPQ moInterfaceForPPQ)
        : base(TormeraItems.PpqJobType.PPQ_Processed, null)
    {
        this.moInterfaceForPPQ = moInterfaceForPPQ;
    }

    /// <summary>
    /// The last stage takes every item.
    /// </summary>
    protected override bool ShouldProcessThisItem(CPostProcessingItem *item)
    {
        return true;
    }

    /// <summary>
    /// Duplicates, and autoripper items while this pass deletes them, go back unprocessed.
    /// </summary>
    bool CheckIfRunningItemMustBeDeleted(CPostProcessingItem *item)
    {
        return null != item->duplicateReason ||
            (m_bDeleteAutoItemsInCurrentIteration && IPostProcessingQueue.eItemSource.Autoripper == item->itemSource);
    }
          

    public override void ProcessItems(IReportCollector* reportCollector)
    {
        m_bDeleteAutoItemsInCurrentIteration = false;

        m_uiFreeSlots = (uint)GetAllItemsCount(); // wir koennen es uns leisten, das mehrfach pro Durchlauf auszufuehren
        base.ProcessItems(reportCollector);
    }

    protected override void ProcessRunningItem(CPostProcessingItem *item)
    {
        // This is checked on every call, so a duplicate leaves the queue even while its stage is
        // still running.
        if (CheckIfRunningItemMustBeDeleted(item))
        {
            sendJobUnprocessed(item);
        }
        else
        {
            AssertAccess(item);
            if (IPostProcessingQueue.CJob.eStates.Finished == item->state)
            {
                // got file
                List<int> filesToDelete = item->session.duplicateFilesToBeDeleted;
                // A null or empty list triggers no deletion.
                if (null != filesToDelete && filesToDelete.Count > 0)
                    moInterfaceForPPQ.deleteTormeraFiles(filesToDelete);

                // signalling the app that the finished job was released
                sendJobProcessed(item);
                // Called here because the base finish path, which releases the job, is not reached
                // once the state is Processed.
                OnItemFinished(item);
            }
        }
    }
}
