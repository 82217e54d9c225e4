/*
 * Drives the add-file panel as a user would: each test writes files under the test folder, starts
 * the scene, opens the panel and clicks rows found by path, then checks the panel's selection
 * list, row labels and which canvases are visible. Row and Label go through
 * FileListManager.Instance, so they work only after Start and OpenAddFile.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class AddFileTests : SceneTest
{
    static FileListManager Panel { get { return FileListManager.Instance; } }

    /// <summary>
    /// Only active rows count, and trailing slashes are trimmed on both sides, so "/x/y/" matches
    /// "/x/y"; Single throws when no row or more than one matches, failing the test.
    /// </summary>
    static ValrevioFileManager Row(string path)
    {
        return Panel.allValrevioFileManagerList.Single(r => r.gameObject.activeSelf && r.file.path.TrimEnd('/') == path.TrimEnd('/'));
    }

    static string Label(ValrevioFileManager row, string child) { return row.transform.Find(child).GetComponent<Text>().text; }

    [Fact]
    public void ChosenFolderIsAddedToTheHistoryAndItsFirstFilePlays()
    {
        Video(Path.Combine(videos, "a.mp4"));
        Video(Path.Combine(videos, "b.mkv"));
        // notes.txt beside the two videos shows that the "2 videos" count leaves out files that
        // are not videos.
        File.WriteAllText(Path.Combine(videos, "notes.txt"), "");
        Start();
        OpenAddFile();
        Assert.True(Find("UI/FileList").activeSelf);
        Assert.False(Find("UI/CanvasIndex").activeSelf);
        ValrevioFileManager folder = Row(videos);
        Assert.Equal("2 videos", Label(folder, "TypeText"));
        // Clicking the folder row selects its files; EnterAdd then adds them to the history, both
        // in memory and in the saved History JSON, and closes the panel.
        folder.GetComponent<PlayerScrollView>().OnButtonClick();
        Find<EventTrigger>("UI/FileList/EnterAdd").OnPointerClick(null);
        Assert.False(Find("UI/FileList").activeSelf);
        Assert.Equal(2, HistroyPlayListManager.GetInstance().historyPlayList.videoList.Count);
        Assert.Equal(2, JsonUtility.FromJson<ValrevioVideoPlayerFileList>(History).videoList.Count);
        // After a few frames the index shows both rows, and the entry at CurrentVideoListIndex
        // must be the file the panel chose to play.
        Frames(3);
        Assert.Equal(2, Rows.Count);
        VideoPlayerManager player = VideoPlayerManager.Instance;
        Assert.Equal(Panel.valrevioVideoPlayFile.videoPath, HistroyPlayListManager.GetInstance().historyPlayList.videoList[player.CurrentVideoListIndex].videoPath);
        Assert.True(player.IsPlaying());
        NoScriptErrors();
    }

    [Fact]
    public void FolderSelectionFollowsItsFilesAndSelectAllTogglesEveryRow()
    {
        string sub = Path.Combine(videos, "sub");
        string c = Video(Path.Combine(sub, "c.avi")), d = Video(Path.Combine(sub, "d.mp4"));
        // A second folder, other, shows that selecting sub picks only sub's two files.
        Video(Path.Combine(videos, "other", "g.mp4"));
        Start();
        OpenAddFile();
        ValrevioFileManager folder = Row(sub);
        folder.OnPointClick();
        Assert.Equal(2, Panel.selectedValrevioFileList.Count);
        folder.OnOpenBtnClick();
        ValrevioFileManager fileC = Row(c);
        Assert.Equal("avi", Label(fileC, "TypeText"));
        // Deselecting one file of a fully selected folder leaves only d selected and turns the
        // folder's radio to NoSelected; selecting it again restores Selected.
        fileC.OnPointClick();
        Assert.Equal(new[] { d }, Panel.selectedValrevioFileList.Select(f => f.path));
        Assert.Equal("NoSelected", folder.transform.Find("Radio").GetComponent<Image>().sprite.name);
        fileC.OnPointClick();
        Assert.Equal("Selected", folder.transform.Find("Radio").GetComponent<Image>().sprite.name);

        // Select-all toggles: the first call selects c and d, the second clears the list and the
        // folder's radio. OrderBy is there because selection order is not asserted.
        Panel.OnSelectAllVideoButtonClick();
        Assert.Equal(new[] { c, d }, Panel.selectedValrevioFileList.Select(f => f.path).OrderBy(p => p));
        Panel.OnSelectAllVideoButtonClick();
        Assert.Empty(Panel.selectedValrevioFileList);
        Assert.Equal("NoSelected", folder.transform.Find("Radio").GetComponent<Image>().sprite.name);
        NoScriptErrors();
    }

    [Fact]
    public void BackStepsFromFolderToScanToStorageRootsThenCloses()
    {
        string sdCard = Path.Combine(videos, "card");
        Video(Path.Combine(sdCard, "e.mp4"));
        Video(Path.Combine(sdCard, "sub", "f.mp4"));
        // With VR_PLAYER_SDCARD set, the roots screen offers an SD card before internal storage.
        Environment.SetEnvironmentVariable("VR_PLAYER_SDCARD", sdCard);
        Start();
        OpenAddFile();
        Row(sdCard).OnOpenBtnClick();
        Assert.Single(Panel.allValrevioFileManagerList, r => r.gameObject.activeSelf);
        Input.PressKey(KeyCode.Escape);
        Frames(1);
        Scanned();
        Assert.True(Row(sdCard).gameObject.activeSelf);
        Panel.OnBackBtnClick();
        Frames(1);
        Transform content = Find("UI/FileList/Content").transform;
        Assert.Equal(new[] { "SD card", "Internal storage" }, Enumerable.Range(0, content.childCount)
            .Select(i => content.GetChild(i).Find("NameText").GetComponent<Text>().text));
        content.GetChild(0).GetComponent<ValrevioFileManager>().OnPointClick();
        Scanned();
        Assert.Equal("e.mp4", Label(Row(Path.Combine(sdCard, "e.mp4")), "NameText"));
        Row(Path.Combine(sdCard, "sub")).OnOpenBtnClick();
        // Back from the subfolder returns to the scan; a second back from a scan reached through a
        // root closes the panel and shows the index canvas again.
        Panel.OnBackBtnClick();
        Frames(1);
        Panel.OnBackBtnClick();
        Assert.False(Find("UI/FileList").activeSelf);
        Assert.True(Find("UI/CanvasIndex").activeSelf);

        // A null value removes the variable, so with no SD card a single back closes the panel.
        Environment.SetEnvironmentVariable("VR_PLAYER_SDCARD", null);
        OpenAddFile();
        Panel.OnBackBtnClick();
        Assert.False(Find("UI/FileList").activeSelf);
        NoScriptErrors();
    }
}
