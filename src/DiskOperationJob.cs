/*
 * A job that wraps one operation on the disk operations handler: startJob adds the operation on
 * its first call and resumes it on later calls, stopJob suspends it, hasJobEnded polls it, and
 * releaseJob deletes it. An id of 0 means there is no operation. The base addDiskOperation returns
 * 0, so without an override startJob fails and the item stays queued.
 */
using BelsaTra.Utils;
using TormeraComponents;
using MediaManager.Tagging;
using MediaManager.Constants;
using TormeraComponents.MM;
using PostProcessing;

internal unsafe partial class DiskOperationJob : PPQJob
{
    protected IDiskOperationsHandler diskOpsHandler;
    protected string filePath;
    protected string tormeraId;

    protected TagsCollection m_Tags;

    
    JobStateType jobState;
    uint opId = 0;

    public DiskOperationJob(IDiskOperationsHandler handler, CPostProcessingItem* item)
    {
        diskOpsHandler = handler;
        filePath = item->workingFile;
        tormeraId = item->tormeraId;
        m_Tags = item->tags;
    }

    /// <summary>
    /// The job has ended when the handler has carried out its operation.
    /// </summary>
    override public bool hasJobEnded()
    {
        // False while the job is paused or has failed, so a suspended operation never counts as
        // ended.
        return JobStateType.Processing == jobState && !diskOpsHandler.IsOperationPending(opId);
    }
    
    override public void writeJobResultTo(TormeraItems.TormeraItemData itemData)
    {
        //Nothing to do
    }

    override public bool startJob()
    {
        if (opId == 0)
        {
            opId = addDiskOperation();
        }
        else
        {
            diskOpsHandler.ResumeOperation(opId);
        }

        if (0 != opId)
        {
            jobState = JobStateType.Processing;
            return true;
        }
        else
        {
            jobState = JobStateType.Failed;
            return false;
        }
    }

    override public bool stopJob()
    {
        if (0 != opId)
        {
            diskOpsHandler.SuspendOperation(opId);
        }

        jobState = JobStateType.Paused;
        return true;
    }

    override public void releaseJob()
    {
        if (0 != opId)
        {
            diskOpsHandler.DeleteOperation(opId);
            // Reset so that a later startJob adds a new operation instead of resuming a deleted
            // one.
            opId = 0;
        }
    }



    virtual protected uint addDiskOperation()
    {
        return 0;
    }

}
