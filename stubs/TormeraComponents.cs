// Stand-in for the host program's TormeraComponents assembly: the job base of the queue, the host's
// adaptive-stream join job, the kernel features and the media library holder. Only the members
// that the component calls.
using MediaManager.Model;

namespace TormeraComponents
{
    public enum JobStateType { Processing, Paused, Failed }

    /// <summary>
    /// A job that a stage runs for an item.
    /// </summary>
    public abstract class PPQJob
    {
        public abstract bool startJob();
        public abstract bool stopJob();
        public abstract void releaseJob();
        public abstract void writeJobResultTo(TormeraItems.TormeraItemData itemData);

        /// <summary>
        /// True once the job's work is done.
        /// </summary>
        public abstract bool hasJobEnded();
    }

    /// <summary>
    /// The host's join of an adaptive stream. The join itself is the host's: the job has ended once
    /// the host clears the capture item's NeedsAdaptiveStreamingJoin.
    /// </summary>
    public class AdaptiveStreamJoining_PPQJob : PPQJob
    {
        ManagedInterfaces.IAdaptiveStreamingJoiner joiner;
        CaptureCore.CaptureCoreTormeraItemBase captureItem;

        public AdaptiveStreamJoining_PPQJob(ManagedInterfaces.IAdaptiveStreamingJoiner joiner,
            CaptureCore.CaptureCoreTormeraItemBase captureItem)
        {
            this.joiner = joiner;
            this.captureItem = captureItem;
        }

        public override bool startJob() { return true; }
        public override bool stopJob() { return true; }
        public override void releaseJob() { }
        public override void writeJobResultTo(TormeraItems.TormeraItemData itemData) { }
        public override bool hasJobEnded() { return !captureItem.NeedsAdaptiveStreamingJoin; }
    }

    public interface ILyricsAutotagger { }

    public interface IFilesManager { }

    public class TormeraKernelBase
    {
        public static readonly TormeraKernelBase Features = new TormeraKernelBase();

        /// <summary>
        /// The host's lyrics autotagger is not part of this stand-in.
        /// </summary>
        public ILyricsAutotagger createLyricsAutotagger()
        {
            return null;
        }
    }
}

namespace TormeraComponents.MM
{
    public static class MMHolder
    {
        /// <summary>
        /// The host's media library; the host sets it.
        /// </summary>
        public static IDataProvider DataProvider;
    }
}
