/*
 * Checks the offsets that the track-cut realignment stage hands the autoripper for its base64
 * markers. This includes the -1 given when a marker is empty, or when the file is empty or
 * missing.
 */
using System;
using System.IO;
using System.Text;
using Xunit;
using static TormeraItems.PpqJobType;

public class TrackCutRealignamentTests
{
    /// <summary>
    /// The autoripper keeps its markers as base64 of their ASCII bytes.
    /// </summary>
    static string Base64(string marker)
    {
        return Convert.ToBase64String(Encoding.ASCII.GetBytes(marker));
    }

    [Fact]
    public void TheAutoripperGetsTheOffsetsOfItsMarkers()
    {
        // each marker follows a partial copy of itself
        string file = Path.GetTempFileName();
        File.WriteAllText(file, "xSSTARTyENDDz");
        Host host = new Host(1);
        host.Add("both", PPQ_RealignTrackCutterMove).workingFile = file;
        host.Add("noEnd", PPQ_RealignTrackCutterMove).workingFile = file;
        host.autoRipper.markers["both"] = (Base64("START"), Base64("END"));
        host.autoRipper.markers["noEnd"] = (Base64("START"), "");
        // an empty file and one that is not there have no markers
        host.Add("empty", PPQ_RealignTrackCutterMove).workingFile = Path.GetTempFileName();
        host.Add("missing", PPQ_RealignTrackCutterMove);
        host.autoRipper.markers["empty"] = ("", Base64("END"));
        host.autoRipper.markers["missing"] = (Base64("START"), Base64("END"));

        host.RunUntilDone();

        // In "xSSTARTyENDDz", "START" begins at index 2 and "END" at index 8.
        Assert.Equal((2L, 8L), host.autoRipper.offsets["both"]);
        Assert.Equal((2L, -1L), host.autoRipper.offsets["noEnd"]);
        Assert.Equal((-1L, -1L), host.autoRipper.offsets["empty"]);
        // The missing file is the default path from Host.Add, which is never created.
        Assert.Equal((-1L, -1L), host.autoRipper.offsets["missing"]);
    }
}
