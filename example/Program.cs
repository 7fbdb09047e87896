/*
 * Runs the post-processing component from the command line the way its host would. It builds the
 * component around this object and gives it a native audio core. It then takes the registered
 * queue from an InterfacesCollector, adds one item per file, and runs passes until none is active.
 * Each stage's result comes back through addReport, which prints it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using ManagedConfig;
using ManagedInterfaces;
using MediaManager.Tagging;
using PostProcessing;
using static TormeraItems.PpqJobType;

/// <summary>
/// Plays the host: loads the component, hands it an audio core, registers it, and runs the files
/// named on the command line through its stages, printing each report.
/// </summary>
unsafe class Program : IMoInterfaceForPPQ, IReportCollector
{
    // the stages that the host orders; the others decide by their own rule
    const TormeraItems.PpqJobType HostOrdered = PPQ_PreFilter | PPQ_Download | PPQ_AutoRipQuality | PPQ_FPCut
        | PPQ_ACCoreCut | PPQ_RealignTrackCutterMove | PPQ_Encoding | PPQ_Normalizing | PPQ_FPUpload
        | PPQ_AutoTagging | PPQ_TagsWriter | PPQ_FileMoving;

    static int Main(string[] args)
    {
        if (0 == args.Length)
        {
            Console.Error.WriteLine("usage: dotnet run --project example -- FILE.mp3 ...");
            // Exit code 2 marks a usage error; a full run returns 0.
            return 2;
        }

        Program host = new Program();
        PostProcessingConfig.Instance.MaxDownloadLimit = 2;
        PostProcessingComponent component = new PostProcessingComponent(host);
        component.setAudioCore((IntPtr)IAudioCore.create(2));
        InterfacesCollector collector = new InterfacesCollector();
        component.getInterfaces(collector);

        foreach (string file in args)
        {
            string name = Path.GetFileNameWithoutExtension(file);
            // The id is the file name without its extension, so "music/song.mp3" becomes "song";
            // every file asks for the same host-ordered stages.
            CPostProcessingItem item = new CPostProcessingItem { workingFile = Path.GetFullPath(file), tormeraId = name, jobTypes = HostOrdered };
            item.session.medialoadItem = new MedialoadItem { tags = new TagsCollection { Title = name } };
            collector.postProcessing.AddItem(item);
        }

        IReportCollector reports = host;
        // ProcessItems takes an IReportCollector pointer, hence the local whose address is taken;
        // passes repeat, 10 ms apart, until one answers that no item is still active.
        while (collector.postProcessing.ProcessItems(&reports) > 0)
            Thread.Sleep(10);
        return 0;
    }

    public void addReport(char* szManagerName, CPostProcessingItem* item)
    {
        Console.WriteLine(new string(szManagerName) + " " + item->tormeraId + " " + item->state);
    }

    public void deleteTormeraFiles(List<int> files)
    {
        Console.WriteLine("delete tormera files " + string.Join(", ", files));
    }

    public IAdaptiveStreamingJoiner getAdaptiveStreamingJoiner()
    {
        return null;
    }

    /// <summary>
    /// Each call hands out a new AutoRipper with no markers set.
    /// </summary>
    public IAutoRipper4TrackCutRealignmentManager getAutoRipper()
    {
        return new AutoRipper();
    }
}
