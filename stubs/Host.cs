// Stand-in for the host program's smaller libraries (ManagedConfig, TormeraItems, CaptureCore,
// BelsaTra.Utils) and its report collector. Only the members that the component calls, with plain
// values that the host or a test sets.
using System.Collections.Generic;
using ManagedInterfaces;

namespace ManagedConfig
{
    public class PostProcessingConfig
    {
        public static readonly PostProcessingConfig Instance = new PostProcessingConfig();

        public bool KeepOneBestVersion;
        public int MaxDownloadLimit;
        public bool FilterTheNewCopiesOfReviewed;
    }
}

namespace TormeraItems
{
    /// <summary>
    /// The stages that the host can ask for an item.
    /// </summary>
    [System.Flags]
    public enum PpqJobType
    {
        PPQ_PreFilter = 1 << 0,
        PPQ_RTRecording = 1 << 1,
        PPQ_AdaptiveStreamingJoiner = 1 << 2,
        PPQ_Download = 1 << 3,
        PPQ_AutoRipQuality = 1 << 4,
        PPQ_AutoripDuplicatesFilter = 1 << 5,
        PPQ_ReviewedDuplicatesFilter = 1 << 6,
        PPQ_FPCut = 1 << 7,
        PPQ_ACCoreCut = 1 << 8,
        PPQ_RealignTrackCutterMove = 1 << 9,
        PPQ_Encoding = 1 << 10,
        PPQ_Normalizing = 1 << 11,
        PPQ_FPUpload = 1 << 12,
        PPQ_AutoTagging = 1 << 13,
        PPQ_TagsWriter = 1 << 14,
        PPQ_FileMoving = 1 << 15,
        PPQ_Processed = 1 << 16,
    }

    /// <summary>
    /// The host's data of one item.
    /// </summary>
    public class TormeraItemData
    {
        public struct OriginalFileData
        {
            public string originalFileFormat;
        }

        public object sessionData;
        public List<int> duplicateFilesToBeDeleted;
        public OriginalFileData originalFileData;
        public bool isFakeAutoripItem;
        public IMedialoadItem medialoadItem;

        public IMedialoadItem getMedialoadItem()
        {
            return medialoadItem;
        }
    }
}

namespace CaptureCore
{
    public class CaptureCoreTormeraItemBase
    {
        public bool NeedsAdaptiveStreamingJoin;
    }
}

namespace BelsaTra.Utils
{
    public static class GenUtils
    {
        public static string FileExtensionWithoutDot(string path)
        {
            return System.IO.Path.GetExtension(path).TrimStart('.');
        }
    }
}

/// <summary>
/// The host's collector of the stages' reports.
/// </summary>
public unsafe interface IReportCollector
{
    void addReport(char* szManagerName, CPostProcessingItem* item);
}
