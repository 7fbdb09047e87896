using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading;

/// <summary>
/// The thread of a disk operations handler, in native memory: it carries out the operations one
/// after another, in the order they were added. A suspended operation waits until it is resumed; a
/// deleted one is dropped. Its operations are reached through a GCHandle, as through a gcroot.
/// </summary>
unsafe struct DiskOperationHandlerThread
{
    class Operation
    {
        public uint id;
        public Action action;
        public bool suspended;
    }

    class Operations : List<Operation>
    {
        public uint lastId;
        public bool stop;
    }

    private GCHandle m_hOperations;

    public static DiskOperationHandlerThread* create()
    {
        DiskOperationHandlerThread* pThread = (DiskOperationHandlerThread*)NativeMemory.Alloc((nuint)sizeof(DiskOperationHandlerThread));
        Operations operations = new Operations();
        pThread->m_hOperations = GCHandle.Alloc(operations);
        new Thread(() => run(operations)) { IsBackground = true }.Start();
        return pThread;
    }

    private Operations operations
    {
        get { return (Operations)m_hOperations.Target; }
    }

    static void run(Operations operations)
    {
        while (true)
        {
            Operation op = null;
            lock (operations)
            {
                while (!operations.stop && null == (op = operations.Find(o => !o.suspended)))
                    Monitor.Wait(operations);
                if (operations.stop)
                    return;
            }

            // the operation stays pending while it runs
            op.action();
            lock (operations)
                operations.Remove(op);
        }
    }

    public uint addOperation(Action action)
    {
        Operations ops = operations;
        lock (ops)
        {
            ops.Add(new Operation { id = ++ops.lastId, action = action });
            Monitor.Pulse(ops);
            return ops.lastId;
        }
    }

    public bool isOperationPending(uint opId)
    {
        Operations ops = operations;
        lock (ops)
            return ops.Exists(o => o.id == opId);
    }

    public void setSuspended(uint opId, bool suspended)
    {
        Operations ops = operations;
        lock (ops)
        {
            ops.Find(o => o.id == opId)?.suspended = suspended;
            Monitor.Pulse(ops);
        }
    }

    public void deleteOperation(uint opId)
    {
        Operations ops = operations;
        lock (ops)
            ops.RemoveAll(o => o.id == opId);
    }

    /// <summary>
    /// Ends the thread once the operation that runs now is done; the others are dropped.
    /// </summary>
    public void stop()
    {
        Operations ops = operations;
        lock (ops)
        {
            ops.stop = true;
            Monitor.Pulse(ops);
        }
        m_hOperations.Free();
    }
}

namespace boost
{
    /// <summary>
    /// The holder of a handler's thread: release stops the thread and frees it.
    /// </summary>
    unsafe struct DiskOperationHandlerThreadPtr
    {
        private DiskOperationHandlerThread* m_pThread;

        public DiskOperationHandlerThreadPtr(DiskOperationHandlerThread* pThread)
        {
            m_pThread = pThread;
        }

        public DiskOperationHandlerThread* get()
        {
            return m_pThread;
        }

        public void release()
        {
            m_pThread->stop();
            Module1.delete(m_pThread, (ulong)sizeof(DiskOperationHandlerThread));
            m_pThread = null;
        }
    }
}
