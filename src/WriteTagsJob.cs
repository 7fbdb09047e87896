using PostProcessing;

internal unsafe class WriteTagsJob : DiskOperationJob
{
    public CaptureCore.CaptureCoreTormeraItemBase captureCoreItem;

    public WriteTagsJob(IDiskOperationsHandler handler, CPostProcessingItem* item)
        : base(handler, item)
    {
        // Null when the session data is not a capture core item.
        captureCoreItem = item->session.sessionData as CaptureCore.CaptureCoreTormeraItemBase;
    }
}
