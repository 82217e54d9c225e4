/*
 * Checks the settings panels of the player scene. Each test starts the scene, calls the panel
 * handlers directly and steps frames or seconds. It then reads the results from both playback
 * engines, the screen objects and their materials, the UI images and Settings.json. Player and
 * AVPro reach into the VideoPlayerManager singleton, and Saved parses the settings file on every
 * read, so a check sees what is on disk at that moment. Levels in the voice and brightness asserts
 * read as roughly level / 6, for example 3 → 0.5, 4 → 0.66 or 0.67, 5 → 0.83.
 */
using System.IO;
using System.Linq;
using RenderHeads.Media.AVProVideo;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SettingsTests : SceneTest
{
    static VideoPlayerManager Player { get { return VideoPlayerManager.Instance; } }
    /// <summary>
    /// The cast to MediaPlayer.Player exposes the volume, rate and loop fields. If the control were
    /// another type, the cast would throw and fail the test.
    /// </summary>
    static MediaPlayer.Player AVPro { get { return (MediaPlayer.Player)Player.mediaPlayer_AVPro.Control; } }
    /// <summary>
    /// Rereads and parses Settings.json on each access, so a change only shows here once it has
    /// been written to the file.
    /// </summary>
    LocalSetting Saved { get { return JsonUtility.FromJson<LocalSetting>(File.ReadAllText(Path.Combine(dataPath, "Settings.json"))); } }

    [Fact]
    public void VolumeStepsUpDownAndMuteSetBothEnginesLightTheStepsAndAreSaved()
    {
        Start();
        Seconds(2.5f);
        VoiceSetting voice = Find<VoiceSetting>("UI/CanvasSettings/Voice");
        Image icon = Find<Image>("UI/CanvasSettings/Voice/VoiceButton");
        // Volume level 3 sets AVPro to 0.5 and UMP to 50 on its 0–100 scale. The first three step
        // images become fully opaque, while the other four stay at alpha 0.3.
        voice.OnChangeValueClick(3);
        Assert.Equal(0.5f, AVPro.volume);
        Assert.Equal(50f, Player.umpMediaPlayer.Volume);
        Assert.Equal(0.5f, Saved.voiceValue);
        Color[] steps = Enumerable.Range(0, 7).Select(i => Find<Image>("UI/CanvasSettings/Voice/VoicePanel/Step" + i).color).ToArray();
        Assert.All(steps.Take(3), c => Assert.Equal(1f, c.a));
        Assert.All(steps.Skip(3), c => Assert.Equal(0.3f, c.a));
        // One step up gives level 4, 0.67. Six steps down would go below zero but stop at 0, which
        // shows the Mute icon.
        voice.OnUpBtnClick();
        Assert.Equal(0.67f, AVPro.volume);
        for (int i = 0; i < 6; i++) voice.OnDownBtnClick();
        Assert.Equal(0f, AVPro.volume);
        Assert.Equal("Mute", icon.sprite.name);

        // Clicking the icon at zero volume sets 0.5 and switches the icon back to Voice.
        voice.OnClickVoiceIcon();
        Assert.Equal(0.5f, AVPro.volume);
        Assert.Equal("Voice", icon.sprite.name);
        // At level 5 the icon mutes and saves 0. The next click brings back 0.833 and saves it, so
        // unmuting returns the level held just before muting.
        voice.OnChangeValueClick(5);
        voice.OnClickVoiceIcon();
        Assert.Equal(0f, Saved.voiceValue);
        voice.OnClickVoiceIcon();
        Assert.Equal(0.833f, AVPro.volume);
        Assert.Equal(0.833f, Saved.voiceValue);
        NoScriptErrors();
    }

    [Fact]
    public void SettingsFileIsNotRewrittenByChangesInTheStartUpSeconds()
    {
        Start();
        // Changes made right after start are not written: the saved voice stays 0.58 and the
        // brightness is not the level-6 value of 1.
        Find<VoiceSetting>("UI/CanvasSettings/Voice").OnChangeValueClick(6);
        Find<MoreSettingUIManager>("UI/CanvasSettings/More/MoreSettingUI").OnChangeValueClick(6);
        Assert.Equal(0.58f, Saved.voiceValue);
        Assert.NotEqual(1f, Saved.brightValue);
        // Five seconds in, a brightness change is saved as 0.83, while the earlier voice change
        // still never reached the file.
        Seconds(5);
        Find<MoreSettingUIManager>("UI/CanvasSettings/More/MoreSettingUI").OnChangeValueClick(5);
        Assert.Equal(0.83f, Saved.brightValue);
        Assert.Equal(0.58f, Saved.voiceValue);
    }

    [Fact]
    public void SettingPanelsOpenAfterHoverCloseAfterLeavingAndOnlyOneIsOpen()
    {
        Start();
        VoiceSetting voice = Find<VoiceSetting>("UI/CanvasSettings/Voice");
        GameObject voicePanel = Find("UI/CanvasSettings/Voice/VoicePanel");
        // The panel opens on the second frame after hovering, not on the first.
        voice.OnEnterVoiceSetting();
        Frames(1);
        Assert.False(voicePanel.activeSelf);
        Frames(1);
        Assert.True(voicePanel.activeSelf);
        // Leaving the button while the pointer enters the panel itself keeps the panel open.
        voice.OnOutVoiceSetting();
        voicePanel.GetComponent<PointerEnterListener>().OnPointerEnter(null);
        Seconds(1);
        Assert.True(voicePanel.activeSelf);
        // After the pointer leaves the panel, it stays open for four more frames and closes on the
        // fifth.
        voicePanel.GetComponent<PointerEnterListener>().OnPointerExit(null);
        Frames(4);
        Assert.True(voicePanel.activeSelf);
        Frames(1);
        Assert.False(voicePanel.activeSelf);

        // Moving from voice to speed opens the speed panel and closes the voice one, and
        // SecondLevelUI still reports a panel open.
        voice.OnEnterVoiceSetting();
        Frames(2);
        SpeedSetting speed = Find<SpeedSetting>("UI/CanvasSettings/Speed");
        voice.OnOutVoiceSetting();
        speed.OnEnterSpeedSetting();
        Frames(2);
        Assert.True(Find("UI/CanvasSettings/Speed/SpeedPanel").activeSelf);
        Assert.False(voicePanel.activeSelf);
        Assert.True(SecondLevelUI.GetInstance.IsOpen());
        NoScriptErrors();
    }

    [Fact]
    public void SpeedSetsBothEnginesHighlightsTheChoiceAndANewVideoResetsIt()
    {
        SaveHistory(Video(Path.Combine(videos, "a.mp4")), Video(Path.Combine(videos, "b.mkv")));
        Start();
        Rows[0].OnButtonClick();
        SpeedSetting speed = Find<SpeedSetting>("UI/CanvasSettings/Speed");
        // Speed choice 3 gives rate 1.5 on both engines. The pointer leaving after the click must
        // keep choice 3 highlighted, while choice 1 goes back to white.
        speed.OnBtnClickEvent(3);
        speed.OnOutBtnEvent(3);
        Assert.Equal(1.5f, AVPro.rate);
        Assert.Equal(1.5f, Player.umpMediaPlayer.PlayRate);
        Assert.NotEqual(Color.white, Find<TextMeshProUGUI>("UI/CanvasSettings/Speed/SpeedPanel/Speed3").color);
        Assert.Equal(Color.white, Find<TextMeshProUGUI>("UI/CanvasSettings/Speed/SpeedPanel/Speed1").color);
        // Two seconds at 1.5× reach about three seconds of media time on AVPro.
        Seconds(2);
        Assert.Equal(3f, AVPro.GetCurrentTimeMs() / 1000f, 1);
        // Picking another video resets both rates to 1.
        Rows[1].OnButtonClick();
        Assert.Equal(1f, Player.umpMediaPlayer.PlayRate);
        Assert.Equal(1f, AVPro.rate);
        NoScriptErrors();
    }

    [Fact]
    public void EachScreenModeShowsItsScreensAndMarksItsButton()
    {
        Start();
        ModelSetting mode = Find<ModelSetting>("UI/CanvasSettings/Mode");
        Behaviour flat = Find<DisplayUGUI>("Screen2D");
        MeshRenderer eyeL = Find<MeshRenderer>("Screen3D/EyeL"), eyeR = Find<MeshRenderer>("Screen3D/EyeR");
        MeshRenderer sphere = Find<MeshRenderer>("Screen360"), half = Find<MeshRenderer>("Screen180");
        // Shown lists which screens render. 3D counts only when both eye renderers are on, so one
        // eye alone adds nothing.
        string Shown() { return (flat.enabled ? "2D " : "") + (eyeL.enabled && eyeR.enabled ? "3D " : "") + (sphere.enabled ? "360 " : "") + (half.enabled ? "180" : ""); }
        Assert.Equal("2D ", Shown());
        mode.OnClick_3DLR_Model();
        Assert.Equal("3D ", Shown());
        // Top-bottom and left-right 3D use the same pair of eye screens.
        mode.OnClick_3DUD_Model();
        Assert.Equal("3D ", Shown());
        mode.OnClick_360_Model();
        Assert.Equal("360 ", Shown());
        mode.OnClick_180_Model();
        Assert.Equal("180", Shown());
        Assert.Equal(SettingStatusManager.ScreenModel.M_180, SettingStatusManager.GetInstance().model);
        // The chosen mode's button carries its Used sprite, and the others keep their Normal
        // sprite.
        Assert.Equal("ModeUsed3", Find<PlayerUIButton>("UI/CanvasSettings/Mode/M_180").normalSprite.name);
        Assert.Equal("ModeNormal6", Find<PlayerUIButton>("UI/CanvasSettings/Mode/M_360").normalSprite.name);
        // Fish-eye mode turns every screen in Shown off, yet it is still stored as the current
        // model.
        mode.SelectPlayMode(SettingStatusManager.ScreenModel.M_FishEyeLR);
        Assert.Equal("", Shown());
        Assert.Equal(SettingStatusManager.ScreenModel.M_FishEyeLR, SettingStatusManager.GetInstance().model);
        NoScriptErrors();
    }

    [Fact]
    public void EachEyeShowsItsHalfOf3DFramesA360TakesTheEngineOffsetsAndANewVideoStartsIn2D()
    {
        SaveHistory(Video(Path.Combine(videos, "a.mp4")), Video(Path.Combine(videos, "b.mkv")));
        Start();
        Rows[0].OnButtonClick();
        ModelSetting mode = Find<ModelSetting>("UI/CanvasSettings/Mode");
        mode.OnClick_3DUD_Model();
        // Each eye's VideoPlayer is given a texture, then one frame runs before the materials are
        // read.
        foreach (string eye in new[] { "EyeL", "EyeR" }) Find<UnityEngine.Video.VideoPlayer>("Screen3D/" + eye).texture = new Texture2D(64, 64);
        Frames(1);
        // In top-bottom mode each eye shows half the height: left at offset y 0.5, the upper half,
        // and right at 0, the lower half.
        Material left = Find<MeshRenderer>("Screen3D/EyeL").material, right = Find<MeshRenderer>("Screen3D/EyeR").material;
        Assert.Equal(0.5f, left.mainTextureScale.y);
        Assert.Equal(0.5f, left.mainTextureOffset.y);
        Assert.Equal(0f, right.mainTextureOffset.y);
        // In left-right mode the halves split on x instead: left at offset 0, right at 0.5.
        mode.OnClick_3DLR_Model();
        Frames(1);
        Assert.Equal(0.5f, left.mainTextureScale.x);
        Assert.Equal(0f, left.mainTextureOffset.x);
        Assert.Equal(0.5f, right.mainTextureOffset.x);

        // With a.mp4 on AVPro the sphere has scale y 1. After b.mkv starts on UMP the mode is back
        // to 2D, and choosing 360 again gives scale y −1 and offset y 1, a vertical flip.
        mode.OnClick_360_Model();
        Material sphere = Find<MeshRenderer>("Screen360").material;
        Assert.Equal(1f, sphere.mainTextureScale.y);
        Rows[1].OnButtonClick();
        Assert.Equal(SettingStatusManager.ScreenModel.M_2D, SettingStatusManager.GetInstance().model);
        mode.OnClick_360_Model();
        Assert.Equal(-1f, sphere.mainTextureScale.y);
        Assert.Equal(1f, sphere.mainTextureOffset.y);
        NoScriptErrors();
    }

    [Fact]
    public void ScreenScaleFollowsThePlayingVideosSizeAndANewVideoResetsIt()
    {
        // wide.mkv is 640×360 and lasts 40 seconds; four.mp4 takes Video's default size.
        SaveHistory(Video(Path.Combine(videos, "wide.mkv"), 40, 640, 360), Video(Path.Combine(videos, "four.mp4")));
        Start();
        Rows[0].OnButtonClick();
        Frames(3);
        ScreenScaleSettings scale = Find<ScreenScaleSettings>("UI/CanvasSettings/Scale");
        Transform screen = Find("Screen2D").transform;
        // For the wide video, mode 1 gives scale 0.75 × 1, mode 2 gives 1 × 0.5 and mode 3 leaves
        // x at 1.
        scale.OnBtnClickEvent(1);
        Assert.Equal(0.75f, screen.localScale.x, 3);
        Assert.Equal(1f, screen.localScale.y, 3);
        scale.OnBtnClickEvent(2);
        Assert.Equal(1f, screen.localScale.x, 3);
        Assert.Equal(0.5f, screen.localScale.y, 3);
        scale.OnBtnClickEvent(3);
        Assert.Equal(1f, screen.localScale.x, 3);
        // A new video resets the screen to y 1. Mode 3 then gives x 4/3 for four.mp4 and is saved
        // as screenScale 3, and mode 0 returns x to 1.
        Rows[1].OnButtonClick();
        Frames(1);
        Assert.Equal(1f, screen.localScale.y, 3);
        scale.OnBtnClickEvent(3);
        Assert.Equal(4f / 3f, screen.localScale.x, 3);
        Assert.Equal(3, LocalSettingManager.GetInstance().setting.screenScale);
        scale.OnBtnClickEvent(0);
        Assert.Equal(1f, screen.localScale.x, 3);
        NoScriptErrors();
    }

    [Fact]
    public void BrightnessPicksOneOfSevenLevelsSendsItToTheVideoAndLightsTheLevels()
    {
        Start();
        MoreSettingUIManager more = Find<MoreSettingUIManager>("UI/CanvasSettings/More/MoreSettingUI");
        Material videoLight = Find<VideoLightManager>("VideoLight").lightM;
        // Brightness level 4 is 0.66, and the shader gets value × 1.7 + 0.3 = 1.422, the same on
        // the VideoLight material and the 360 screen.
        more.OnChangeValueClick(4);
        Assert.Equal(0.66f * 1.7f + 0.3f, videoLight.GetFloat("_Brightness"), 4);
        Assert.Equal(0.66f * 1.7f + 0.3f, Find<MeshRenderer>("Screen360").material.GetFloat("_Brightness"), 4);
        Assert.Equal(0.66f, LocalSettingManager.GetInstance().setting.brightValue);
        // For level 4, images 0–3 are LevelOn and 4–6 are LevelOff.
        string[] levels = Enumerable.Range(0, 7).Select(i => Find<Image>("UI/CanvasSettings/More/MoreSettingUI/Level" + i).sprite.name).ToArray();
        Assert.Equal(new[] { "LevelOn", "LevelOn", "LevelOn", "LevelOn", "LevelOff", "LevelOff", "LevelOff" }, levels);
        // Three steps up from 0.66 stop at 1.
        more.OnUpBtnClick();
        more.OnUpBtnClick();
        more.OnUpBtnClick();
        Assert.Equal(1f, LocalSettingManager.GetInstance().setting.brightValue);
        // Moving the slider to 0.4 stores 0.38 as brightValue but sends 0.4 × 1.7 + 0.3 = 0.98 to
        // the shader.
        Find<Slider>("UI/CanvasSettings/More/MoreSettingUI/LightSlider").value = 0.4f;
        Assert.Equal(0.38f, LocalSettingManager.GetInstance().setting.brightValue);
        Assert.Equal(0.4f * 1.7f + 0.3f, videoLight.GetFloat("_Brightness"), 4);
        // Three steps down from 0.38 end at 0, with no value below it.
        more.OnDownBtnClick();
        more.OnDownBtnClick();
        more.OnDownBtnClick();
        Assert.Equal(0f, LocalSettingManager.GetInstance().setting.brightValue);
        NoScriptErrors();
    }

    [Fact]
    public void BrightnessMasksAndPanelFollowTheBrightValue()
    {
        Start();
        // brightValue is changed directly and then announced with LoadBrightValue. Both masks then
        // take alpha 0.45, and the bright slider shows 0.5.
        LocalSettingManager.GetInstance().setting.brightValue = 0.5f;
        VALREVIO_Events_Player.Send(VALREVIO_Events_Player.EventsType.LoadBrightValue);
        Assert.Equal(0.45f, Find<SpriteRenderer>("BrightMask").color.a, 4);
        Assert.Equal(0.45f, Find<Image>("UI/CanvasScreen/Mask").color.a, 4);
        BrightSetting bright = Find<BrightSetting>("UI/CanvasSettings/Bright");
        Assert.Equal(0.5f, bright.slider.value);
        // Hovering the panel and then its button shows the message and grows the collider height
        // from 60 to 206. Leaving both restores 60 and hides the message.
        bright.OnEnterBrightSetting();
        bright.OnEnterBtn();
        Assert.True(bright.settingMessage.activeSelf);
        Assert.Equal(206f, bright.settingCollider.size.y);
        bright.OnOutBtn();
        bright.OnOutBrightSetting();
        Assert.Equal(60f, bright.settingCollider.size.y);
        Assert.False(bright.settingMessage.activeSelf);
        // The slider value is set and OnBrightValueChanged is then called explicitly, and the
        // setting takes 0.2 as it is.
        bright.slider.value = 0.2f;
        bright.OnBrightValueChanged();
        Assert.Equal(0.2f, LocalSettingManager.GetInstance().setting.brightValue);
    }

    [Fact]
    public void LoopButtonLoopsBothEnginesAndALoopingVideoRestartsAndCountsAsPlayed()
    {
        // a.mkv lasts 4 seconds, so five seconds of looping play passes the end once.
        SaveHistory(Video(Path.Combine(videos, "a.mkv"), 4));
        Start();
        // The More panel is activated before its loop handler is called.
        Find("UI/CanvasSettings/More/MoreSettingUI").SetActive(true);
        MoreSettingUIManager more = Find<MoreSettingUIManager>("UI/CanvasSettings/More/MoreSettingUI");
        // Loop turns on UMP Loop, the AVPro component's m_Loop and the AVPro player's loop flag,
        // and shows the Loop sprite.
        more.OnLoopBtnClick();
        Assert.True(Player.umpMediaPlayer.Loop);
        Assert.True(Player.mediaPlayer_AVPro.m_Loop);
        Assert.True(AVPro.loop);
        Assert.Equal("Loop", Find<Image>("UI/CanvasSettings/More/MoreSettingUI/Loop").sprite.name);
        string playedTo = null;
        // When EndPlay fires, this captures the first entry's lastTime. A looping video must still
        // save the full 00:00:04 there while playback restarts near position 0.
        VALREVIO_Events_Player.Listen(VALREVIO_Events_Player.EventsType.EndPlay, args => playedTo = HistroyPlayListManager.GetInstance().historyPlayList.videoList[0].lastTime);
        Rows[0].OnButtonClick();
        Seconds(5);
        Assert.True(Player.umpMediaPlayer.IsPlaying);
        Assert.InRange(Player.umpMediaPlayer.Position, 0f, 0.5f);
        Assert.Equal("00:00:04", playedTo);
        // A second click turns looping off again on UMP.
        more.OnLoopBtnClick();
        Assert.False(Player.umpMediaPlayer.Loop);
        NoScriptErrors();
    }

    [Fact]
    public void BackgroundLightSwitchesTheMaskExposureAndIsSavedAndTheEnvironmentLightShowsTheSkybox()
    {
        SaveHistory(Video(Path.Combine(videos, "a.mp4")));
        Start();
        LightSetting light = Find<LightSetting>("UI/CanvasSettings/Light");
        // The background light starts on with mask exposure 3. One click sets exposure 0, swaps to
        // the LightOff sprites and saves isBGLighting false.
        Assert.Equal(3f, light.mask.GetFloat("_Exposure"));
        light.LightClick();
        Assert.Equal(0f, light.mask.GetFloat("_Exposure"));
        Assert.Equal("LightOff", light.lightButton.norSprite.name);
        Assert.Equal("LightOffHover", light.lightButton.targeImage.sprite.name);
        Assert.False(Saved.isBGLighting);

        SettingsManager settings = Find<SettingsManager>("UI/CanvasSettings/Settings");
        GameObject skybox = Find("Skybox");
        // The environment light toggle hides and then shows the Skybox.
        settings.OnClickLightSetting();
        Assert.False(skybox.activeSelf);
        settings.OnClickLightSetting();
        Assert.True(skybox.activeSelf);
        // Once a video starts, the skybox stays on through 299 frames and is hidden by frame 301.
        Rows[0].OnButtonClick();
        Frames(299);
        Assert.True(skybox.activeSelf);
        Frames(2);
        Assert.False(skybox.activeSelf);
        NoScriptErrors();
    }

    [Fact]
    public void SavedBackgroundLightOffIsAppliedAtStart()
    {
        // A saved isBGLighting false is applied at start: exposure 0 and the LightOff sprite, with
        // no click.
        File.WriteAllText(Path.Combine(dataPath, "Settings.json"), "{\"playbackSpeed\":1,\"brightValue\":0.39,\"voiceValue\":0.58,\"screenScale\":0,\"isLighting\":true,\"isBGLighting\":false}");
        Start();
        LightSetting light = Find<LightSetting>("UI/CanvasSettings/Light");
        Assert.Equal(0f, light.mask.GetFloat("_Exposure"));
        Assert.Equal("LightOff", light.lightButton.targeImage.sprite.name);
    }

    [Fact]
    public void FollowHeadMakesTheUiFollowTheHeadSwapsTheLockAndRemindsForThreeSeconds()
    {
        Start();
        SettingsManager settings = Find<SettingsManager>("UI/CanvasSettings/Settings");
        Transform head = Find("Camera").transform, ui = Find("UI").transform;
        // Follow-head mode shows the Lock sprite and the remind message. The UI copies the head
        // rotation within one frame, and the message is gone after three seconds.
        settings.OnClickAngleSetting();
        Assert.Equal("Lock", Find<Image>("UI/CanvasSettings/Settings/Angle").sprite.name);
        Assert.True(Find("UI/CanvasSettings/Settings/RemindReturnMsg").activeSelf);
        head.rotation = Quaternion.Euler(10, 40, 0);
        Frames(1);
        Assert.True(ui.rotation == head.rotation);
        Seconds(3);
        Assert.False(Find("UI/CanvasSettings/Settings/RemindReturnMsg").activeSelf);
        // A second click shows UnLock, and the UI no longer copies a later head turn.
        settings.OnClickAngleSetting();
        Assert.Equal("UnLock", Find<Image>("UI/CanvasSettings/Settings/Angle").sprite.name);
        head.rotation = Quaternion.Euler(0, -30, 0);
        Frames(1);
        Assert.False(ui.rotation == head.rotation);
        NoScriptErrors();
    }

    [Fact]
    public void RecenterFillsTheRingOverThreeSecondsWhileTheUiTurnsToTheHead()
    {
        Start();
        SettingsManager settings = Find<SettingsManager>("UI/CanvasSettings/Settings");
        Transform head = Find("Camera").transform, ui = Find("UI").transform;
        Image ring = Find<Image>("UI/CanvasSettings/Settings/Progress");
        // Recenter fills the Progress ring over three seconds, so 1.5 seconds gives about 0.5, and
        // the UI follows the head meanwhile.
        settings.OnResetCenterClick();
        head.rotation = Quaternion.Euler(0, 25, 0);
        Seconds(1.5f);
        Assert.Equal(0.5f, ring.fillAmount, 2);
        Assert.True(ui.rotation == head.rotation);
        // By 3.1 seconds the ring is hidden and reset to 0, and ResetUiPosition is cleared. After
        // that a head turn no longer moves the UI.
        Seconds(1.6f);
        Assert.False(ring.enabled);
        Assert.Equal(0f, ring.fillAmount);
        Assert.False(SettingStatusManager.GetInstance().ResetUiPosition);
        head.rotation = Quaternion.Euler(0, -25, 0);
        Frames(1);
        Assert.False(ui.rotation == head.rotation);
    }

    [Fact]
    public void ScreenDistanceAndSizeSlidersMoveAndScaleTheScreens()
    {
        Start();
        UIAboutManagr about = Find<UIAboutManagr>("UI");
        // Distance 0.5 places the 2D and 3D screens at z 18.46, while Screen180 stays at 20.
        about.screenDistanceSlider.value = 0.5f;
        about.OnScreenDistanceSliderValueChange();
        Assert.Equal(18.46f, Find("Screen2D").transform.position.z, 3);
        Assert.Equal(18.46f, Find("Screen3D").transform.position.z, 3);
        Assert.Equal(20f, Find("Screen180").transform.position.z, 3);
        // Size 0.5 scales the 2D screen to 1.5 on x and the 3D screen to 1.5 on its z axis.
        about.screenSizeSlider.value = 0.5f;
        about.OnScreenSizeSliderValueChange();
        Assert.Equal(1.5f, Find("Screen2D").transform.localScale.x, 3);
        Assert.Equal(1.5f, Find("Screen3D").transform.localScale.z, 3);
    }
}
