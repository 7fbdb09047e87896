/*
 * Marks an autoripper item that has a tormera id as a duplicate when the config keeps one best
 * version and the media library already holds it. Marked items are claimed; other items pass on
 * unless their job types name this stage.
 */
using ManagedConfig;

unsafe class AutoripDuplicatesFilterManager : CProcessingItemsManager
{
    static readonly char* s_szName = CopyName(nameof(AutoripDuplicatesFilterManager));

    protected override char* GetName()
    {
        return s_szName;
    }

    public AutoripDuplicatesFilterManager(CProcessingItemsManager pNext)
        : base(TormeraItems.PpqJobType.PPQ_AutoripDuplicatesFilter, pNext)
    {
        
    }

    protected override bool ShouldProcessThisItem(CPostProcessingItem *item)
    {            
        if ( IPostProcessingQueue.eItemSource.Autoripper == item->itemSource &&
            canTagItem(item) &&
            PostProcessingConfig.Instance.KeepOneBestVersion)
        {
            return CheckForDuplicateItem(item);
        }
        
        return false;
    }
}
