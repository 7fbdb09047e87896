using TormeraComponents;
using TormeraItems;
using MediaManager.Tagging;

/// <summary>
/// One recorded, ripped or downloaded item on its way through the stages.
/// </summary>
public class CPostProcessingItem
{
    public struct OriginalFile
    {
        public string workingDir;
    }

    public IPostProcessingQueue.CJob.eStates state;
    public IPostProcessingQueue.eItemSource itemSource;
    public string workingFile;
    public string tormeraId;
    public OriginalFile originalFile;
    public TormeraItemData session = new TormeraItemData();
    public PPQJob asyncInfo;

    // the stages that the host asks for this item
    public PpqJobType jobTypes;

    public TagsCollection tags;

    // set when the item is a duplicate; the last stage hands it back unprocessed
    public string duplicateReason;
}
