using System.IO;
using UnityEngine;
using Xunit;

public class SettingsFileTests : SceneTest
{
    [Fact]
    public void SettingsAreWrittenWithDefaultsReadBackAndReplacedWhenUnreadable()
    {
        LocalSetting first = LocalSettingManager.GetInstance().setting;
        Assert.Equal(0.39f, first.brightValue);
        string file = Path.Combine(dataPath, "Settings.json");
        Assert.Contains("\"voiceValue\":0.58", File.ReadAllText(file));

        File.WriteAllText(file, "{\"playbackSpeed\":2,\"brightValue\":0.5,\"voiceValue\":0.1,\"screenScale\":0,\"isLighting\":false,\"isBGLighting\":false}");
        Assert.Equal(0.1f, NewSettings().voiceValue);

        File.WriteAllText(file, "not json");
        LocalSetting replaced = NewSettings();
        Assert.Equal(0.58f, replaced.voiceValue);
        Assert.True(replaced.isLighting);
        Assert.False(File.Exists(file));
    }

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
        Assert.Equal("{\"videoList\":[]}", History);
        Assert.Equal("Version 0.2.6", Find<UnityEngine.UI.Text>("UI/CanvasMain/Version").text);
        Assert.Equal("Playlist", Find<TMPro.TextMeshProUGUI>("UI/CanvasMain/Title").text);
        Assert.True(Find("UI/CanvasIndex/AddCenter").activeSelf);
        Assert.False(Find("UI/CanvasIndex/Add").activeSelf);
        Assert.True(Find("UI/CanvasIndex/IndexContent/NullText").activeSelf);
        Assert.True(Find("UI/CanvasMain/TipsText1").activeSelf);
        Assert.True(Find("UI/CanvasMain/Loading/Logo").activeSelf);
        Seconds(3.5f);
        Assert.False(Find("UI/CanvasMain/Loading").activeSelf);
        NoScriptErrors();
    }
}
