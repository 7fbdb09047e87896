using System.Collections.Generic;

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

}
