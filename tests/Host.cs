using System;
using System.Collections.Generic;
using System.Threading;
using ManagedInterfaces;
using PostProcessing;
using Xunit;
using eStates = IPostProcessingQueue.CJob.eStates;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the host: the component as the host loads it, with the host's side of the calls, and the
/// reports of each pass.
/// </summary>
unsafe class Host : IMoInterfaceForPPQ, IReportCollector
{
    public readonly AutoRipper autoRipper = new AutoRipper();
    public readonly List<int> deletedFiles = new List<int>();
    public readonly List<(int pass, string stage, string item, eStates state)> reports = new List<(int, string, string, eStates)>();
    public readonly IPostProcessing component;
    /// <summary>
    /// Pass increments this before each ProcessItems call, and every report of that pass is stamped
    /// with it.
    /// </summary>
    int passes;

    public Host(uint maxParallelEncodings)
    {
        PostProcessingComponent pp = new PostProcessingComponent(this);
        pp.setAudioCore((IntPtr)IAudioCore.create(maxParallelEncodings));
        InterfacesCollector collector = new InterfacesCollector();
        pp.getInterfaces(collector);
        component = collector.postProcessing;
    }

    public CPostProcessingItem Add(string tormeraId, TormeraItems.PpqJobType jobTypes)
    {
        // Working files default to "/media/<id>.mp3", a path the tests never create; tests that
        // need a real file overwrite it.
        CPostProcessingItem item = new CPostProcessingItem { tormeraId = tormeraId, workingFile = "/media/" + tormeraId + ".mp3", jobTypes = jobTypes };
        component.AddItem(item);
        return item;
    }

    public int Pass()
    {
        passes++;
        IReportCollector collector = this;
        // ProcessItems takes an IReportCollector pointer, so the address of a local holding this
        // is passed; the result is the count of items still active.
        return component.ProcessItems(&collector);
    }

    public void RunUntilDone()
    {
        // Fails the test if items are still active after 5 seconds of passes.
        Assert.True(SpinWait.SpinUntil(() => 0 == Pass(), 5000));
    }

    public bool Reported(string stage, string item, eStates state)
    {
        return reports.Exists(r => r.stage == stage && r.item == item && r.state == state);
    }

    public void deleteTormeraFiles(List<int> files)
    {
        deletedFiles.AddRange(files);
    }

    public IAdaptiveStreamingJoiner getAdaptiveStreamingJoiner()
    {
        return null;
    }

    public IAutoRipper4TrackCutRealignmentManager getAutoRipper()
    {
        return autoRipper;
    }

    public void addReport(char* szManagerName, CPostProcessingItem* item)
    {
        // The state is copied at report time, so later changes to the item leave the recorded
        // entry as it was.
        reports.Add((passes, new string(szManagerName), item->tormeraId, item->state));
    }
}
