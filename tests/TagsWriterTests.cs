/*
 * Checks that the tags of an item's mediaload item end up in its MP3 file, and that an item with
 * no tormera id leaves its file's bytes untouched.
 */
using System.IO;
using ManagedInterfaces;
using MediaManager.Tagging;
using Xunit;

public class TagsWriterTests
{
    [Fact]
    public void TagsFromTheMedialoadItemAreWrittenIntoTheFile()
    {
        // four bare MPEG-1 layer III frames: 128 kbit/s, 44.1 kHz, 417 bytes each
        byte[] frames = new byte[4 * 417];
        for (int i = 0; i < frames.Length; i += 417)
            new byte[] { 0xFF, 0xFB, 0x90 }.CopyTo(frames, i);
        string dir = Directory.CreateTempSubdirectory().FullName;
        Host host = new Host(1);
        MedialoadItem medialoadItem = new MedialoadItem { tags = new TagsCollection { Title = "Song", Artist = "Band", Album = "Record" } };
        CPostProcessingItem song = host.Add("song", 0);
        // A null id makes that file's name just "x.mp3", the second file in the temp directory.
        CPostProcessingItem noId = host.Add(null, 0);
        foreach (CPostProcessingItem item in new[] { song, noId })
        {
            item.workingFile = Path.Combine(dir, item.tormeraId + "x.mp3");
            item.session.medialoadItem = medialoadItem;
            File.WriteAllBytes(item.workingFile, frames);
        }

        host.RunUntilDone();

        using (TagLib.File file = TagLib.File.Create(song.workingFile))
        {
            Assert.Equal("Song", file.Tag.Title);
            Assert.Equal("Band", file.Tag.FirstPerformer);
            Assert.Equal("Record", file.Tag.Album);
        }
        // The null-id file is compared with the frames as written, so any tag added to it would
        // fail this.
        Assert.Equal(frames, File.ReadAllBytes(noId.workingFile));
    }
}
