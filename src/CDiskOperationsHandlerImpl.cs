/*
 * Runs disk operations on a native handler thread. Each Action given to AddOperation is queued
 * there and gets an id, which the caller then uses to poll, suspend, resume or delete that
 * operation. The thread is owned through a natively allocated holder created in the constructor,
 * and the holder is released once, by Dispose or by the finalizer.
 */
using System;
using System.Runtime.InteropServices;
using PostProcessing;
using TormeraComponents;
using TormeraComponents.MM;
using BelsaTra.Utils;
using TormeraItems;
using MediaManager.Model;
using MediaManager.Constants;


//
// handle disk operations 
//
unsafe class CDiskOperationsHandlerImpl : IDiskOperationsHandler, IDisposable
{
    // the working folder of the files manager object
    protected string m_strWorkingFolder;

    // the pre post buffers folder
    protected string m_strPrePostBuffersFolder;

    /// <summary>
    /// This is null after cleanup, and every operation method dereferences it, so none of them may
    /// be called after disposal.
    /// </summary>
    private boost.DiskOperationHandlerThreadPtr* pHandlerThreadDataPtr;

    public CDiskOperationsHandlerImpl()
    {
        pHandlerThreadDataPtr = (boost.DiskOperationHandlerThreadPtr*)NativeMemory.Alloc((nuint)sizeof(boost.DiskOperationHandlerThreadPtr));
        *pHandlerThreadDataPtr = new boost.DiskOperationHandlerThreadPtr(DiskOperationHandlerThread.create());
    }

    public uint AddOperation(Action operation)
    {
        // Returns the id that the thread assigns; the other methods here take that id.
        return handlerThreadData()->addOperation(operation);
    }

    public bool IsOperationPending(uint opId)
    {
        return handlerThreadData()->isOperationPending(opId);
    }

    public void SuspendOperation(uint opId)
    {
        handlerThreadData()->setSuspended(opId, true);
    }

    public void ResumeOperation(uint opId)
    {
        handlerThreadData()->setSuspended(opId, false);
    }

    public void DeleteOperation(uint opId)
    {
        handlerThreadData()->deleteOperation(opId);
    }

    ~CDiskOperationsHandlerImpl()
    {
        Dispose(false);
    }

    void cleanup()
    {
        cleanupUnmanaged();
    }

    unsafe void cleanupUnmanaged()
    {
        boost.DiskOperationHandlerThreadPtr* pHandlerThreadData = pHandlerThreadDataPtr;
        // Cleared before the release, so a second cleanup finds null and does nothing.
        pHandlerThreadDataPtr = null;

        if (pHandlerThreadData != null)
        {
            pHandlerThreadData->release();
            Module1.delete(pHandlerThreadData, (ulong)sizeof(boost.DiskOperationHandlerThreadPtr));
        }
    }

    unsafe DiskOperationHandlerThread* handlerThreadData()
    {
        return pHandlerThreadDataPtr->get();
    }

    protected virtual void Dispose(bool disposing)
    {
        // Both branches end in cleanupUnmanaged, since the native holder is all there is to free.
        if (disposing)
        {
            // Tidy up managed objects
            cleanup();
        }
        else
        {
            // tidy up unmanaged objects

            cleanupUnmanaged();
        }
    }

    public void Dispose()
    {
        Dispose(true);
        // Not strictly required, but marginally better:
        GC.SuppressFinalize(this);
    }

}
