/*
 * A disk operation job that writes the item's title, artist and album into its working file with
 * TagLib, on the handler's thread.
 */
using PostProcessing;

internal unsafe class WriteTagsJob : DiskOperationJob
{
    /// <summary>
    /// Null when the session data is not a capture item.
    /// </summary>
    public CaptureCore.CaptureCoreTormeraItemBase captureCoreItem;

    public WriteTagsJob(IDiskOperationsHandler handler, CPostProcessingItem* item)
        : base(handler, item)
    {
        captureCoreItem = item->session.sessionData as CaptureCore.CaptureCoreTormeraItemBase;
    }

    /// <summary>
    /// Adds the operation that writes the job's tags into its file.
    /// </summary>
    override protected uint addDiskOperation()
    {
        return diskOpsHandler.AddOperation(WriteTags);
    }

    void WriteTags()
    {
        using (TagLib.File file = TagLib.File.Create(filePath))
        {
            file.Tag.Title = m_Tags.Title;
            // The single artist becomes the file's only performer, replacing any others.
            file.Tag.Performers = new[] { m_Tags.Artist };
            file.Tag.Album = m_Tags.Album;
            file.Save();
        }
    }
}
