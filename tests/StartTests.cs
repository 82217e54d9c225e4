/*
 * Scene tests that drive the app's startup, settings file, system-language texts and Escape-key
 * handling through helpers inherited from SceneTest. They check scene objects by path, files under
 * dataPath and singleton state. Start, Frames and Seconds advance the scene. NoScriptErrors comes
 * last, so script errors logged at any step are caught.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class SettingsFileTests : SceneTest
{
    [Fact]
    public void SettingsAreWrittenWithDefaultsReadBackAndReplacedWhenUnreadable()
    {
        // The first GetInstance call finds no settings file, so defaults are expected and written
        // out, and the file must hold the default voiceValue.
        LocalSetting first = LocalSettingManager.GetInstance().setting;
        Assert.Equal(0.39f, first.brightValue);
        string file = Path.Combine(dataPath, "Settings.json");
        Assert.Contains("\"voiceValue\":0.58", File.ReadAllText(file));

        // A valid hand-written file must be read back by a fresh instance, so voiceValue becomes
        // 0.1.
        File.WriteAllText(file, "{\"playbackSpeed\":2,\"brightValue\":0.5,\"voiceValue\":0.1,\"screenScale\":0,\"isLighting\":false,\"isBGLighting\":false}");
        Assert.Equal(0.1f, NewSettings().voiceValue);

        // Unparsable content makes a fresh instance fall back to defaults (voiceValue 0.58,
        // isLighting true) and leaves no settings file behind.
        File.WriteAllText(file, "not json");
        LocalSetting replaced = NewSettings();
        Assert.Equal(0.58f, replaced.voiceValue);
        Assert.True(replaced.isLighting);
        Assert.False(File.Exists(file));
    }

    /// <summary>
    /// Clears the private static instance field so the next GetInstance builds a new manager that
    /// reads the file again; without this the cached settings would be returned.
    /// </summary>
    static LocalSetting NewSettings()
    {
        typeof(LocalSettingManager).GetField("instance", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).SetValue(null, null);
        return LocalSettingManager.GetInstance().setting;
    }
}

public class StartTests : SceneTest
{
    [Fact]
    public void FirstStartWritesFilesShowsEnglishTextsEmptyStateAndHidesTheLogo()
    {
        Start();
        Assert.True(File.Exists(Path.Combine(dataPath, "Settings.json")));
        // With no saved history, startup is expected to write a list with no videos.
        Assert.Equal("{\"videoList\":[]}", History);
        Assert.Equal("Version 0.2.6", Find<UnityEngine.UI.Text>("UI/CanvasMain/Version").text);
        Assert.Equal("Playlist", Find<TMPro.TextMeshProUGUI>("UI/CanvasMain/Title").text);
        Assert.True(Find("UI/CanvasIndex/AddCenter").activeSelf);
        Assert.False(Find("UI/CanvasIndex/Add").activeSelf);
        Assert.True(Find("UI/CanvasIndex/IndexContent/NullText").activeSelf);
        Assert.True(Find("UI/CanvasMain/TipsText1").activeSelf);
        Assert.True(Find("UI/CanvasMain/Loading/Logo").activeSelf);
        // The loading overlay with its logo must be hidden after 3.5 seconds.
        Seconds(3.5f);
        Assert.False(Find("UI/CanvasMain/Loading").activeSelf);
        NoScriptErrors();
    }
}

public class LanguageTests : SceneTest
{
    [Theory]
    [InlineData(SystemLanguage.ChineseTraditional, "版本号：0.2.6")]
    [InlineData(SystemLanguage.Korean, "버전 0.2.6")]
    [InlineData(SystemLanguage.Unknown, "Version 0.2.6")]
    public void TextsComeFromTheSystemLanguageWithEnglishForOthers(SystemLanguage language, string version)
    {
        // Set before Start so the texts are chosen from this language when the scene starts;
        // Unknown is expected to give English.
        Application.systemLanguage = language;
        Start();
        Assert.Equal(version, Find<UnityEngine.UI.Text>("UI/CanvasMain/Version").text);
    }
}

public class ReturnAndQuitTests : SceneTest
{
    /// <summary>
    /// Presses Escape and advances one frame so the scene's update code sees the key.
    /// </summary>
    static void Return()
    {
        Input.PressKey(KeyCode.Escape);
        Frames(1);
    }

    [Fact]
    public void ReturnOpensAndClosesTheQuitPanelAndQuitSavesHistoryAndSettings()
    {
        Start();
        Return();
        Assert.True(Find("UI/QuitPanel").activeSelf);
        Assert.True(Find("UI/CanvasSettings/SettingPanelMask").activeSelf);
        Return();
        Assert.False(Find("UI/QuitPanel").activeSelf);

        // Deleting both files first shows that QuitApp writes the history file itself, while
        // settings appear only after OnApplicationQuit is sent.
        File.Delete(Path.Combine(dataPath, "HistroyPlayList.json"));
        File.Delete(Path.Combine(dataPath, "Settings.json"));
        Find<UIAboutManagr>("UI").QuitApp();
        Assert.True(Engine.QuitRequested);
        Assert.True(File.Exists(Path.Combine(dataPath, "HistroyPlayList.json")));
        Engine.SendAll("OnApplicationQuit");
        Assert.True(File.Exists(Path.Combine(dataPath, "Settings.json")));
        NoScriptErrors();
    }

    [Fact]
    public void ReturnUndoesFollowHeadEditModeAndRecenterInOnePressBeforeQuitting()
    {
        // One saved video gives the playlist a row for edit mode to select.
        SaveHistory(Video(Path.Combine(videos, "a.mp4")));
        Start();
        Find<SettingsManager>("UI/CanvasSettings/Settings").OnClickAngleSetting();
        Find<PlayListSettingManager>("UI/CanvasIndex").OnEditorClick();
        Find<SettingsManager>("UI/CanvasSettings/Settings").OnResetCenterClick();
        Frames(1);
        Assert.True(Find<UnityEngine.UI.Image>("UI/CanvasSettings/Settings/Progress").enabled);
        // A single press is expected to end angle follow, edit mode and recentering together,
        // without opening the quit panel.
        Return();
        Assert.False(SettingStatusManager.GetInstance().AngleStatus);
        Assert.False(PlayListSettingManager.InEditorState);
        Assert.False(SettingStatusManager.GetInstance().ResetUiPosition);
        Assert.False(Find<UnityEngine.UI.Image>("UI/CanvasSettings/Settings/Progress").enabled);
        Assert.False(Find("UI/QuitPanel").activeSelf);

        Find<PlayListSettingManager>("UI/CanvasIndex").OnEditorClick();
        Rows[0].OnButtonClick();
        Find<PlayListSettingManager>("UI/CanvasIndex").OnShowEnterPanel();
        // With the enter panel open, Escape closes only that panel and edit mode stays on.
        Return();
        Assert.False(Find("UI/CanvasIndex/EnterPanel").activeSelf);
        Assert.True(PlayListSettingManager.InEditorState);
        NoScriptErrors();
    }
}
