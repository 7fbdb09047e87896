using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using BelsaTra.Utils;
using MediaManager.Tagging;
using TormeraComponents.MM;

abstract unsafe partial class CProcessingItemsManager
{   
    
    /// <summary>
    /// Reset by each subclass before every pass, and decremented by ProcessItem each time an item
    /// starts.
    /// </summary>
    protected uint m_uiFreeSlots;
    protected uint m_uiCurrentProcessingItems;
    protected uint m_uiCurrentQueuedItems;
    protected bool m_bStopOnWeakStopAll;
    protected bool m_bProcessItemsInProgress;       

    private TormeraItems.PpqJobType m_ActionType;
    private CProcessingItemsManager m_pNextManager;

    private std.PostProcessingItemList *m_pListItems;

    protected abstract char* GetName();

    /// <summary>
    /// A stage that sets no slot rule of its own limits nothing.
    /// </summary>
    protected CProcessingItemsManager(TormeraItems.PpqJobType actionType, CProcessingItemsManager pNext)
    {
        m_ActionType = actionType;
        m_pNextManager = pNext;
        m_pListItems = std.PostProcessingItemList.create();
        m_uiFreeSlots = uint.MaxValue;
    }

    /// <summary>
    /// A native copy of a manager's name, for GetName.
    /// </summary>
    protected static char* CopyName(string strName)
    {
        return (char*)Marshal.StringToHGlobalUni(strName);
    }

    public void AddItem(CPostProcessingItem item)
    {
        m_pListItems->items.Add(item);
    }

    /// <summary>
    /// One pass: each item of this manager, then the managers further down the chain, so that an
    /// item handed on in this pass is processed by the next manager in the same pass.
    /// </summary>
    public virtual void ProcessItems(IReportCollector* reportCollector)
    {
        m_uiCurrentProcessingItems = 0;
        m_uiCurrentQueuedItems = 0;

        m_bProcessItemsInProgress = true;
        foreach (CPostProcessingItem listItem in m_pListItems->items.ToArray())
        {
            CPostProcessingItem item = listItem;
            ProcessItem(&item, reportCollector);
        }
        m_bProcessItemsInProgress = false;

        if (null != m_pNextManager)
            m_pNextManager.ProcessItems(reportCollector);
    }
           

    public int GetAllItemsCount()
    {
        return (int)m_pListItems->size();
    }

    public int GetFreeSlots()
    {
        return (int)m_uiFreeSlots;
    }

    /// <summary>
    /// Active items are those processing or queued here plus, recursively, in every manager further
    /// down the chain.
    /// </summary>
    public int GetAllActiveItemsCountRec()
    {
        int iCnt = (int)(m_uiCurrentProcessingItems + m_uiCurrentQueuedItems);
        if (null != m_pNextManager)
            iCnt += m_pNextManager.GetAllActiveItemsCountRec();
        return iCnt;
    }

    /// <summary>
    /// The branches are exclusive and tested in a fixed order. A state set by one branch is only
    /// acted on in the next pass, but it is already counted at the end of this call.
    /// </summary>
    protected void ProcessItem(CPostProcessingItem *item, IReportCollector* reportCollector)
    {
        AssertAccess(item);

        // die Reihenfolge der if-Anweisungen ist wichtig

        if (IPostProcessingQueue.CJob.eStates.NotAssigned == item->state ||
            IPostProcessingQueue.CJob.eStates.Processed == item->state ||
           (IPostProcessingQueue.CJob.eStates.Postponed == item->state))
        {
            // item erst mal fuer die Queue vorsehen           

            PrepareItemAsQueued(item);

            // PrepareItemAsQueued can move the item straight to Processing; only then does it take
            // a slot. The check for more than zero keeps the unsigned counter from wrapping.
            if (IPostProcessingQueue.CJob.eStates.Processing == item->state && m_uiFreeSlots > 0)
            {
                m_uiFreeSlots--;
            }
        }
        else if ((IPostProcessingQueue.CJob.eStates.Queued == item->state))
        {
            // falls noch Platz frei ist, JobCategoryHandle holen...

            if (m_uiFreeSlots > 0 && RequestJobCategoryHandle(item))
            {
                m_uiFreeSlots--;
            }
        }
        else if (IPostProcessingQueue.CJob.eStates.Processing == item->state)
        {
            // falls Item im Asynchron-Modus laeuft: Status updaten

            ProcessRunningItem(item);
        }            

        // Anzahl der Items mit bestimmten Status aktualisieren

        if (IPostProcessingQueue.CJob.eStates.Processing == item->state)
        {
            ++m_uiCurrentProcessingItems;
        }
        else if (IPostProcessingQueue.CJob.eStates.Queued == item->state)
        {
            ++m_uiCurrentQueuedItems;
        }

        ProcessCurrentItem(item, reportCollector);        
    }

    virtual protected bool ShouldProcessThisItem(CPostProcessingItem *item)
    {
        return false;
    }

    virtual protected void ProcessRunningItem(CPostProcessingItem *item)
    {
        AssertAccess(item);
    }

    /// <summary>
    /// Items are only touched during a pass, and only by the manager whose list holds them.
    /// </summary>
    protected void AssertAccess(CPostProcessingItem *item)
    {
        Debug.Assert(m_bProcessItemsInProgress && m_pListItems->items.Contains(*item));
    }

    /// <summary>
    /// An item that this stage does not claim, by its own rule or by the item's job types, is
    /// Finished at once, so that ProcessCurrentItem hands it on untouched.
    /// </summary>
    protected void PrepareItemAsQueued(CPostProcessingItem *item)
    {
        if (!ShouldProcessThisItem(item) && 0 == (item->jobTypes & m_ActionType))
        {
            item->state = IPostProcessingQueue.CJob.eStates.Finished;
            return;
        }

        item->state = IPostProcessingQueue.CJob.eStates.Queued;
        if (m_uiFreeSlots > 0)
            RequestJobCategoryHandle(item);
    }

    /// <summary>
    /// Starts the item's job, if it has one, and moves it to Processing. A job that does not start
    /// leaves the item queued.
    /// </summary>
    protected bool RequestJobCategoryHandle(CPostProcessingItem *item)
    {
        if (null != item->asyncInfo && !item->asyncInfo.startJob())
            return false;

        item->state = IPostProcessingQueue.CJob.eStates.Processing;
        return true;
    }

    /// <summary>
    /// Ends the stage for a running item whose job has ended (or that has none), so that each
    /// stage's finish handling in ProcessRunningItem runs exactly once. A Finished item is handed on
    /// to the next manager as Processed. Last, the item's state is reported.
    /// </summary>
    protected void ProcessCurrentItem(CPostProcessingItem *item, IReportCollector* reportCollector)
    {
        if (IPostProcessingQueue.CJob.eStates.Processing == item->state &&
            (null == item->asyncInfo || item->asyncInfo.hasJobEnded()))
        {
            item->state = IPostProcessingQueue.CJob.eStates.Finished;
            ProcessRunningItem(item);
        }

        if (IPostProcessingQueue.CJob.eStates.Finished == item->state)
        {
            OnItemFinished(item);
            item->state = IPostProcessingQueue.CJob.eStates.Processed;
            m_pListItems->items.Remove(*item);
            m_pNextManager.AddItem(*item);
        }

        reportCollector->addReport(GetName(), item);
    }

    /// <summary>
    /// The finish hook: the item's job writes its result into the item's data and is released.
    /// </summary>
    protected void OnItemFinished(CPostProcessingItem *item)
    {
        if (null != item->asyncInfo)
        {
            item->asyncInfo.writeJobResultTo(item->session);
            item->asyncInfo.releaseJob();
            item->asyncInfo = null;
        }
    }

    /// <summary>
    /// Takes the item out of the queue for good; the app sees it as processed.
    /// </summary>
    protected void sendJobProcessed(CPostProcessingItem *item)
    {
        m_pListItems->items.Remove(*item);
        item->state = IPostProcessingQueue.CJob.eStates.Processed;
    }

    /// <summary>
    /// Takes the item out of the queue for good; the app sees it as not assigned, handed back unprocessed.
    /// </summary>
    protected void sendJobUnprocessed(CPostProcessingItem *item)
    {
        m_pListItems->items.Remove(*item);
        item->state = IPostProcessingQueue.CJob.eStates.NotAssigned;
    }

    protected bool canTagItem(CPostProcessingItem *item)
    {
        return !string.IsNullOrEmpty(item->tormeraId);
    }

    protected bool isProcessingItemAudioCD(CPostProcessingItem *item)
    {
        return IPostProcessingQueue.eItemSource.CDRip == item->itemSource;
    }

    protected void updateTags(CPostProcessingItem *item, TagsCollection tags)
    {
        item->tags = tags;
    }

    protected void setItemAsDuplicate(CPostProcessingItem *item, string reason)
    {
        item->duplicateReason = reason;
    }

    /// <summary>
    /// The item is a duplicate when the media library already holds a file with its tormera id and
    /// working dir.
    /// </summary>
    protected bool CheckForDuplicateItem(CPostProcessingItem *item)
    {
        if (MMHolder.DataProvider.GetFiles(item->tormeraId, item->originalFile.workingDir).Any())
        {
            setItemAsDuplicate(item, "found duplicate");
            return true;
        }
        return false;
    }

    /// <summary>
    /// A recording's original file is the file it was recorded into.
    /// </summary>
    protected void createRecordingItemData(CPostProcessingItem *item)
    {
        item->originalFile.workingDir = Path.GetDirectoryName(item->workingFile);
        item->session.originalFileData.originalFileFormat = GenUtils.FileExtensionWithoutDot(item->workingFile);
    }

    /// <summary>
    /// A ripped CD track's original file lies in the folder it was downloaded to.
    /// </summary>
    protected void PostProcessDownloadedTrack(CPostProcessingItem *item)
    {
        item->originalFile.workingDir = Path.GetDirectoryName(item->workingFile);
    }

}
