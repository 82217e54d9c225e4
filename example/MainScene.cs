// The scene a Unity build would load, built in code (the host's part): each component on its object, the fields
// its code reads wired, blank placeholders for art. See ../../shared/SCENE.md.
using System;
using System.Collections.Generic;
using System.Reflection;
using RenderHeads.Media.AVProVideo;
using TMPro;
using UMP;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Video;

/// <summary>
/// Every component below is wired by field name through reflection, so renaming or removing a field
/// in one of the scripts makes Load throw a MissingMemberException that names the component type
/// and the field.
/// </summary>
public static class MainScene
{
    /// <summary>Builds the scene; Awake and OnEnable run as its components were added, Start on the first frame.</summary>
    public static void Load() { Engine.LoadScene(Build); }

    /// <summary>
    /// The object is parented before SetActive, so active false also leaves its children inactive
    /// in the hierarchy; this is used for panels that start hidden, such as EnterPanel, SelectTime
    /// or the whole FileList panel.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        GameObject go = new GameObject(name);
        // Without a parent the object stays a root of the scene, as Managers, Players, the screens
        // and UI are.
        if (parent != null) go.transform.SetParent(parent.transform);
        go.SetActive(active);
        return go;
    }

    /// <summary>Adds a component and sets its fields (private serialized ones too) by name.</summary>
    static T Add<T>(GameObject go, params (string name, object value)[] fields) where T : Component
    {
        // The component is added before its fields are set, and its Awake and OnEnable run as it
        // is added. So the values passed here are in place only for code that runs later, from
        // Start on, and an Awake must not depend on them.
        T c = go.AddComponent<T>();
        Set(c, fields);
        return c;
    }

    /// <summary>
    /// For each pair, the lookup walks from the object's own type up through its base types. At
    /// each level it looks for a field and then a property with exactly that name, so a member on a
    /// derived type wins over one of the same name further up. If no level has the name, it throws.
    /// A value that does not fit the member's type makes SetValue throw.
    /// </summary>
    static void Set(object target, params (string name, object value)[] fields)
    {
        foreach (var (name, value) in fields)
        {
            // The loop has no exit condition; it ends only at the break after a match or at the
            // throw once the walk has passed the root type.
            for (Type t = target.GetType(); ; t = t.BaseType)
            {
                if (t == null) throw new MissingMemberException(target.GetType().Name, name);
                // DeclaredOnly together with the walk is what reaches private fields of base
                // classes, because GetField on a derived type does not return a base class's
                // private members.
                const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
                FieldInfo f = t.GetField(name, all);
                // At one level a field is tried before a property, so a field and a property
                // sharing a name resolve to the field.
                if (f != null) { f.SetValue(target, value); break; }
                PropertyInfo p = t.GetProperty(name, all);
                if (p != null) { p.SetValue(target, value); break; }
            }
        }
    }

    /// <summary>
    /// A blank sprite that carries only a name, so the scripts can still tell their sprites apart.
    /// </summary>
    static Sprite Sprite(string name) { return new Sprite { name = name }; }
    /// <summary>
    /// The names run from name0 to name plus count minus one; Sprites("FileIcon", 17) gives
    /// FileIcon0 to FileIcon16.
    /// </summary>
    static Sprite[] Sprites(string name, int count)
    {
        Sprite[] sprites = new Sprite[count];
        for (int i = 0; i < count; i++) sprites[i] = Sprite(name + i);
        return sprites;
    }

    static Image ImageObj(string name, GameObject parent, bool active = true) { return Add<Image>(Obj(name, parent, active)); }

    /// <summary>
    /// A button named "Close" gets the sprites CloseNor and CloseHov. The Image is added first, so
    /// it is already on the object when PlayerUIButton_Collider's Awake runs.
    /// </summary>
    static PlayerUIButton_Collider ColliderButton(string name, GameObject parent)
    {
        GameObject go = Obj(name, parent);
        Add<Image>(go);
        return Add<PlayerUIButton_Collider>(go, ("norSprite", Sprite(name + "Nor")), ("hovSprite", Sprite(name + "Hov")));
    }

    /// <summary>
    /// The switch component gets no fields here; its Image, EventTrigger and BoxCollider are
    /// already on the object when it is added.
    /// </summary>
    static PlayerUIButtonSwitch SwitchButton(string name, GameObject parent)
    {
        GameObject go = Obj(name, parent);
        Add<Image>(go);
        Add<EventTrigger>(go);
        Add<BoxCollider>(go);
        return Add<PlayerUIButtonSwitch>(go);
    }

    /// <summary>
    /// Parts are built top-down, and the order of Add calls is the order in which Awake and
    /// OnEnable run. A reference to something built later is filled in afterwards with Set, as for
    /// AutoPlayVideo's displayUGUI, VideoPlayerManager's videoContentManager and the canvases of
    /// UIAboutManagr at the end.
    /// </summary>
    static void Build()
    {
        GameObject managers = Obj("Managers");
        // TimerManager is the first component added, so its Awake runs before any other in the
        // scene.
        Add<TimerManager>(managers);

        GameObject camera = Obj("Camera");
        Add<GSXRHeadTrackObj>(camera);

        GameObject brightMask = Obj("BrightMask");
        // C# evaluates arguments before the call, so the SpriteRenderer is on the object before
        // BrightMaskManager is added. The same pattern recurs below wherever a component is added
        // inside another's field list.
        BrightMaskManager brightMaskManager = Add<BrightMaskManager>(brightMask, ("sp", Add<SpriteRenderer>(brightMask)));

        // Players
        GameObject players = Obj("Players");
        MediaPlayer avpro = Add<MediaPlayer>(players);
        ApplyToMaterial applyToMaterial = Add<ApplyToMaterial>(players);
        UniversalMediaPlayer ump = Add<UniversalMediaPlayer>(players);
        // AVPro's MediaPlayer, ApplyToMaterial and UMP's player share the one Players object.
        // VideoPlayerManager is given both player components and a blank 16 by 16 default texture.
        VideoPlayerManager videoPlayerManager = Add<VideoPlayerManager>(players, ("mediaPlayer_AVPro", avpro), ("umpMediaPlayer", ump),
            ("m_DefaultTexture", new Texture2D(16, 16)));
        // displayUGUI is left unset here because the 2D screen does not exist yet; it is filled in
        // right after DisplayUGUI is added.
        AutoPlayVideo autoPlay = Add<AutoPlayVideo>(players, ("player", avpro), ("applyToMaterial", applyToMaterial));

        // Screens
        GameObject screen2D = Obj("Screen2D");
        ((RectTransform)screen2D.transform).sizeDelta = new Vector2(3840, 2160);
        DisplayUGUI displayUGUI = Add<DisplayUGUI>(screen2D);
        Set(autoPlay, ("displayUGUI", displayUGUI));
        GameObject screen2DAVPro = Obj("Screen2D_AVPro", screen2D);
        Add<RawImage>(screen2DAVPro);
        GameObject screen2DUMP = Obj("Screen2D_UMP", screen2D);
        // Texture2DCtl sits on Screen2D itself, not on a child. It gets both child screens, the
        // UMP one under the name screen2D_MPMP. The RawImage of the UMP child is created in the
        // argument list, so it exists before Texture2DCtl is added.
        Add<Texture2DCtl>(screen2D, ("screen2D_Avpro", screen2DAVPro), ("screen2D_MPMP", screen2DUMP), ("umpMediaPlayer", ump),
            ("screen2DMat", new Material("Screen2D")), ("screen2DImage", Add<RawImage>(screen2DUMP)));
        GameObject screen3D = Obj("Screen3D");
        // Index 0 is the left eye and index 1 the right. ModelSetting later receives them as
        // screen3DL and screen3DR.
        MeshRenderer[] eyes = new MeshRenderer[2];
        for (int i = 0; i < 2; i++)
        {
            GameObject eye = Obj(i == 0 ? "EyeL" : "EyeR", screen3D);
            eyes[i] = Add<MeshRenderer>(eye);
            // Each eye's VideoPlayer is created inside the argument list, so it is on the eye
            // before Move3D is added.
            Add<Move3D>(eye, ("lR", i == 0 ? Move3D.LR.LEFT : Move3D.LR.RIGHT), ("videoPlayer", Add<VideoPlayer>(eye)), ("defaultTexTure", new Texture2D(16, 16)));
        }
        GameObject screen360 = Obj("Screen360");
        MeshRenderer screen360Mesh = Add<MeshRenderer>(screen360);
        // The same MeshRenderer also goes to ModelSetting as screen360.
        Add<Screen3DManager>(screen360, ("mesh", screen360Mesh));
        GameObject screen180 = Obj("Screen180");
        // Screen180 carries only its MeshRenderer. It reaches ModelSetting as screen180 and
        // UIAboutManagr as the only element of screen180s.
        MeshRenderer screen180Mesh = Add<MeshRenderer>(screen180);
        GameObject videoLight = Obj("VideoLight");
        // This one Material instance is shared by VideoLightManager (lightM), LightSetting
        // (lightM) and MoreSettingUIManager (videoM), so a change made through any of them is seen
        // by all three.
        Material videoLightMaterial = new Material("VideoLight");
        Add<VideoLightManager>(videoLight, ("lightRenderer", Add<MeshRenderer>(videoLight)), ("lightM", videoLightMaterial));

        // Prefabs, outside the scene
        GameObject videoRow = Engine.Prefab(new GameObject("VideoItem"));
        // The prefab root is kept out of the scene, but its children are still made with Obj and
        // so are parented under it.
        Add<Image>(videoRow).enabled = false;
        Add<EventTrigger>(videoRow);
        GameObject nameMask = Obj("VideoNameMask", videoRow);
        Add<Text>(Obj("VideoName", nameMask));
        Add<Text>(Obj("VideoTime", videoRow));
        Add<Text>(Obj("VideoTotalTime", videoRow));
        // CheckImage starts inactive.
        Add<Image>(Obj("CheckImage", videoRow, false));
        GameObject close = ColliderButton("Close", videoRow).gameObject;
        Add<ValrevioVideo>(videoRow, ("closeObj", close), ("noCheckSprite", Sprite("NoCheck")), ("checkedSprite", Sprite("Checked")));
        Add<PlayerScrollView>(videoRow);
        // One array of 17 icons is shared by both file-row prefabs and by BackFileManager.
        Sprite[] fileIcons = Sprites("FileIcon", 17);
        // File and folder rows are built identically and differ only in their root's name. Each
        // call makes its own placeholder sprites but uses the shared fileIcons.
        GameObject FileRow(string name)
        {
            GameObject row = Engine.Prefab(new GameObject(name));
            Add<Image>(row).enabled = false;
            Add<EventTrigger>(row);
            Add<Image>(Obj("FileIcon", row));
            // Three Text children are created in this order: NameText, TypeText, PathText.
            foreach (string text in new[] { "NameText", "TypeText", "PathText" }) Add<Text>(Obj(text, row));
            Image radio = ImageObj("Radio", row);
            GameObject open = ColliderButton("Open", row).gameObject;
            Image bg = ImageObj("BG", row);
            // The BG image starts disabled; the Image object itself stays active.
            bg.enabled = false;
            Add<ValrevioFileManager>(row, ("fileIcons", fileIcons), ("noSelectedSprite", Sprite("NoSelected")), ("selectedSprite", Sprite("Selected")),
                ("radioImage", radio), ("openBtnObj", open), ("bgImage", bg));
            Add<PlayerScrollView>(row);
            return row;
        }
        GameObject fileRow = FileRow("FileItem"), folderRow = FileRow("FolderItem");

        // UI
        GameObject ui = Obj("UI");
        // Only the screens and the camera's transform exist at this point; the canvases, masks,
        // sliders and index manager are handed over by the last Set in Build.
        UIAboutManagr about = Add<UIAboutManagr>(ui, ("videoPlayerManager", videoPlayerManager), ("camPose", camera.transform),
            ("screen2D", screen2D), ("screen3D", screen3D), ("screen180s", new[] { screen180 }));

        GameObject canvasMain = Obj("CanvasMain", ui);
        // The tips are passed as GameObjects, not Text components, and ToaskAngle starts inactive.
        Add<CanvasMainManager>(canvasMain, ("tipsText1", Obj("TipsText1", canvasMain)), ("tipsText2", Obj("TipsText2", canvasMain)),
            ("toaskAngleUI", Obj("ToaskAngle", canvasMain, false)));
        GameObject version = Obj("Version", canvasMain);
        Add<Text>(version);
        Add<VersionUI>(version);
        GameObject title = Obj("Title", canvasMain);
        Add<TextMeshProUGUI>(title);
        // The TextMeshProUGUI is added first, so it is on the object before UIText with the key
        // playlist_title.
        Add<UIText>(title, ("key", "playlist_title"));
        GameObject loading = Obj("Loading", canvasMain);
        Add<Loading>(loading, ("logoImage", ImageObj("Logo", loading)));

        // Playlist
        GameObject canvasIndex = Obj("CanvasIndex", ui);
        GameObject indexContent = Obj("IndexContent", canvasIndex);
        // This one Content object, nested as IndexContent, List, Content, goes to
        // IndexContentManager, PlayListSettingManager, PlayPauseSetting and FileListManager (as
        // videoPlayListContent).
        GameObject content = Obj("Content", Obj("List", indexContent));
        GameObject nullText = Obj("NullText", indexContent), nullTextTitle = Obj("NullTextTitle", indexContent);
        Scrollbar scrollbar = Add<Scrollbar>(Obj("Scrollbar", canvasIndex));
        PlayerUIButtonSwitch up = SwitchButton("Up", canvasIndex), down = SwitchButton("Down", canvasIndex);
        // Each of these objects carries only a Beat component, under CanvasIndex.
        GameObject Beating(string name) { GameObject go = Obj(name, canvasIndex); Add<Beat>(go); return go; }
        // AddCenter is passed both to IndexContentManager as addBtnObj and to
        // PlayListSettingManager as addCenterBtnObj.
        GameObject addButton = Beating("Add"), editorButton = Beating("Editor"), cancelButton = Beating("Cancel"),
            allSelect = Beating("AllSelect"), addCenter = Beating("AddCenter");
        GameObject delete = Obj("Delete", canvasIndex);
        // Delete is a plain object. Its child Inner carries the collider button, with sprites
        // InnerNor and InnerHov, and Inner's own child Text holds the label.
        Add<TextMeshProUGUI>(Obj("Text", ColliderButton("Inner", delete).gameObject));
        GameObject enterPanel = Obj("EnterPanel", canvasIndex, false), maskPanel = Obj("MaskPanel", canvasIndex, false);
        GameObject cleanButton = Obj("CleanButton", canvasIndex), cleanBg = Obj("CleanBg", canvasIndex, false);
        GameObject videoListPanelMask = Obj("VideoListPanelMask", canvasIndex, false);
        IndexContentManager indexContentManager = Add<IndexContentManager>(indexContent, ("content", content), ("videoPrefab", videoRow),
            ("addBtnObj", addCenter), ("scrollbar", scrollbar), ("buttonSwitchUp", up), ("buttonSwitchDown", down));
        Add<PlayListSettingManager>(canvasIndex, ("addBtnObj", addButton), ("editorBtnObj", editorButton), ("cancelBtnObj", cancelButton),
            ("allSeletedBtnObj", allSelect), ("deletedBtnObj", delete), ("hoverEnableSprite", Sprite("DeleteHover")),
            ("hoverDisEnableSprite", Sprite("DeleteHoverOff")), ("enterPanelObj", enterPanel), ("maskPanelObj", maskPanel),
            ("addCenterBtnObj", addCenter), ("nullText", nullText), ("nullTextTitle", nullTextTitle), ("content", content));
        Add<CanvasIndexManager>(canvasIndex, ("IndexContent", indexContent), ("cleanButton", cleanButton), ("cleanBg", cleanBg));
        // Set here because IndexContentManager did not exist when VideoPlayerManager was added.
        Set(videoPlayerManager, ("videoContentManager", indexContentManager));

        // Settings bar
        GameObject canvasSettings = Obj("CanvasSettings", ui);
        Set(videoPlayerManager, ("videoNameText", Add<Text>(Obj("VideoName", canvasSettings))), ("videoTimeText", Add<Text>(Obj("VideoTime", canvasSettings))));
        GameObject timeSlider = Obj("TimeSlider", canvasSettings);
        Slider videoTimeSlider = Add<Slider>(timeSlider);
        GameObject handle = Obj("Handle", timeSlider);
        Add<Image>(handle);
        // Set reaches properties as well as fields, so the handle can be assigned on the Slider by
        // name.
        Set(videoTimeSlider, ("handleRect", (RectTransform)handle.transform));
        Set(videoPlayerManager, ("videoTimeSlider", videoTimeSlider));
        GameObject selectTime = Obj("SelectTime", timeSlider, false);
        Add<Text>(Obj("Text", selectTime));
        // The EventTrigger is created in the argument list, so it is already on TimeSlider when
        // VedioTimeSliderManager is added.
        Add<VedioTimeSliderManager>(timeSlider, ("selectTime", selectTime), ("video", videoPlayerManager), ("slider", videoTimeSlider),
            ("sliderTrigger", Add<EventTrigger>(timeSlider)));
        // PlayerUISlider shares the same Slider as VedioTimeSliderManager and VideoPlayerManager.
        Add<PlayerUISlider>(timeSlider, ("slider", videoTimeSlider));

        GameObject playPause = Obj("PlayPause", canvasSettings);
        GameObject play = Obj("Play", playPause);
        Add<Image>(play);
        // An Image is added only when the object has none; Unity's Object converts to false when
        // it is null. Play already has one, so there only the EventTrigger is added.
        EventTrigger Trigger(GameObject go) { if (!go.GetComponent<Image>()) Add<Image>(go); return Add<EventTrigger>(go); }
        // Arguments run left to right, so Play gets its EventTrigger before its PlayerUIButton.
        // That button starts with the pause sprites.
        Add<PlayPauseSetting>(playPause, ("video", videoPlayerManager), ("isPlayNormal", Sprite("PlayNormal")), ("isPlayHover", Sprite("PlayHover")),
            ("isPauseNormal", Sprite("PauseNormal")), ("isPauseHover", Sprite("PauseHover")), ("playTrigger", Trigger(play)),
            ("playUIButton", Add<PlayerUIButton>(play, ("normalSprite", Sprite("PauseNormal")), ("highlightSprite", Sprite("PauseHover")))),
            ("backTrigger", Trigger(Obj("Back", playPause))), ("forwardTrigger", Trigger(Obj("Forward", playPause))),
            ("back10Trigger", Trigger(Obj("Back10", playPause))), ("forward10Trigger", Trigger(Obj("Forward10", playPause))), ("content", content));

        GameObject voice = Obj("Voice", canvasSettings);
        GameObject voiceButton = Obj("VoiceButton", voice);
        Add<Image>(voiceButton);
        GameObject voicePanel = Obj("VoicePanel", voice);
        PlayerUIButton_Collider[] voiceSteps = new PlayerUIButton_Collider[7];
        // The steps are named Step0 to Step6. Each one is first a sprite button and is then
        // switched to colour mode by ColourButton.
        for (int i = 0; i < 7; i++) voiceSteps[i] = ColourButton(ColliderButton("Step" + i, voicePanel));
        // disableColor is white at 30 percent opacity.
        Add<VoiceSetting>(voice, ("disableColor", new Color(1, 1, 1, 0.3f)), ("normalSprite", Sprite("Voice")), ("hoverSprite", Sprite("VoiceHover")),
            ("normalMuteSprite", Sprite("Mute")), ("hoverMuteSprite", Sprite("MuteHover")),
            ("voiceBtn", Add<PlayerUIButton>(voiceButton, ("normalSprite", Sprite("Voice")), ("highlightSprite", Sprite("VoiceHover")))),
            ("audioSlider", Add<Slider>(Obj("AudioSlider", voice))), ("settingMessage", voicePanel),
            ("settingMessagePointerListener", Add<PointerEnterListener>(voicePanel)), ("videoPlayManager", videoPlayerManager), ("valueUIBtnCollider", voiceSteps));

        GameObject speed = Obj("Speed", canvasSettings);
        GameObject speedPanel = Obj("SpeedPanel", speed, false);
        TextMeshProUGUI[] speedTexts = new TextMeshProUGUI[5];
        // The five texts are named Speed0 to Speed4, under SpeedPanel, which starts hidden.
        for (int i = 0; i < 5; i++) speedTexts[i] = Add<TextMeshProUGUI>(Obj("Speed" + i, speedPanel));
        Add<SpeedSetting>(speed, ("videoPlayManager", videoPlayerManager), ("umpMediaPlayer", ump), ("bg", speedPanel),
            ("bgPointerListener", Add<PointerEnterListener>(speedPanel)), ("speedTexts", speedTexts));

        GameObject scale = Obj("Scale", canvasSettings);
        TextMeshProUGUI[] scaleTexts = new TextMeshProUGUI[4];
        for (int i = 0; i < 4; i++) scaleTexts[i] = Add<TextMeshProUGUI>(Obj("Scale" + i, scale));
        // The scaler gets Screen2D's RectTransform, whose size was set to 3840 by 2160 above, and
        // four texts named Scale0 to Scale3.
        Add<ScreenScaleSettings>(scale, ("screen2D", (RectTransform)screen2D.transform), ("screenScaleTexts", scaleTexts));

        GameObject mode = Obj("Mode", canvasSettings);
        List<PlayerUIButton> modeButtons = new List<PlayerUIButton>();
        // Buttons are created in the enum's declaration order and named after each value, so the
        // list index matches the value's position in ScreenModel.
        foreach (SettingStatusManager.ScreenModel m in Enum.GetValues(typeof(SettingStatusManager.ScreenModel)))
        {
            GameObject button = Obj(m.ToString(), mode);
            Add<Image>(button);
            modeButtons.Add(Add<PlayerUIButton>(button));
        }
        GameObject modePanel = Obj("ModePanel", mode, false);
        // Each of the three sprite lists holds 12 placeholders, named for example ModeNormal0 to
        // ModeNormal11.
        Add<ModelSetting>(mode, ("playerButtons", modeButtons), ("spritesNormal", new List<Sprite>(Sprites("ModeNormal", 12))),
            ("spritesHighlight", new List<Sprite>(Sprites("ModeHighlight", 12))), ("spritesUsed", new List<Sprite>(Sprites("ModeUsed", 12))),
            ("settingMessage", modePanel), ("settingMessagePointerListener", Add<PointerEnterListener>(modePanel)), ("screen2D", displayUGUI),
            ("screen360", screen360Mesh), ("screen3DL", eyes[0]), ("screen3DR", eyes[1]), ("screen180", screen180Mesh));

        // ModelSetting's Awake creates SettingStatusManager.instance, which LanguageManager's Awake reads.
        Add<LanguageManager>(managers);
        // GameStart and EnvironmentManager go on Managers only after the whole settings bar and
        // LanguageManager, so their Awake runs after those components' Awake.
        Add<GameStart>(managers);
        GameObject skybox = Obj("Skybox");
        Add<EnvironmentManager>(managers, ("skybox", skybox));

        GameObject light = Obj("Light", canvasSettings);
        GameObject lightButton = Obj("LightButton", light);
        Add<Image>(lightButton);
        // The slider lives under MoreSettingUI, which is built further down, so it is assigned
        // there. LightSetting and MoreSettingUIManager then receive the same Slider.
        Slider lightSlider = null;
        GameObject bright = Obj("Bright", canvasSettings);
        GameObject brightPanel = Obj("BrightPanel", bright, false);
        // BrightSetting's BoxCollider and its Slider are both created in the argument list, before
        // BrightSetting itself.
        Add<BrightSetting>(bright, ("settingMessage", brightPanel), ("csm", brightMaskManager), ("settingCollider", Add<BoxCollider>(bright)),
            ("slider", Add<Slider>(Obj("BrightSlider", bright))));

        GameObject more = Obj("More", canvasSettings);
        GameObject moreUI = Obj("MoreSettingUI", more);
        GameObject moreBg = Obj("BG", moreUI);
        lightSlider = Add<Slider>(Obj("LightSlider", moreUI));
        PlayerUIButton_Collider[] levels = new PlayerUIButton_Collider[7];
        // These seven Level buttons stay sprite buttons, unlike the colour-lit volume steps.
        for (int i = 0; i < 7; i++) levels[i] = ColliderButton("Level" + i, moreUI);
        // The Mask material is shared as LightSetting's mask and MoreSettingUIManager's
        // skyMaterial.
        Material mask = new Material("Mask");
        // The light button's PlayerUIButton_Collider gets no sprites of its own; the four on and
        // off sprites go to LightSetting instead.
        LightSetting lightSetting = Add<LightSetting>(light, ("lightButton", Add<PlayerUIButton_Collider>(lightButton)), ("isLightOnNor", Sprite("LightOn")),
            ("isLightOnHov", Sprite("LightOnHover")), ("isLightOffNor", Sprite("LightOff")), ("isLightOffHov", Sprite("LightOffHover")),
            ("lightSlider", lightSlider), ("mask", mask), ("lightM", videoLightMaterial));
        Add<MoreSettingUIManager>(moreUI, ("disableSprite", Sprite("LevelOff")), ("enableSprite", Sprite("LevelOn")), ("lightSlider", lightSlider),
            ("skyMaterial", mask), ("videoM", videoLightMaterial), ("ligthUIBtnColliders", levels), ("loopImage", ImageObj("Loop", moreUI)),
            ("unLoopSprite", Sprite("UnLoop")), ("loopSprite", Sprite("Loop")), ("lightSetting", lightSetting));
        Add<MoreSetting>(more, ("moreSettingUI", moreUI), ("bgPointListener", Add<PointerEnterListener>(moreBg)));

        GameObject settings = Obj("Settings", canvasSettings);
        GameObject angle = Obj("Angle", settings);
        Add<Image>(angle);
        // Like the light button, the angle button gets no sprites; the lock and unlock sprites go
        // to AngleSetting.
        Add<PlayerUIButton_Collider>(angle);
        Add<AngleSetting>(angle, ("normalLockSprite", Sprite("Lock")), ("hoverLockSprite", Sprite("LockHover")),
            ("normalUnLockSprite", Sprite("UnLock")), ("hoverUnLockSprite", Sprite("UnLockHover")));
        Image progress = ImageObj("Progress", settings);
        // Only the Image is disabled; the Progress object stays active.
        progress.enabled = false;
        Add<SettingsManager>(settings, ("remindReturnMsg", Obj("RemindReturnMsg", settings)), ("progressImage", progress));

        // Both masks start inactive and are handed to UIAboutManagr at the end of Build.
        GameObject settingPanelMask = Obj("SettingPanelMask", canvasSettings, false), settingPanelMask2 = Obj("SettingPanelMask2", canvasSettings, false);
        Slider screenDistance = Add<Slider>(Obj("ScreenDistance", canvasSettings)), screenSize = Add<Slider>(Obj("ScreenSize", canvasSettings));

        // Add-file panel, opened by the Add button
        GameObject canvasAddFile = Obj("FileList", ui, false);
        // Everything under FileList is built while that panel is inactive.
        GameObject fileContent = Obj("Content", canvasAddFile);
        Add<PlayContent>(fileContent);
        GameObject allSelectFiles = ImageObj("AllSelect", canvasAddFile).gameObject;
        GameObject enterAdd = ImageObj("EnterAdd", canvasAddFile).gameObject;
        Add<TextMeshProUGUI>(Obj("Text", enterAdd));
        GameObject back = Obj("Back", canvasAddFile);
        Add<Image>(back);
        Add<Image>(Obj("FileIcon", back));
        Add<Text>(Obj("TextName", back));
        // BackFileManager uses the same 17-icon array as the file rows.
        Add<BackFileManager>(back, ("fileIcons", fileIcons));
        // The file list has its own Up and Down switch buttons and its own Scrollbar, separate
        // from the playlist's. videoPlayListContent is the playlist's Content object.
        Add<FileListManager>(canvasAddFile, ("content", fileContent), ("filePrefab", fileRow), ("fileFolderPrefab", folderRow),
            ("buttonSwitchUp", SwitchButton("Up", canvasAddFile)), ("buttonSwitchDown", SwitchButton("Down", canvasAddFile)),
            ("scrollbar", Add<Scrollbar>(Obj("Scrollbar", canvasAddFile))), ("allSelecteButton", allSelectFiles), ("enterAddButton", enterAdd),
            ("normalSprite", Sprite("AddNormal")), ("hoverSprite", Sprite("AddHover")), ("videoPlayListContent", content));
        Add<AddFileManager>(canvasAddFile);

        GameObject quitPanel = Obj("QuitPanel", ui, false);
        GameObject canvasScreen = Obj("CanvasScreen", ui);
        Add<CanvasScreenManager>(canvasScreen, ("mask", ImageObj("Mask", canvasScreen)));
        GameObject preview = Obj("Preview", ui);
        Add<RawImage>(preview);
        // The VideoPlayer is created in the argument list, so it is on Preview before MoveTest is
        // added.
        Add<MoveTest>(preview, ("videoPlayer", Add<VideoPlayer>(preview)), ("nullSprite", new Texture2D(16, 16)));

        // This is the last step of Build, so UIAboutManagr's Awake and OnEnable ran while all of
        // these were still unset.
        Set(about, ("canvasMain", canvasMain), ("canvasIndex", canvasIndex), ("canvasSettings", canvasSettings), ("canvasAddFile", canvasAddFile),
            ("settingPanelMask", settingPanelMask), ("settingPanelMask2", settingPanelMask2), ("videoListPanelMask", videoListPanelMask),
            ("quitPanel", quitPanel), ("indexContentManager", indexContentManager), ("screenDistanceSlider", screenDistance), ("screenSizeSlider", screenSize));
    }

    /// <summary>A volume step lights by colour, not sprite.</summary>
    static PlayerUIButton_Collider ColourButton(PlayerUIButton_Collider button)
    {
        // This runs after ColliderButton has already added the component, so these values arrive
        // after its Awake ran. The Nor and Hov sprites set by ColliderButton remain in place.
        Set(button, ("bChangeColor", true), ("norColor", Color.white), ("hoverColor", new Color(1f, 0.3f, 0f, 1f)));
        return button;
    }
}
