/*
 * Exercises small scene parts one at a time: the timer service, the loading logo, hover and click
 * effects of several button components, row prefab copies, the index list's page buttons, the beat
 * animation, touchpad scrolling, the file list's back row and the file-type helpers. Tests advance
 * the scene clock with Seconds or Frames and then read transforms, colours and sprite names, so
 * the asserted numbers fix the timings and step sizes.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TimerTests : SceneTest
{
    [Fact]
    public void OneShotLoopingAndCountedTimersWithPauseResumeAndRemove()
    {
        Start();
        List<string> fired = new List<string>();
        TimerManager timers = TimerManager.Instance;
        timers.AddTimeEvent(() => fired.Add("once"), 0.25f);
        int loop = timers.AddTimeEvent(() => fired.Add("loop"), 0.2f, true, 0.2f);
        // A zero delay and a count of 3: this timer fires once on each of the first three frames.
        int counted = timers.AddTimeEvent(() => fired.Add("count"), 0, 3);
        // Timers due in the same frame fire in the order they were added: loop before count, and
        // once, added first, before count in the frame it falls due.
        Frames(3);
        Assert.Equal(new[] { "count", "loop", "count", "once", "count" }, fired);
        fired.Clear();
        timers.PauseTimerEvent(loop);
        // Nothing fires while the loop is paused, since the one-shot and the three counted runs
        // are already spent.
        Frames(4);
        Assert.Empty(fired);
        timers.ResumeTimerEvent(loop);
        Frames(2);
        Assert.Equal(new[] { "loop" }, fired);
        // Removing the live loop returns true; the counted timer has finished its three runs, so
        // removing it returns false.
        Assert.True(timers.RemoveTimerEvent(loop));
        Frames(4);
        Assert.Single(fired);
        Assert.False(timers.RemoveTimerEvent(counted));
    }
}

public class PartsTests : SceneTest
{
    [Fact]
    public void LogoShowsTwoSecondsFadesThenHidesWithItsCanvas()
    {
        Start();
        Image logo = Find<Image>("UI/CanvasMain/Loading/Logo");
        Seconds(1.8f);
        Assert.Equal(1f, logo.color.a);
        Seconds(0.5f);
        Assert.InRange(logo.color.a, 0.4f, 0.7f);
        Seconds(1);
        Assert.False(logo.gameObject.activeSelf);
        Assert.False(Find("UI/CanvasMain/Loading").activeSelf);
    }

    [Fact]
    public void HoveredButtonLiftsOverTenTimerTicksAndSinksBack()
    {
        Start();
        GameObject go = new GameObject("Lift");
        go.SetActive(false);
        go.AddComponent<Image>();
        PlayerUIButton_Collider button = go.AddComponent<PlayerUIButton_Collider>();
        // bMoveUp is private, so reflection sets it while the object is still inactive; the flag
        // is in place before the object becomes active.
        typeof(PlayerUIButton_Collider).GetField("bMoveUp", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(button, true);
        go.SetActive(true);
        button.OnPointerEnter(null);
        // Entering scales to 1.1 at once; the lift rises one unit a frame, y 5 after five frames,
        // and stops at 10, so eleven frames still give 10.
        Assert.Equal(1.1f, go.transform.localScale.x, 3);
        Frames(5);
        Assert.Equal(5f, go.transform.localPosition.y, 3);
        Frames(6);
        Assert.Equal(10f, go.transform.localPosition.y, 3);
        // Leaving restores scale 1 at once, and ten frames bring y from 10 back to 0.
        button.OnPointerExit(null);
        Assert.Equal(1f, go.transform.localScale.x, 3);
        Frames(10);
        Assert.Equal(0f, go.transform.localPosition.y, 3);
    }

    [Fact]
    public void RowPrefabCopyFindsItsChildrenAndIsDestroyedAtTheEndOfTheFrame()
    {
        SaveHistory(Video(System.IO.Path.Combine(videos, "a.mp4")));
        Start();
        ValrevioVideo row = Rows[0];
        Assert.Equal("a.mp4", row.transform.Find("VideoNameMask/VideoName").GetComponent<Text>().text);
        Assert.Equal("Not played", RowTime(row));
        // The row's closeObj must differ from the prefab's, so a copy does not share the prefab's
        // child objects.
        Assert.NotSame(row.closeObj, Find<IndexContentManager>("UI/CanvasIndex/IndexContent").videoPrefab.GetComponent<ValrevioVideo>().closeObj);
        // Destroy is deferred: the row still tests true right after the call and reads false, and
        // leaves Rows, only after the frame.
        Object.Destroy(row.gameObject);
        Assert.True(row);
        Frames(1);
        Assert.False(row);
        Assert.Empty(Rows);
    }

    [Fact]
    public void ButtonsHoverBySpriteOrColourAndScaleBack()
    {
        Start();
        PlayerUIButton play = Find<PlayerUIButton>("UI/CanvasSettings/PlayPause/Play");
        // Hovering swaps the sprite from its Normal to its Hover variant and scales to 1.1;
        // leaving restores both.
        play.SteamVrLaserPointer_PointerIn();
        Assert.Equal("PauseHover", play.selfImage.sprite.name);
        Assert.Equal(1.1f, play.transform.localScale.x, 3);
        play.SteamVrLaserPointer_PointerOut();
        Assert.Equal("PauseNormal", play.selfImage.sprite.name);
        Assert.Equal(1f, play.transform.localScale.x, 3);

        PlayerUIButton_Collider level = Find<PlayerUIButton_Collider>("UI/CanvasSettings/Voice/VoicePanel/Step6");
        Color before = level.targeImage.color;
        string hovered = "";
        // The target image takes hoverColor while hovered and gets its earlier colour back; the
        // two listeners fire in pointer order, giving "in out".
        level.mOnEnter.AddListener(() => hovered += "in ");
        level.mOnOut.AddListener(() => hovered += "out");
        level.OnPointerEnter(null);
        Assert.Equal(level.hoverColor, level.targeImage.color);
        level.OnPointerExit(null);
        Assert.Equal(before, level.targeImage.color);
        Assert.Equal("in out", hovered);
        PlayerUIButton_Collider close = Find<PlayerUIButton_Collider>("UI/CanvasSettings/Light/LightButton");
        close.OnPointerClick(null);
        Assert.Equal("LightOnHover", close.targeImage.sprite.name);

        GameObject label = new GameObject("Label");
        label.AddComponent<Text>();
        PlayerUIButtonText text = label.AddComponent<PlayerUIButtonText>();
        Frames(1);
        text.SteamVrLaserPointer_PointerIn();
        Assert.Equal(1.1f, label.transform.localScale.x, 3);
        text.SteamVrLaserPointer_PointerOut();
        Assert.Equal(1f, label.transform.localScale.x, 3);
        NoScriptErrors();
    }

    [Fact]
    public void SliderHandleGrowsOnHoverAndAReleaseWithNothingHitEndsADrag()
    {
        SaveHistory(Video(System.IO.Path.Combine(videos, "a.mkv")));
        Start();
        Rows[0].OnButtonClick();
        Frames(3);
        PlayerUISlider handle = Find<PlayerUISlider>("UI/CanvasSettings/TimeSlider");
        handle.SteamVrLaserPointer_PointerIn();
        Assert.Equal(1.1f, Find("UI/CanvasSettings/TimeSlider/Handle").transform.localScale.x, 3);
        handle.SteamVrLaserPointer_PointerOut();
        Assert.Equal(1f, Find("UI/CanvasSettings/TimeSlider/Handle").transform.localScale.x, 3);
        // Position is a fraction of the 40 s clip, so a release with nothing hit seeks to 0.25 ×
        // 40 = 10 and hides the time label.
        Find<Slider>("UI/CanvasSettings/TimeSlider").value = 0.25f;
        Find<VedioTimeSliderManager>("UI/CanvasSettings/TimeSlider").OnDrag(0);
        VALREVIO_Events_Player.Send(VALREVIO_Events_Player.EventsType.UIEventButtonUpWithoutHit);
        Assert.Equal(10f, VideoPlayerManager.Instance.umpMediaPlayer.Position * 40, 1);
        Assert.False(Find("UI/CanvasSettings/TimeSlider/SelectTime").activeSelf);
        NoScriptErrors();
    }

    [Fact]
    public void PageButtonsFollowTheScrollOfALongListAndAreDimmedWhenOff()
    {
        string[] files = new string[7];
        for (int i = 0; i < 7; i++) files[i] = Video(System.IO.Path.Combine(videos, i + ".mp4"));
        SaveHistory(files);
        // With seven rows, Up starts enabled and Down disabled and dimmed to alpha 0.5.
        Start(2);
        PlayerUIButtonSwitch up = Find<PlayerUIButtonSwitch>("UI/CanvasIndex/Up"), down = Find<PlayerUIButtonSwitch>("UI/CanvasIndex/Down");
        Assert.True(up.GetComponent<UnityEngine.EventSystems.EventTrigger>().enabled);
        Assert.False(down.GetComponent<UnityEngine.EventSystems.EventTrigger>().enabled);
        Assert.Equal(0.5f, down.GetComponent<Image>().color.a);
        // The scrollbar reaches value 1 within a second; the page buttons swap states one frame
        // later.
        Find<IndexContentManager>("UI/CanvasIndex/IndexContent").SliderMoveUp();
        Seconds(1);
        Assert.Equal(1f, Find<Scrollbar>("UI/CanvasIndex/Scrollbar").value);
        Frames(1);
        Assert.False(up.GetComponent<UnityEngine.EventSystems.EventTrigger>().enabled);
        Assert.True(down.GetComponent<UnityEngine.EventSystems.EventTrigger>().enabled);
        Assert.Equal(1f, down.GetComponent<Image>().color.a);
        NoScriptErrors();
    }

    [Fact]
    public void BeatRestsThenGrowsAndShrinksBack()
    {
        Start();
        Beat beat = Find<Beat>("UI/CanvasIndex/AddCenter");
        // firsTime is the rest before the first beat: scale is still 1 at 0.5 s, has grown by 0.8
        // s and is back near 1 by 2 s.
        beat.firsTime = 0.5f;
        beat.StartBeat();
        Seconds(0.5f);
        Assert.Equal(1f, beat.transform.localScale.x, 3);
        Seconds(0.3f);
        Assert.InRange(beat.transform.localScale.x, 1.05f, 1.3f);
        Seconds(1.2f);
        Assert.InRange(beat.transform.localScale.x, 1f, 1.05f);
        beat.StopBeat();
    }

    [Fact]
    public void TouchpadSlidesScrollTheFileList()
    {
        Start();
        OpenAddFile();
        RectTransform list = Find<RectTransform>("UI/FileList/Content");
        // The positions imply a step of 10 units a frame: two frames take y from −30 to −10 after
        // the upward slide of 50, and three more reach 20.
        VALREVIO_Events_Player.Send(VALREVIO_Events_Player.EventsType.TouchPadSlideDown, 30);
        Frames(5);
        Assert.Equal(-30f, list.anchoredPosition3D.y);
        VALREVIO_Events_Player.Send(VALREVIO_Events_Player.EventsType.TouchPadSlideUp, 50);
        Frames(2);
        Assert.Equal(-10f, list.anchoredPosition3D.y);
        Frames(5);
        Assert.Equal(20f, list.anchoredPosition3D.y);
    }

    [Fact]
    public void BackRowShowsItsIconAndHoverAndRowClicksReachTheirFileOrVideo()
    {
        SaveHistory(Video(System.IO.Path.Combine(videos, "a.mp4")));
        Video(System.IO.Path.Combine(videos, "b.mkv"));
        Start();
        Rows[0].GetComponent<PlayerScrollView>().SteamVrLaserPointer_PointerClick();
        Frames(2);
        Assert.True(VideoPlayerManager.Instance.IsPlaying());

        OpenAddFile();
        Frames(1);
        BackFileManager back = Find<BackFileManager>("UI/FileList/Back");
        // SetBackFile(1) shows fileIcons[1]; the row's background Image is on while hovered and
        // off after a click.
        back.SetBackFile(1);
        Assert.Same(back.fileIcons[1], Find<Image>("UI/FileList/Back/FileIcon").sprite);
        back.OnButtonEnter();
        Assert.True(back.GetComponent<Image>().enabled);
        back.OnButtonOut();
        back.OnButtonClick();
        Assert.False(back.GetComponent<Image>().enabled);
        ValrevioFileManager folder = FileListManager.Instance.allValrevioFileManagerList.Find(r => r.file.path == videos);
        // A pointer click on the folder row selects both videos in it.
        folder.GetComponent<PlayerScrollView>().SteamVrLaserPointer_PointerClick();
        Assert.Equal(2, FileListManager.Instance.selectedValrevioFileList.Count);
        NoScriptErrors();
    }
}

public class FileUtilsTests : SceneTest
{
    [Fact]
    public void FileTypesFilesFoldersAndDisks()
    {
        // Lookup ignores case ("MKV") and maps "3gp" to ThreeGP; an unknown extension gives None.
        Assert.Equal(FileType.MKV, FileUtils.GetFileType("MKV"));
        Assert.Equal(FileType.ThreeGP, FileUtils.GetFileType("3gp"));
        Assert.Equal(FileType.None, FileUtils.GetFileType("txt"));
        System.IO.File.WriteAllText(System.IO.Path.Combine(videos, "a.RMVB"), "");
        System.IO.File.WriteAllText(System.IO.Path.Combine(videos, "b.rm"), "");
        System.IO.File.WriteAllText(System.IO.Path.Combine(videos, "c.Mp4"), "");
        System.IO.Directory.CreateDirectory(System.IO.Path.Combine(videos, "sub"));
        var files = FileUtils.GetFiles(videos);
        // Only the .RMVB and .rm files are expected, not c.Mp4; the subfolder comes from
        // GetForders. OrderBy sorts by enum value.
        Assert.Equal(new[] { FileType.RMVB, FileType.RM }, files.ConvertAll(f => f.type).OrderBy(t => t).ToArray());
        var folders = FileUtils.GetForders(videos);
        Assert.Equal(FileType.Forder, folders.Single().type);
        Assert.EndsWith("sub", folders.Single().path);
        Assert.Contains(FileUtils.GetDisk(), d => d.type == FileType.Disk && d.path == "/");
    }
}
