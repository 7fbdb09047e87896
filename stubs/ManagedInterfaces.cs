// Stand-in for the host program's ManagedInterfaces assembly: only the members that the component
// calls, with plain values that the host or a test sets.
using System;
using System.Collections.Generic;
using MediaManager.Tagging;

namespace ManagedInterfaces
{
    /// <summary>
    /// What the host calls on the post-processing component.
    /// </summary>
    public abstract class IPostProcessing
    {
        public abstract void setAudioCore(IntPtr audioCore);
        public abstract void getInterfaces(InterfacesCollector collector);
        public abstract void AddItem(CPostProcessingItem item);

        /// <summary>
        /// Runs one pass and answers how many items are still active.
        /// </summary>
        public abstract unsafe int ProcessItems(IReportCollector* reportCollector);
    }

    /// <summary>
    /// Collects the interfaces that the host's components register.
    /// </summary>
    public class InterfacesCollector
    {
        public IPostProcessing postProcessing;

        public void setPostProcessing(IPostProcessing pp)
        {
            postProcessing = pp;
        }
    }

    /// <summary>
    /// The host's main object as the post-processing queue sees it.
    /// </summary>
    public interface IMoInterfaceForPPQ
    {
        void deleteTormeraFiles(List<int> files);
        IAdaptiveStreamingJoiner getAdaptiveStreamingJoiner();
        IAutoRipper4TrackCutRealignmentManager getAutoRipper();
    }

    public interface IAdaptiveStreamingJoiner { }

    public interface IFeaturesValidator { }

    public interface IAutoRipper4TrackCutRealignmentManager
    {
        void getTrackCutMarkers(string tormeraId, out string startMarker, out string endMarker);
        void setTrackCutOffsets(string tormeraId, long startOffset, long endOffset);
    }

    /// <summary>
    /// The autoripper's side: it keeps the base64 markers that the host sets and the offsets it is given.
    /// </summary>
    public class AutoRipper : IAutoRipper4TrackCutRealignmentManager
    {
        public Dictionary<string, (string start, string end)> markers = new Dictionary<string, (string, string)>();
        public Dictionary<string, (long start, long end)> offsets = new Dictionary<string, (long, long)>();

        public void getTrackCutMarkers(string tormeraId, out string startMarker, out string endMarker)
        {
            markers.TryGetValue(tormeraId, out (string start, string end) marker);
            startMarker = marker.start;
            endMarker = marker.end;
        }

        public void setTrackCutOffsets(string tormeraId, long startOffset, long endOffset)
        {
            offsets[tormeraId] = (startOffset, endOffset);
        }
    }

    public interface IMedialoadItem
    {
        TagsCollection getMedialoadItemTags();
    }

    /// <summary>
    /// An item of the host's media load, with the tags that the host knows of it.
    /// </summary>
    public class MedialoadItem : IMedialoadItem
    {
        public TagsCollection tags;

        public TagsCollection getMedialoadItemTags()
        {
            return tags;
        }
    }
}
