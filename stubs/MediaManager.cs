// Stand-in for the host program's MediaManager library: the media library's files, their types and
// the tags of an item. Only the members that the component calls.
using System.Collections.Generic;
using System.Linq;
using MediaManager.Constants;

namespace MediaManager.Constants
{
    public enum MediaTypes { File, CD24 }
}

namespace MediaManager.Tagging
{
    public class TagsCollection
    {
        public string Title;
        public string Artist;
        public string Album;
    }
}

namespace MediaManager.Model
{
    public class MediaFile
    {
        public string TormeraId;
        public string WorkingDir;
        public bool IsReviewed;
        public MediaTypes MediaType;
    }

    public interface IDataProvider
    {
        IEnumerable<MediaFile> GetFiles(string tormeraId, string workingDir);
    }

    /// <summary>
    /// The media library: the files that the host puts in it.
    /// </summary>
    public class MediaLibrary : IDataProvider
    {
        public List<MediaFile> Files = new List<MediaFile>();

        public IEnumerable<MediaFile> GetFiles(string tormeraId, string workingDir)
        {
            return Files.Where(file => file.TormeraId == tormeraId && file.WorkingDir == workingDir);
        }
    }
}
