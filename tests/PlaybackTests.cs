/*
 * Plays generated clips through both engines, AVPro for .mp4 and UMP for .mkv as these tests
 * expect, checking play and pause, seeks, the time slider, next and previous, the end of a clip,
 * when the menus hide and return, the preview and which screen shows. Clips run 40 s, as the clock
 * "/ 00:00:40" shows, unless Video gets a length such as 8 or 6. The static helpers read the
 * players afresh on each use, so they reflect the current frame.
 */
using System.IO;
using RenderHeads.Media.AVProVideo;
using UMP;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class PlaybackTests : SceneTest
{
    static VideoPlayerManager Player { get { return VideoPlayerManager.Instance; } }
    static PlayPauseSetting Buttons { get { return Find<PlayPauseSetting>("UI/CanvasSettings/PlayPause"); } }
    static string Clock { get { return Find<Text>("UI/CanvasSettings/VideoTime").text; } }
    static Slider TimeSlider { get { return Find<Slider>("UI/CanvasSettings/TimeSlider"); } }
    /// <summary>
    /// GetCurrentTimeMs is in milliseconds, so 32000 reads as 32.
    /// </summary>
    static float AVProSeconds { get { return Player.mediaPlayer_AVPro.Control.GetCurrentTimeMs() / 1000f; } }
    /// <summary>
    /// Position is a fraction of Length in milliseconds: 0.5 × 40000 / 1000 = 20 s.
    /// </summary>
    static float UmpSeconds { get { return Player.umpMediaPlayer.Position * Player.umpMediaPlayer.Length / 1000f; } }

    [Fact]
    public void PlayButtonIsInertWithAnEmptyListStartsTheFirstRowAndTogglesEitherEngine()
    {
        string mp4 = Video(Path.Combine(videos, "a.mp4")), mkv = Video(Path.Combine(videos, "b.mkv"));
        Start(2);
        // With an empty list the Play trigger is disabled and dimmed to alpha 0.5, and a click
        // starts nothing.
        Assert.False(Find<EventTrigger>("UI/CanvasSettings/PlayPause/Play").enabled);
        Assert.Equal(0.5f, Find<Image>("UI/CanvasSettings/PlayPause/Play").color.a);
        Buttons.OnClickPlayButton();
        Frames(2);
        Assert.False(Player.IsPlaying());

        // Entries added straight to the history reach the button through PlayListChanged, one
        // frame later.
        HistroyPlayListManager.GetInstance().AddVideoPlayFile(new ValrevioVideoPlayerFile { videoName = "a.mp4", videoPath = mp4, videoTime = "0",
            lastTime = "0", isDelete = "0", playStatus = "0", fileType = (int)FileType.MP4 });
        HistroyPlayListManager.GetInstance().AddVideoPlayFile(new ValrevioVideoPlayerFile { videoName = "b.mkv", videoPath = mkv, videoTime = "0",
            lastTime = "0", isDelete = "0", playStatus = "0", fileType = (int)FileType.MKV });
        VALREVIO_Events_Player.Send(VALREVIO_Events_Player.EventsType.PlayListChanged);
        Frames(1);
        Assert.True(Find<EventTrigger>("UI/CanvasSettings/PlayPause/Play").enabled);
        // Play starts the first row on AVPro with the PlayNormal sprite; a second click pauses it,
        // shows PauseNormal and marks the row Paused.
        Buttons.OnClickPlayButton();
        Frames(2);
        Assert.True(Player.mediaPlayer_AVPro.Control.IsPlaying());
        Assert.Equal("PlayNormal", Find<Image>("UI/CanvasSettings/PlayPause/Play").sprite.name);
        Buttons.OnClickPlayButton();
        Assert.False(Player.mediaPlayer_AVPro.Control.IsPlaying());
        Assert.Equal("PauseNormal", Find<Image>("UI/CanvasSettings/PlayPause/Play").sprite.name);
        Assert.Equal("Paused", RowTime(Rows[0]));

        // The .mkv row plays on UMP; the same button then pauses it (state Paused) and resumes it.
        Rows[1].OnButtonClick();
        Frames(3);
        Buttons.OnClickPlayButton();
        Frames(2);
        Assert.Equal(PlayerState.Paused, Player.umpMediaPlayer._mediaPlayer.State);
        Buttons.OnClickPlayButton();
        Frames(2);
        Assert.True(Player.umpMediaPlayer.IsPlaying);
        Assert.Equal("PlayNormal", Find<Image>("UI/CanvasSettings/PlayPause/Play").sprite.name);
        NoScriptErrors();
    }

    [Fact]
    public void AVProSeeksClampAtTheStartAndNearTheEndPlayingAndPaused()
    {
        SaveHistory(Video(Path.Combine(videos, "a.mp4")));
        Start(2);
        Assert.False(Find<EventTrigger>("UI/CanvasSettings/PlayPause/Forward").enabled);
        Assert.Equal(0.5f, Find<Image>("UI/CanvasSettings/PlayPause/Back10").color.a);
        Rows[0].OnButtonClick();
        Seconds(2);
        Assert.True(Find<EventTrigger>("UI/CanvasSettings/PlayPause/Forward").enabled);
        float at = AVProSeconds;
        // Forward adds 15 s and back takes 15 s, clamped at 0: from about 2 s, +15 −15 −15 ends at
        // 0.
        Buttons.OnPlayForwardClick();
        Assert.Equal(at + 15, AVProSeconds, 2);
        Buttons.OnPlayBackClick();
        Buttons.OnPlayBackClick();
        Assert.Equal(0, AVProSeconds);
        // Three forwards give 15, 30 and then 31, not 45: while playing, a forward seek stops 9 s
        // before the end.
        Buttons.OnPlayForwardClick();
        Buttons.OnPlayForwardClick();
        Buttons.OnPlayForwardClick();
        Assert.Equal(31, AVProSeconds, 2);

        Buttons.OnClickPlayButton();
        // Paused, +10 from 31 stops at 32, 8 s before the end, and the clock updates at once.
        Buttons.OnPlayForward10Click();
        Assert.Equal(32, AVProSeconds, 2);
        Assert.Equal("00:00:32 / 00:00:40", Clock);
        Assert.Equal(0.825f, TimeSlider.value, 3);
        // Back 10 goes 32, 22, 12, 2, then 0, with the slider at 0.
        Buttons.OnPlayBack10Click();
        Assert.Equal(22, AVProSeconds, 2);
        Assert.Equal("00:00:22 / 00:00:40", Clock);
        Buttons.OnPlayBack10Click();
        Buttons.OnPlayBack10Click();
        Buttons.OnPlayBack10Click();
        Assert.Equal(0, AVProSeconds);
        Assert.Equal(0, TimeSlider.value);
        NoScriptErrors();
    }

    [Fact]
    public void UmpSeeksClampAtTheStartAndNearTheEndPlayingAndPaused()
    {
        SaveHistory(Video(Path.Combine(videos, "a.mkv")));
        Start(2);
        Rows[0].OnButtonClick();
        Seconds(2);
        float at = UmpSeconds;
        // On UMP forward seeks stop 1 s before the end: about 17 + 15 + 15 = 47 ends at 39.
        Buttons.OnPlayForwardClick();
        Assert.Equal(at + 15, UmpSeconds, 1);
        Buttons.OnPlayForwardClick();
        Buttons.OnPlayForwardClick();
        Assert.Equal(39, UmpSeconds, 1);
        Buttons.OnPlayBack10Click();
        Assert.Equal(29, UmpSeconds, 1);

        // Paused, two +10 seeks from 29 reach 39 and stay there, slider 39 / 40 = 0.975; four back
        // seeks go 29, 19, 9, 0.
        Frames(1);
        Buttons.OnClickPlayButton();
        Frames(2);
        Buttons.OnPlayForward10Click();
        Buttons.OnPlayForward10Click();
        Assert.Equal(39, UmpSeconds, 1);
        Assert.Equal(0.975f, TimeSlider.value, 3);
        Assert.Equal("00:00:39 / 00:00:40", Clock);
        Buttons.OnPlayBack10Click();
        Buttons.OnPlayBack10Click();
        Buttons.OnPlayBack10Click();
        Buttons.OnPlayBack10Click();
        Assert.Equal(0, UmpSeconds);
        Assert.Equal(0, TimeSlider.value);
        NoScriptErrors();
    }

    [Fact]
    public void TimeSliderShowsTheTimeWhileDraggedSeeksOnReleaseAndIsInertWhenIdleOrAPanelIsOpen()
    {
        SaveHistory(Video(Path.Combine(videos, "a.mkv")));
        Start(2);
        Assert.False(TimeSlider.interactable);
        Rows[0].OnButtonClick();
        Frames(3);
        Assert.True(TimeSlider.interactable);
        VedioTimeSliderManager drag = Find<VedioTimeSliderManager>("UI/CanvasSettings/TimeSlider");
        TimeSlider.value = 0.5f;
        // The label shows the time at the slider value, 0.5 × 40 s = 00:00:20, at the x given to
        // OnDrag; a frame of playback leaves the dragged value alone.
        drag.OnDrag(120);
        Assert.Equal("00:00:20", Find<Text>("UI/CanvasSettings/TimeSlider/SelectTime/Text").text);
        Assert.Equal(120, Find<RectTransform>("UI/CanvasSettings/TimeSlider/SelectTime").anchoredPosition3D.x);
        Frames(1);
        Assert.Equal(0.5f, TimeSlider.value);
        // Releasing hides the label and seeks UMP to that 20 s.
        drag.OffDrag();
        Assert.False(Find("UI/CanvasSettings/TimeSlider/SelectTime").activeSelf);
        Assert.Equal(20, UmpSeconds, 1);

        // An open second-level panel makes the slider inert and disables its trigger.
        SecondLevelUI.GetInstance.OpenSecondUI(Find("UI/CanvasSettings/Speed/SpeedPanel"));
        Frames(1);
        Assert.False(TimeSlider.interactable);
        Assert.False(Find<EventTrigger>("UI/CanvasSettings/TimeSlider").enabled);
        NoScriptErrors();
    }

    [Fact]
    public void NextAndPreviousWrapAroundTheList()
    {
        SaveHistory(Video(Path.Combine(videos, "a.mp4")), Video(Path.Combine(videos, "b.mkv")), Video(Path.Combine(videos, "c.mp4")),
            Video(Path.Combine(videos, "d.mp4")), Video(Path.Combine(videos, "e.mp4")));
        Start(2);
        // Next from the last of five rows wraps to 0, then goes to 1, the .mkv on UMP; two
        // Previous clicks go to 0 and wrap to 4, and the index list scrolls to value 1.
        Rows[4].OnButtonClick();
        Frames(2);
        Buttons.OnToNextVideoPlayClick();
        Frames(2);
        Assert.Equal(0, Player.CurrentVideoListIndex);
        Buttons.OnToNextVideoPlayClick();
        Frames(2);
        Assert.Equal(1, Player.CurrentVideoListIndex);
        Assert.True(Player.umpMediaPlayer.IsPlaying);
        Buttons.OnToLastVideoPlayClick();
        Buttons.OnToLastVideoPlayClick();
        Frames(2);
        Assert.Equal(4, Player.CurrentVideoListIndex);
        Assert.Equal(1f, Find<Scrollbar>("UI/CanvasIndex/Scrollbar").value);
        NoScriptErrors();
    }

    [Fact]
    public void AVProStopsAtTheEndOnlyAfterItsGraceThenMarksPlayedFallsBackTo2DAndShowsTheMenus()
    {
        // An 8 s clip: by 10 s it is finished and its length stored as 00:00:08, yet the row is
        // not Played; only after the further frames is it Played, with the clock cleared, the 2D
        // screen back instead of the 3D eye, and both menus shown.
        SaveHistory(Video(Path.Combine(videos, "a.mp4"), 8));
        Start(2);
        Rows[0].OnButtonClick();
        Find<ModelSetting>("UI/CanvasSettings/Mode").OnClick_3DLR_Model();
        Seconds(10);
        Assert.False(Find("UI/CanvasSettings").activeSelf);
        Assert.True(Player.mediaPlayer_AVPro.Control.IsFinished());
        Assert.Equal("00:00:08", HistroyPlayListManager.GetInstance().historyPlayList.videoList[0].videoTime);
        Assert.NotEqual("Played", RowTime(Rows[0]));
        Frames(300 - 102);
        Assert.Equal("Played", RowTime(Rows[0]));
        Assert.Equal("", Clock);
        Assert.True(Find<DisplayUGUI>("Screen2D").enabled);
        Assert.False(Find<MeshRenderer>("Screen3D/EyeL").enabled);
        Assert.True(Find("UI/CanvasSettings").activeSelf);
        Assert.True(Find("UI/CanvasIndex").activeSelf);
        NoScriptErrors();
    }

    [Fact]
    public void UmpStopsAtTheEndMarksPlayedAndShowsTheMenus()
    {
        SaveHistory(Video(Path.Combine(videos, "a.mkv"), 6));
        Start(2);
        Rows[0].OnButtonClick();
        // UMP has no such wait: at 5.5 s the menus are hidden, and by 7 s the 6 s clip has
        // stopped, is Played and the menus are back.
        Seconds(5.5f);
        Assert.False(Find("UI/CanvasSettings").activeSelf);
        Seconds(1.5f);
        Assert.False(Player.umpMediaPlayer.IsPlaying);
        Assert.Equal("Played", RowTime(Rows[0]));
        Assert.Equal("", Clock);
        Assert.True(Find("UI/CanvasSettings").activeSelf);
        NoScriptErrors();
    }

    [Fact]
    public void MenusHideAfterFiveSecondsOfPlaybackAndComeBackOnUiFocusPauseStopAndReturnAndFollowTheHeadHeight()
    {
        SaveHistory(Video(Path.Combine(videos, "a.mp4")), Video(Path.Combine(videos, "b.mkv")));
        Start(2);
        Rows[0].OnButtonClick();
        // The menus hide between 4.5 s and 5.5 s of playback; EnterUIToRefreshCurrentHideTime
        // brings the settings back the next frame.
        Seconds(4.5f);
        Assert.True(Find("UI/CanvasIndex").activeSelf);
        Seconds(1);
        Assert.False(Find("UI/CanvasIndex").activeSelf);
        Assert.False(Find("UI/CanvasSettings").activeSelf);
        VALREVIO_Events_Player.Send(VALREVIO_Events_Player.EventsType.EnterUIToRefreshCurrentHideTime, true);
        Frames(1);
        Assert.True(Find("UI/CanvasSettings").activeSelf);
        // While paused the menus stay up, here for 8 s.
        Buttons.OnClickPlayButton();
        Seconds(8);
        Assert.True(Find("UI/CanvasSettings").activeSelf);

        Buttons.OnClickPlayButton();
        Seconds(6);
        Assert.False(Find("UI/CanvasSettings").activeSelf);
        // Stopping AVPro shows the menus on the next frame; pausing the UMP clip brings the index
        // back within two frames.
        Player.mediaPlayer_AVPro.Stop();
        Frames(1);
        Assert.True(Find("UI/CanvasSettings").activeSelf);
        Rows[1].OnButtonClick();
        Seconds(6);
        Assert.False(Find("UI/CanvasIndex").activeSelf);
        Buttons.OnClickPlayButton();
        Frames(2);
        Assert.True(Find("UI/CanvasIndex").activeSelf);

        Buttons.OnClickPlayButton();
        Seconds(6);
        Input.PressKey(KeyCode.Escape);
        Frames(1);
        Assert.True(Find("UI/QuitPanel").activeSelf);
        Assert.True(Find("UI/CanvasIndex").activeSelf);

        // The settings canvas follows the camera's height, one frame later.
        Find("Camera").transform.position = new Vector3(0, 1.6f, 0);
        Frames(1);
        Assert.Equal(1.6f, Find("UI/CanvasSettings").transform.localPosition.y, 3);
        NoScriptErrors();
    }

    [Fact]
    public void TestMp4InTheDataFolderPlaysLoopingAtHalfVolumeFourSecondsAfterStart()
    {
        // test.mp4 in the data folder starts by itself between 3.8 s and 4.1 s, looping at volume
        // 0.5; the cast throws if Control is another type.
        Video(Path.Combine(dataPath, "test.mp4"));
        Start();
        Seconds(3.8f);
        Assert.False(Player.mediaPlayer_AVPro.Control.IsPlaying());
        Seconds(0.3f);
        MediaPlayer.Player control = (MediaPlayer.Player)Player.mediaPlayer_AVPro.Control;
        Assert.True(control.IsPlaying());
        Assert.True(control.loop);
        Assert.Equal(0.5f, control.volume);
        Assert.True(Find<ApplyToMaterial>("Players").isPlay);
        Assert.True(Find<DisplayUGUI>("Screen2D").isPlay);
        NoScriptErrors();
    }

    [Fact]
    public void PreviewFitsTheFrame720HighAtMost1280WideAndShowsThePlaceholderWithoutAVideo()
    {
        SaveHistory(Video(Path.Combine(videos, "a.mp4")));
        Start(2);
        RawImage preview = Find<RawImage>("UI/Preview");
        MoveTest fit = Find<MoveTest>("UI/Preview");
        Assert.Same(fit.nullSprite, preview.texture);
        Rows[0].OnButtonClick();
        UnityEngine.Video.VideoPlayer frames = Find<UnityEngine.Video.VideoPlayer>("UI/Preview");
        // 640×720 already fits 720 high, so width stays 640; 4096×1024 at 720 high would be 2880
        // wide, so width is capped at 1280.
        frames.texture = new Texture2D(640, 720);
        Frames(1);
        Assert.Equal(new Vector2(640, 720).x, Find<RectTransform>("UI/Preview").sizeDelta.x);
        frames.texture = new Texture2D(4096, 1024);
        Frames(1);
        Assert.Equal(1280, Find<RectTransform>("UI/Preview").sizeDelta.x);
        Assert.Same(frames.texture, preview.texture);
        // Selecting all rows and cleaning the list brings back the placeholder.
        Find<IndexContentManager>("UI/CanvasIndex/IndexContent").OnSelectedAllVideo();
        Find<CanvasIndexManager>("UI/CanvasIndex").CleanPlayList();
        Frames(1);
        Assert.Same(fit.nullSprite, preview.texture);
        NoScriptErrors();
    }

    [Fact]
    public void TheScreenOfThePlayingEngineIsShownAndFedTheUmpTexture()
    {
        SaveHistory(Video(Path.Combine(videos, "a.mkv")), Video(Path.Combine(videos, "b.mp4")));
        Start(2);
        // The .mkv activates the UMP screen and feeds it UMP's static videoTexture; the .mp4
        // switches to the AVPro screen a frame later.
        Rows[0].OnButtonClick();
        Frames(3);
        Assert.True(Find("Screen2D/Screen2D_UMP").activeSelf);
        Assert.False(Find("Screen2D/Screen2D_AVPro").activeSelf);
        Assert.NotNull(UniversalMediaPlayer.videoTexture);
        Assert.Same(UniversalMediaPlayer.videoTexture, Find<RawImage>("Screen2D/Screen2D_UMP").texture);
        Rows[1].OnButtonClick();
        Frames(1);
        Assert.True(Find("Screen2D/Screen2D_AVPro").activeSelf);
        Assert.False(Find("Screen2D/Screen2D_UMP").activeSelf);
        NoScriptErrors();
    }
}
