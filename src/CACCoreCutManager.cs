using TormeraComponents;
using BelsaTra.Utils;
using TormeraError;


unsafe class CACCoreCutManager : CProcessingItemsManager
{
    IFilesManager filesManager;
    AudioCutterCore.IACRawTrackCutter* m_pTrackCutter;

    public override void ProcessItems(IReportCollector* reportCollector)
    {
        // Only one cut job may take a free slot in each pass.
        m_uiFreeSlots = 1; 
        base.ProcessItems(reportCollector);
    }
}
