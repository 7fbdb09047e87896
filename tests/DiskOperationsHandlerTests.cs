/*
 * Checks the disk operations handler's order of running, and its suspend, resume and delete, and
 * that disposing it twice does not throw.
 */
using System.Collections.Generic;
using System.Threading;
using Xunit;

public class DiskOperationsHandlerTests
{
    [Fact]
    public void OperationsRunInTurnSuspendedOnesWaitDeletedOnesAreDropped()
    {
        CDiskOperationsHandlerImpl handler = new CDiskOperationsHandlerImpl();
        List<string> done = new List<string>();
        ManualResetEventSlim gate = new ManualResetEventSlim();
        // The first operation blocks on the gate, so the next three are still queued when one is
        // suspended and one deleted.
        handler.AddOperation(() => { gate.Wait(); done.Add("first"); });
        uint suspended = handler.AddOperation(() => done.Add("suspended"));
        uint deleted = handler.AddOperation(() => done.Add("deleted"));
        uint last = handler.AddOperation(() => done.Add("last"));

        handler.SuspendOperation(suspended);
        handler.DeleteOperation(deleted);
        gate.Set();
        Assert.True(SpinWait.SpinUntil(() => !handler.IsOperationPending(last), 5000));
        Assert.Equal(new[] { "first", "last" }, done);
        // A suspended operation stays pending and is skipped while later ones run.
        Assert.True(handler.IsOperationPending(suspended));

        handler.ResumeOperation(suspended);
        Assert.True(SpinWait.SpinUntil(() => !handler.IsOperationPending(suspended), 5000));
        Assert.Equal(new[] { "first", "last", "suspended" }, done);

        handler.Dispose();
        handler.Dispose();
    }
}
