/*
 * Builds the chain of stage managers and fronts it. Added items enter the first stage, and each
 * ProcessItems call runs one pass down the chain and returns the number of items the pass counted
 * as processing or queued across all stages. One disk operations handler is shared by the tag
 * writer and the file mover, and one files manager by the file mover and the core cutter.
 */
using System;
using ManagedInterfaces;


namespace PostProcessing
{
    public class PostProcessingComponent : ManagedInterfaces.IPostProcessing
    {
        ManagedInterfaces.IMoInterfaceForPPQ moInterfaceForPPQ;
        unsafe IUDESignalSender* m_pSignalSender;       

        // the first of the chain of stage managers
        CProcessingItemsManager m_pFirstManager;

       
        public unsafe PostProcessingComponent(ManagedInterfaces.IMoInterfaceForPPQ moInterfaceForPPQ)
        {
            this.moInterfaceForPPQ = moInterfaceForPPQ;
            m_pSignalSender = null;             

            // built from the last stage to the first; native objects that no stage uses are null
            CPPFilesManager filesManager = new CPPFilesManager();
            CDiskOperationsHandlerImpl diskOpsHandler = new CDiskOperationsHandlerImpl();
            // The last stage has no next manager, and items leave the queue there.
            CProcessingItemsManager next = new CProcessedItemsManager(moInterfaceForPPQ);
            next = new CFileMovingItemsManager(next, filesManager, diskOpsHandler);
            next = new TagsWriterItemsManager(next, diskOpsHandler);
            next = new CAutoMovieTaggingItemsManager(next, null);
            next = new CAutoTaggingItemsManager(next);
            next = new CFPUploadManager(next, null);
            next = new CNormalizingItemsManager(next);
            next = new CEncodingItemsManager(next, null);
            next = new TrackCutRealignamentManager(next, moInterfaceForPPQ.getAutoRipper());
            next = new CACCoreCutManager(next, filesManager, null);
            // Caps concurrent fingerprint cuts at the processor count, for example 8 on an
            // 8-processor machine.
            next = new CFPCutManager(next, null, (uint)Environment.ProcessorCount);
            next = new ReviewedDuplicatesFilterManager(next);
            next = new WishedItemsDuplicatesFilterManager(next);
            next = new AutoripDuplicatesFilterManager(next);
            next = new CAutoRipQualityFilterManager(next);
            next = new CDownloadingItemsManager(next);
            next = new AdaptiveStreamJoiningItemsManager(next, moInterfaceForPPQ.getAdaptiveStreamingJoiner());
            next = new CRTRecordingItemsManager(next);
            m_pFirstManager = new CPreFilterManager(next, null);
        }

        public override void AddItem(CPostProcessingItem item)
        {
            // Items always enter at the pre-filter stage.
            m_pFirstManager.AddItem(item);
        }

        /// <summary>
        /// One pass through the whole chain; answers how many items are still active.
        /// </summary>
        public override unsafe int ProcessItems(IReportCollector* reportCollector)
        {
            m_pFirstManager.ProcessItems(reportCollector);
            // Each stage counts an item before checking whether it has finished, so an item that
            // finished in this pass is still included in the result.
            return m_pFirstManager.GetAllActiveItemsCountRec();
        }

        public override unsafe void setAudioCore(System.IntPtr audioCore) 
        {
             // The IntPtr is taken as a native audio core pointer and passed on unchanged.
             Module1.initAudioCore((IAudioCore*)audioCore.ToPointer());
        }

        public override void getInterfaces(InterfacesCollector collector) 
        { 
            collector.setPostProcessing(this);
        }
    }   
}
