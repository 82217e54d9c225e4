/*
 * Drives the player scene end to end through the history playlist. Each test writes video files
 * and a saved history, then starts the scene through the SceneTest base. It then clicks rows or
 * edit-mode controls and advances time by whole frames or seconds. Finally it checks the playback
 * engines, the row labels, the on-screen texts and the History JSON as they stand after that
 * stepped time. Row indexes follow the order passed to SaveHistory, and each test ends with
 * NoScriptErrors as its last check.
 */
using System.IO;
using System.Linq;
using UMP;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Every scenario here starts from files under videos and a saved history, so nothing plays until a
/// row is clicked or a URL is sent.
/// </summary>
public class PlaylistTests : SceneTest
{
    [Fact]
    public void ClickingRowsPlaysMp4OnAVProAndOtherFormatsOnUmp()
    {
        // The two extensions go to different engines: the asserts expect the .mp4 on AVPro and the
        // .mkv on UMP.
        string mp4 = Video(Path.Combine(videos, "a.mp4")), mkv = Video(Path.Combine(videos, "b.mkv"));
        SaveHistory(mp4, mkv);
        Start();
        // Rows follow the saved order, so index 0 is a.mp4 and index 1 is b.mkv.
        Assert.Equal(2, Rows.Count);
        Rows[0].OnButtonClick();
        // 3.3 seconds of play shows as 00:00:03 of the 40-second file, and the slider value 3.3 /
        // 40 ≈ 0.0825 falls inside the 0.07–0.09 range checked below.
        Seconds(3.3f);
        VideoPlayerManager player = VideoPlayerManager.Instance;
        Assert.Equal(PlayDriveType.AVPRO, player.CurrentVideoDriveType);
        Assert.True(player.mediaPlayer_AVPro.Control.IsPlaying());
        Assert.Equal("a.mp4", Find<Text>("UI/CanvasSettings/VideoName").text);
        Assert.Equal("00:00:03 / 00:00:40", Find<Text>("UI/CanvasSettings/VideoTime").text);
        // The playing row shows Playing in place of its time text.
        Assert.Equal("Playing", RowTime(Rows[0]));
        Assert.InRange(Find<Slider>("UI/CanvasSettings/TimeSlider").value, 0.07f, 0.09f);

        // Switching to a UMP file must also stop AVPro and swap which 2D screen object is active,
        // not just start the second engine.
        Rows[1].OnButtonClick();
        Seconds(2.2f);
        Assert.Equal(PlayDriveType.UMP, player.CurrentVideoDriveType);
        Assert.True(player.umpMediaPlayer.IsPlaying);
        Assert.False(player.mediaPlayer_AVPro.Control.IsPlaying());
        // The time text restarts with the new file: 2.2 seconds shows as 00:00:02.
        Assert.Equal("00:00:02 / 00:00:40", Find<Text>("UI/CanvasSettings/VideoTime").text);
        Assert.True(Find("Screen2D/Screen2D_UMP").activeSelf);
        Assert.False(Find("Screen2D/Screen2D_AVPro").activeSelf);
        NoScriptErrors();
    }

    [Fact]
    public void MissingFileDoesNotPlayAndAnUnreadableOneShowsInvalid()
    {
        // good is a real video, bad is a text file with a video extension, and gone is never
        // written, so each row reaches a different state.
        string good = Video(Path.Combine(videos, "a.mkv")), bad = Path.Combine(videos, "bad.mkv"), gone = Path.Combine(videos, "gone.avi");
        File.WriteAllText(bad, "not a video");
        SaveHistory(good, bad, gone);
        Start();
        // A missing file is labelled File deleted as soon as the rows are built, before any click.
        Assert.Equal("File deleted", RowTime(Rows[2]));
        Rows[0].OnButtonClick();
        Frames(5);
        // Clicking the missing row must leave the current index at 0 and keep the first video
        // playing from its own path.
        Rows[2].OnButtonClick();
        Frames(5);
        Assert.Equal(0, VideoPlayerManager.Instance.CurrentVideoListIndex);
        Assert.True(VideoPlayerManager.Instance.umpMediaPlayer.IsPlaying);
        Assert.Equal(good, VideoPlayerManager.Instance.umpMediaPlayer.Path);

        // The unreadable file is only caught when played: its row then reads Invalid video and the
        // player is no longer playing at all.
        Rows[1].OnButtonClick();
        Frames(5);
        Assert.Equal("Invalid video", RowTime(Rows[1]));
        Assert.False(VideoPlayerManager.Instance.IsPlaying());
        NoScriptErrors();
    }

    [Fact]
    public void CloseButtonDeletesOneEntryStopsItWhenPlayingAndReindexesTheRows()
    {
        string a = Video(Path.Combine(videos, "a.mp4")), b = Video(Path.Combine(videos, "b.mp4")), c = Video(Path.Combine(videos, "c.avi"));
        SaveHistory(a, b, c);
        Start();
        // Deleting the row that is playing stops playback, clears the video name and renumbers the
        // remaining rows 0 and 1.
        Rows[1].OnButtonClick();
        Frames(5);
        Rows[1].OnClickCleanButton();
        Frames(1);
        Assert.Equal(new[] { 0, 1 }, Rows.Select(r => r.index));
        Assert.DoesNotContain("b.mp4", History);
        Assert.False(VideoPlayerManager.Instance.IsPlaying());
        Assert.Equal("", Find<Text>("UI/CanvasSettings/VideoName").text);
        // After the renumbering, row 1 is c.avi, so this click plays c on UMP.
        Rows[1].OnButtonClick();
        Frames(5);
        Assert.True(VideoPlayerManager.Instance.umpMediaPlayer.IsPlaying);
        Assert.Equal(c, VideoPlayerManager.Instance.umpMediaPlayer.Path);

        // Deleting a row that is not playing keeps c playing and moves its index down to 0. Two
        // seconds later its saved lastTime has advanced into 00:00:01–00:00:09.
        Rows[0].OnClickCleanButton();
        Seconds(2);
        Assert.Equal(0, VideoPlayerManager.Instance.CurrentVideoListIndex);
        Assert.Matches("00:00:0[1-9]", HistroyPlayListManager.GetInstance().historyPlayList.videoList.Single().lastTime);
        // Deleting the only row left, which is the one playing, stops the player.
        Rows[0].OnClickCleanButton();
        Frames(1);
        Assert.False(VideoPlayerManager.Instance.IsPlaying());
        NoScriptErrors();
    }

    [Fact]
    public void EditModeDeletesTheCheckedEntriesAndAnEmptiedListShowsTheEmptyState()
    {
        string a = Video(Path.Combine(videos, "a.mp4")), b = Video(Path.Combine(videos, "b.mkv"));
        SaveHistory(a, b);
        Start();
        // b is playing while a is deleted in edit mode, so the deletion must leave an unchecked,
        // playing video running.
        Rows[1].OnButtonClick();
        Frames(5);
        PlayListSettingManager edit = Find<PlayListSettingManager>("UI/CanvasIndex");
        IndexContentManager index = Find<IndexContentManager>("UI/CanvasIndex/IndexContent");
        // In edit state a row click toggles its check instead of playing. The confirm panel opens
        // only once at least one row is checked.
        edit.OnEditorClick();
        index.InEditorState();
        edit.OnShowEnterPanel();
        Assert.False(edit.enterPanelObj.activeSelf);
        Rows[0].OnButtonClick();
        Assert.True(Rows[0].bSelected);
        edit.OnShowEnterPanel();
        Assert.True(edit.enterPanelObj.activeSelf);
        // Confirming deletes a only. The single remaining row is b, and b keeps playing.
        index.DeleteSelectedVideos();
        edit.OnHideEnterPanel();
        Frames(1);
        Assert.Single(Rows);
        Assert.DoesNotContain("a.mp4", History);
        // After the deletion b sits at index 0 and keeps writing its position into the history.
        Seconds(2);
        Assert.True(VideoPlayerManager.Instance.IsPlaying());
        Assert.Equal(0, VideoPlayerManager.Instance.CurrentVideoListIndex);
        Assert.Matches("00:00:0[1-9]", HistroyPlayListManager.GetInstance().historyPlayList.videoList.Single().lastTime);

        // Select-all then delete on the last row empties the rows and stops the player. It also
        // shows NullText, leaves edit state and saves an empty videoList.
        index.OnSelectedAllVideo();
        Assert.True(Rows[0].bSelected);
        index.DeleteSelectedVideos();
        Frames(1);
        Assert.Empty(Rows);
        Assert.False(VideoPlayerManager.Instance.IsPlaying());
        Assert.True(Find("UI/CanvasIndex/IndexContent/NullText").activeSelf);
        Assert.False(PlayListSettingManager.InEditorState);
        Assert.Equal("{\"videoList\":[]}", History);
        NoScriptErrors();
    }

    [Fact]
    public void ClearAllStopsThePlayerEmptiesTheHistoryAndShowsTheEmptyState()
    {
        SaveHistory(Video(Path.Combine(videos, "a.mp4")), Video(Path.Combine(videos, "b.mkv")));
        Start();
        Rows[1].OnButtonClick();
        Frames(5);
        CanvasIndexManager canvas = Find<CanvasIndexManager>("UI/CanvasIndex");
        // ShowCleanBG opens the confirm background. CleanPlayList then hides it, stops playback,
        // empties the history and rows, shows AddCenter and hides the clear button.
        canvas.ShowCleanBG();
        Assert.True(canvas.cleanBg.activeSelf);
        canvas.CleanPlayList();
        Frames(2);
        Assert.False(canvas.cleanBg.activeSelf);
        Assert.False(VideoPlayerManager.Instance.IsPlaying());
        Assert.Equal("{\"videoList\":[]}", History);
        Assert.Empty(Rows);
        Assert.True(Find("UI/CanvasIndex/AddCenter").activeSelf);
        Assert.False(canvas.cleanButton.activeSelf);

        // A URL handed in after clearing brings the clear button back and plays after about three
        // seconds. The isDelete "0" filter makes the check ignore any entries kept in the file
        // with another isDelete value.
        VideoPlayerManager.Instance.SendUnityUrl(Video(Path.Combine(videos, "c.avi")));
        Seconds(3.1f);
        Assert.True(VideoPlayerManager.Instance.IsPlaying());
        Assert.True(canvas.cleanButton.activeSelf);
        Assert.Equal(new[] { "c.avi" }, JsonUtility.FromJson<ValrevioVideoPlayerFileList>(History).videoList.Where(v => v.isDelete == "0").Select(v => v.videoName));
        Assert.Single(Rows);
        NoScriptErrors();
    }

    [Fact]
    public void VideoHandedInFromOutsideJoinsTheHistoryAfterOneSecondAndPlaysTwoSecondsLater()
    {
        string file = Video(Path.Combine(videos, "电影.mp4"));
        Start();
        VideoPlayerManager.Instance.SendUnityUrl("file://" + videos.Replace("电影", "") + "/%E7%94%B5%E5%BD%B1.mp4");
        // After one second the entry is already in the history and the rows, but nothing plays
        // until about three seconds in.
        Seconds(1);
        ValrevioVideoPlayerFile entry = HistroyPlayListManager.GetInstance().historyPlayList.videoList.Single();
        Assert.Equal(file, entry.videoPath);
        Assert.Equal("电影.mp4", entry.videoName);
        Assert.Single(Rows);
        Assert.False(VideoPlayerManager.Instance.IsPlaying());
        Seconds(2.1f);
        Assert.True(VideoPlayerManager.Instance.mediaPlayer_AVPro.Control.IsPlaying());

        // A path without an extension is not added: four seconds later the history still holds a
        // single entry.
        VideoPlayerManager.Instance.SendUnityUrl("/storage/emulated/0/no-extension");
        Seconds(4);
        Assert.Single(HistroyPlayListManager.GetInstance().historyPlayList.videoList);
        NoScriptErrors();
    }

    [Fact]
    public void PositionIsSavedWhilePlayingResumedOnReplayAndAPlayedToTheEndVideoStartsOver()
    {
        // a lasts 20 seconds, so UMP's Position, read as a fraction of the length, times 20 gives
        // seconds.
        string a = Video(Path.Combine(videos, "a.mkv"), 20), b = Video(Path.Combine(videos, "b.mp4"));
        SaveHistory(a, b);
        Start();
        Rows[0].OnButtonClick();
        Seconds(6);
        // Leaving a after about 6 seconds labels its row Played to 00:00:0x.
        Rows[1].OnButtonClick();
        Frames(2);
        Assert.StartsWith("Played to 00:00:0", RowTime(Rows[0]));
        // Replaying resumes near the saved point: about 6 + 1 = 7 seconds, checked as 5 to 7.5.
        Rows[0].OnButtonClick();
        Seconds(1);
        Assert.InRange(VideoPlayerManager.Instance.umpMediaPlayer.Position * 20, 5f, 7.5f);
        // 18 more seconds run past the 20-second end, so the row reads Played.
        Seconds(18);
        Assert.Equal("Played", RowTime(Rows[0]));
        // A video played to its end restarts at 0, and its lastTime is saved as 00:00:00.
        Rows[0].OnButtonClick();
        Seconds(1);
        Assert.InRange(VideoPlayerManager.Instance.umpMediaPlayer.Position * 20, 0f, 1.5f);
        Assert.Contains("\"lastTime\":\"00:00:00\"", History.Replace(" ", ""));
        NoScriptErrors();
    }

    [Fact]
    public void DeletedEntriesAreGoneAtTheNextStartAndAnUnreadableHistoryIsReplaced()
    {
        string a = Video(Path.Combine(videos, "a.mp4"));
        // Written before start: one entry marked isDelete 1 whose path is a with an x appended,
        // and one live entry for a.
        File.WriteAllText(Path.Combine(dataPath, "HistroyPlayList.json"), "{\"videoList\":[{\"videoName\":\"gone.mp4\",\"videoPath\":\"" + a
            + "x\",\"videoTime\":\"0\",\"playStatus\":\"0\",\"lastTime\":\"0\",\"isDelete\":\"1\",\"fileType\":2},{\"videoName\":\"a.mp4\",\"videoPath\":\""
            + a + "\",\"videoTime\":\"0\",\"playStatus\":\"0\",\"lastTime\":\"0\",\"isDelete\":\"0\",\"fileType\":2}]}");
        // Reading through GetInstance leaves only the live entry, so the deleted one is not
        // carried into the next run.
        Assert.Equal(new[] { a }, HistroyPlayListManager.GetInstance().historyPlayList.videoList.Select(v => v.videoPath));

        // Clearing the static instance makes the broken file below the state the scene starts
        // from. It comes up with no rows, shows AddCenter and writes back an empty videoList.
        HistroyPlayListManager.instance = null;
        File.WriteAllText(Path.Combine(dataPath, "HistroyPlayList.json"), "{ broken");
        Start();
        Assert.Empty(Rows);
        Assert.True(Find("UI/CanvasIndex/AddCenter").activeSelf);
        Assert.Equal("{\"videoList\":[]}", History);
        NoScriptErrors();
    }
}
