using System;
using System.Threading;
using System.IO;

/// <summary>
/// Searches one file on a background thread for a base64-encoded start marker, scanning forwards,
/// and an end marker, scanning backwards. The results are byte offsets, with -1 when a marker is
/// empty or not found, or the file cannot be read.
/// </summary>
class TrackCutRealignamentTask : IDisposable
{
    /// <summary>
    /// Set only after the search has ended, so readers should check it before using the indexes.
    /// </summary>
    public volatile bool _jobsDone;

    public long _startIndex;
    public long _endIndex;     

    protected Thread runThread;

    protected string fileName;
    protected string startCharSeq;
    protected string endCharSeq;

    public TrackCutRealignamentTask(string fileNm, string startSeq, string endSeq)
    {
        fileName = fileNm;
        startCharSeq = startSeq;
        endCharSeq = endSeq;
        _startIndex = -1;
        _endIndex = -1;
        _jobsDone = false;
        runThread = null;
    }

    protected virtual void Dispose(bool disposing)
    {
    }

    public void Dispose()
    {
        Dispose(true);
        // Not strictly required, but marginally better:
        GC.SuppressFinalize(this);
    }

    /// <summary>
    ///     The task will be executed as a thread
    /// </summary>
    public void Start()
    {
        // Background thread, so a running search does not keep the process alive.
        runThread = new Thread(RunThreadFunc);
        runThread.IsBackground = true;
        runThread.Start();
    }

    /// <summary>
    ///   Stops the task
    /// </summary>
    public void Stop()
    {
        if (runThread != null)
        {
            runThread.Join();
            runThread = null;
        }
    }

    /// <summary>
    ///   Find the start index 
    ///   
    /// </summary>
    protected long FindStartIndex()
    {
        byte[] startSeq = null;
        FileStream sourceStream = null;
        BinaryReader reader = null;
        long startIndex;
        long startSeqIndex=-1;     
        int charSeqIndex;
        bool match;
        byte character;
        int charSeqLength;
     

        // if sequence is empty, we start from the begin
        if (String.IsNullOrEmpty(startCharSeq))
        {
            startIndex = -1;
        }
        else
        {
            startSeq = Convert.FromBase64String(startCharSeq);
            
            charSeqLength = startSeq.Length;

            // set a wrong value as default for non match case
            startSeqIndex = -1;      
            sourceStream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
            reader = new BinaryReader(sourceStream);
            reader.BaseStream.Position = 0;
            match = false;
            
            startIndex = reader.BaseStream.Position;
            charSeqIndex = 0;
            while (reader.BaseStream.Position < sourceStream.Length)
            {                   
                character = reader.ReadByte();
                if (character == startSeq[charSeqIndex])
                {    
                    // match...
                    if (!match)
                    {
                        // Position is already one past the byte just read, so startIndex is one
                        // past the first matched byte.
                        startIndex = reader.BaseStream.Position;
                        match = true;
                    }
                    charSeqIndex++;
                }
                else
                {                        
                    // reset match seq index and stream pos, we will start searching from the begin...
                    charSeqIndex = 0;
                    if (match)
                    {
                        match = false;
                        // After a partial match fails, rewinding to one past its first byte
                        // resumes the search at the next candidate, so overlapping matches are not
                        // skipped.
                        reader.BaseStream.Position = startIndex;
                    }
                }

                if (charSeqIndex == charSeqLength)
                {
                    // Subtracting 1 turns the position after the first matched byte into that
                    // byte's offset. For example, a marker beginning at offset 10 gives startIndex
                    // 11 and a result of 10.
                    startSeqIndex = startIndex - 1;
                    break;
                }
            }
           
            if (reader != null)
                reader.Close();
            if (sourceStream != null)
                sourceStream.Close();
        }
        return startSeqIndex;
    }

    /// <summary>
    /// find end index
    /// </summary>
    protected long FindEndIndex()
    {
        byte[] endSeq = null;
        FileStream sourceStream = null;
        BinaryReader reader = null;
        long searchLength;
        byte character;
     
        long endSeqIndex;
        long endIndex = 0;
        int charSeqIndex;
        int charSeqLength;
        bool match;

        
        // if sequence is empty, we end at end
        if (String.IsNullOrEmpty(endCharSeq))
        {
            endIndex = -1;
        }
        else
        {
            endSeq = Convert.FromBase64String(endCharSeq);
            charSeqLength = endSeq.Length;

            // set a wrong value as default for non match case
            endIndex = -1;
            sourceStream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
            reader = new BinaryReader(sourceStream);
            searchLength = sourceStream.Length;
            reader.BaseStream.Position = searchLength;
            // iterate backwards
            charSeqIndex = charSeqLength - 1;
            match = false;
            endSeqIndex = reader.BaseStream.Position;
            while (reader.BaseStream.Position > 0)
            {
                // Steps back one byte, reads it, and steps back again, because ReadByte advances
                // the position.
                reader.BaseStream.Position = reader.BaseStream.Position - 1;
                character = reader.ReadByte();
                reader.BaseStream.Position = reader.BaseStream.Position - 1;

                if (character == endSeq[charSeqIndex])
                {    
                    // match...
                    if (!match)
                    {
                        match = true;
                        // This is the offset of the last byte of the marker candidate.
                        endSeqIndex = reader.BaseStream.Position;
                    }
                    charSeqIndex--;
                }
                else
                {                        
                    // reset match seq index and stream pos, we will start searching from the begin...
                    charSeqIndex = charSeqLength - 1;
                    if (match)
                    {
                        match = false;
                        // Rewinding to the candidate's last byte makes the next read start at the
                        // byte before it, so overlapping matches are still found.
                        reader.BaseStream.Position = endSeqIndex;
                    }
                }
                if (charSeqIndex < 0)
                {
                    // Converts the offset of the marker's last byte to its first. For example, a
                    // 4-byte marker ending at offset 99 gives 96.
                    endIndex = endSeqIndex - charSeqLength + 1;
                    break;
                }
            }
            
            if (reader != null)
                reader.Close();
            if (sourceStream != null)
                sourceStream.Close();
        }
        return endIndex;
    }

    /// <summary>
    ///  The Thread Function
    /// </summary>
    protected void RunThreadFunc()
    {
        // The start search runs before the end search, and both use the same file separately.
        try
        {
            _startIndex = FindStartIndex();
            _endIndex = FindEndIndex();
        }
        catch (IOException)
        {
            // a missing or locked file leaves the offsets at -1
        }
        catch (UnauthorizedAccessException)
        {
            // so does an unreadable one
        }
        _jobsDone = true;
    }

}
