/// <summary>
/// The states of an item in the post-processing queue, and where an item comes from.
/// </summary>
public interface IPostProcessingQueue
{
    public class CJob
    {
        public enum eStates { NotAssigned, Queued, Processing, Finished, Processed, Postponed }
    }

    public enum eItemSource { Other, Autoripper, CDRip }
}
