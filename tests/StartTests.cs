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
