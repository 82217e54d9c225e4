using System.IO;
using System.Linq;
using UMP;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlaylistTests : SceneTest
{
    [Fact]
    public void ClickingRowsPlaysMp4OnAVProAndOtherFormatsOnUmp()
    {
        string mp4 = Video(Path.Combine(videos, "a.mp4")), mkv = Video(Path.Combine(videos, "b.mkv"));
        SaveHistory(mp4, mkv);
        Start();
        Assert.Equal(2, Rows.Count);
        Rows[0].OnButtonClick();
        Seconds(3.3f);
        VideoPlayerManager player = VideoPlayerManager.Instance;
        Assert.Equal(PlayDriveType.AVPRO, player.CurrentVideoDriveType);
        Assert.True(player.mediaPlayer_AVPro.Control.IsPlaying());
        Assert.Equal("a.mp4", Find<Text>("UI/CanvasSettings/VideoName").text);
        Assert.Equal("00:00:03 / 00:00:40", Find<Text>("UI/CanvasSettings/VideoTime").text);
        Assert.Equal("Playing", RowTime(Rows[0]));
        Assert.InRange(Find<Slider>("UI/CanvasSettings/TimeSlider").value, 0.07f, 0.09f);

        Rows[1].OnButtonClick();
        Seconds(2.2f);
        Assert.Equal(PlayDriveType.UMP, player.CurrentVideoDriveType);
        Assert.True(player.umpMediaPlayer.IsPlaying);
        Assert.False(player.mediaPlayer_AVPro.Control.IsPlaying());
        Assert.Equal("00:00:02 / 00:00:40", Find<Text>("UI/CanvasSettings/VideoTime").text);
        Assert.True(Find("Screen2D/Screen2D_UMP").activeSelf);
        Assert.False(Find("Screen2D/Screen2D_AVPro").activeSelf);
        NoScriptErrors();
    }
}
