/*
 * A stage that claims items whose job types include the core cut bit, and holds the files manager
 * and track cutter it is given.
 */
using TormeraComponents;
using BelsaTra.Utils;


unsafe class CACCoreCutManager : CProcessingItemsManager
{
    static readonly char* s_szName = CopyName(nameof(CACCoreCutManager));

    protected override char* GetName()
    {
        return s_szName;
    }

    IFilesManager filesManager;
    AudioCutterCore.IACRawTrackCutter* m_pTrackCutter;

    public CACCoreCutManager(CProcessingItemsManager pNext, IFilesManager filesManager, AudioCutterCore.IACRawTrackCutter* pTrackCutter)
        : base(TormeraItems.PpqJobType.PPQ_ACCoreCut, pNext)
    {
        this.filesManager = filesManager;
        m_pTrackCutter = pTrackCutter;
    }

    public override void ProcessItems(IReportCollector* reportCollector)
    {
        // This is reset to one on every pass, whatever is running, so one more item can start each
        // pass even while earlier ones still run.
        m_uiFreeSlots = 1; 
        base.ProcessItems(reportCollector);
    }
}
