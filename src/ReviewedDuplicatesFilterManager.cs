using System.Collections.Generic;
using ManagedInterfaces;
using TormeraComponents.MM;
using MediaManager.Model;
using MediaManager.Constants;
using ManagedConfig;

unsafe class ReviewedDuplicatesFilterManager : CProcessingItemsManager
{      
    static readonly char* s_szName = CopyName(nameof(ReviewedDuplicatesFilterManager));

    protected override char* GetName()
    {
        return s_szName;
    }

    public ReviewedDuplicatesFilterManager(CProcessingItemsManager pNext)
        : base(TormeraItems.PpqJobType.PPQ_ReviewedDuplicatesFilter, pNext)
    {
        
    }

    /// <summary>
    /// Copies mediaload tags onto the item first. Then, if configured, it treats the item as a
    /// duplicate when any file with the same tormera id and working dir is already reviewed and
    /// matches the item's media type: CD24 for audio CD items, File for all others. Returns true
    /// only when the item is marked as a duplicate.
    /// </summary>
    protected override bool ShouldProcessThisItem(CPostProcessingItem *item)
    {            
        if (canTagItem(item))
        {
            IMedialoadItem mlItem = item->session.getMedialoadItem();
            if (null != mlItem)
            {
                updateTags(item, mlItem.getMedialoadItemTags());
            }
            
            if( PostProcessingConfig.Instance.FilterTheNewCopiesOfReviewed )
            {
                IDataProvider originalFilesDataProvider = MMHolder.DataProvider;
                List<MediaFile> files = new List<MediaFile>(originalFilesDataProvider.GetFiles(new string(item->tormeraId),
                    new string(item->originalFile.workingDir)));
                foreach (MediaFile file in files)
                {
                    if (file.IsReviewed)
                    {
                        if ((isProcessingItemAudioCD(item) && file.MediaType == MediaTypes.CD24) ||
                            (!isProcessingItemAudioCD(item) && file.MediaType == MediaTypes.File))
                        {
                            setItemAsDuplicate(item, "found reviewed duplicate");
                            return true;
                        }
                    }
                }
            }
        }
        
        return false;
    }
}
