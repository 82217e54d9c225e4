/*
 * Switches the video display between a flat UI surface and four mesh surfaces according to the
 * chosen screen model. It stores that model in SettingStatusManager and keeps the matching mode
 * button showing its used sprite. Models arrive through the public OnClick handlers,
 * SelectPlayMode, or VALREVIO_Events_Player events. A PlayNewVideo event, or EndPlay carrying
 * true, brings back the flat surface. Each OnClick handler sets which surfaces are enabled and
 * then calls SetModel, which swaps button sprites by the model's integer value. Update runs a
 * hover timer that opens the settings message after a short hover and hides it once the pointer
 * has left both the button and the panel.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using RenderHeads.Media.AVProVideo;

public class ModelSetting : MonoBehaviour
{
    /// <summary>
    /// SetModel indexes this list and the three sprite lists by the ScreenModel integer value. They
    /// must therefore be parallel and hold an entry for each model value that reaches SetModel.
    /// </summary>
    public List<PlayerUIButton> playerButtons;

    public List<Sprite> spritesNormal;
    public List<Sprite> spritesHighlight;
    public List<Sprite> spritesUsed;
    /// <summary>
    /// Seconds of continuous hover on the button before the settings message opens.
    /// </summary>
    [SerializeField]
    private float showTime = 0.2f;
    /// <summary>
    /// Seconds the pointer must stay off both the button and the panel before the message hides.
    /// </summary>
    [SerializeField]
    private float hideTime = 0.5f;

    #region message panel
    public GameObject settingMessage;
    public PointerEnterListener settingMessagePointerListener;
    bool bHovering;
    /// <summary>
    /// Shared by the show and hide phases. OnEnterBtn and OnOutBtn reset it so each phase times
    /// from zero.
    /// </summary>
    float showOrHideTimer;
    #endregion

    #region  播放设备

    //播放设备
    public DisplayUGUI screen2D;
    public MeshRenderer screen360;
    public MeshRenderer screen3DL;
    public MeshRenderer screen3DR;
    public MeshRenderer screen180;
    #endregion

    /// <summary>
    /// Button index of the model before the last SetModel call, used to return that button to its
    /// normal sprite.
    /// </summary>
    int preButtonIndex = 0;
    [HideInInspector]
    public int currentButtonIndex = 0; 
    /// <summary>
    /// Last instance to run Awake; it is set without checking for an existing one.
    /// </summary>
    public static ModelSetting instance;
    private void Awake()
    {
        instance = this;
        VALREVIO_Events_Player.Listen(VALREVIO_Events_Player.EventsType.PlayNewVideo, LoadVideoPlayer);
        VALREVIO_Events_Player.Listen(VALREVIO_Events_Player.EventsType.Model2D, Model2D);
        VALREVIO_Events_Player.Listen(VALREVIO_Events_Player.EventsType.Model360, Model360);
        VALREVIO_Events_Player.Listen(VALREVIO_Events_Player.EventsType.Model3DLR, Model3DLR);
        VALREVIO_Events_Player.Listen(VALREVIO_Events_Player.EventsType.Model3DUD, Model3DUD);
        VALREVIO_Events_Player.Listen(VALREVIO_Events_Player.EventsType.Model180, Model180);

        // SetModel here gives the 2D button its used sprite, but the loop below then sets every
        // normalSprite from spritesNormal. Start calls SetModel again so the used sprite is
        // restored.
        OnClick_2D_Model();

        // spritesNormal and spritesHighlight need at least as many entries as playerButtons, or
        // this loop throws.
        for (int i = 0; i < playerButtons.Count; i++)
        {
            playerButtons[i].normalSprite = spritesNormal[i];
            playerButtons[i].highlightSprite = spritesHighlight[i];
        }
        VALREVIO_Events_Player.Listen(VALREVIO_Events_Player.EventsType.EndPlay, EndPlayChangeTo2D);
    }
    private bool isEndPlay = false;
    /// <summary>
    /// args[0] must be a bool. Only true switches to the flat surface. SetModel is not called, so
    /// the stored model and the button sprites keep the previous mode.
    /// </summary>
    private void EndPlayChangeTo2D(object[] args)
    {
        isEndPlay = (bool)args[0];
        if (isEndPlay)
        {
            screen2D.enabled = true;
            screen360.enabled = false;
            screen3DL.enabled = false;
            screen3DR.enabled = false;
            screen180.enabled = false;
        }
    }
    

    // Start is called before the first frame update
    void Start()
    {
        // By now currentButtonIndex already points at the 2D button, so SetModel only re-applies
        // its used sprite and reverts no other button.
        SetModel(SettingStatusManager.ScreenModel.M_2D);
        // Copies the button's normalSprite, which SetModel has just set to the used sprite, onto
        // its Image.
        playerButtons[currentButtonIndex].transform.GetComponent<Image>().sprite= playerButtons[currentButtonIndex].normalSprite;

        SecondLevelUI.GetInstance.AddSecondObj(settingMessage);
    }

    // Update is called once per frame
    void Update()
    {
       
        if (bHovering)
        {
            // With the default showTime of 0.2 seconds at 60 frames a second, this fires after
            // about 12 frames. OpenSecondUI is then called on every further frame of hovering.
            showOrHideTimer += Time.deltaTime;
            if (showOrHideTimer >= showTime)
            {
                SecondLevelUI.GetInstance.OpenSecondUI(settingMessage);
            }
        }
        else
        {
            if (settingMessage.activeSelf)
            {
                // Hovering the panel itself holds the timer at zero, so the panel stays open while
                // the pointer is on it.
                if (settingMessagePointerListener.IsHover)
                {
                    showOrHideTimer = 0;
                }
                else
                {
                    showOrHideTimer += Time.deltaTime;
                }

                // With the default hideTime, the panel closes 0.5 seconds after the pointer has
                // left both the button and the panel.
                if (showOrHideTimer >= hideTime)
                {
                    settingMessage.SetActive(false);
                }
            }
        }
    }
    
    /// <summary>
    /// Unregisters all seven handlers that Awake added, EndPlay included.
    /// </summary>
    private void OnDestroy()
    {
        VALREVIO_Events_Player.Remove(VALREVIO_Events_Player.EventsType.PlayNewVideo, LoadVideoPlayer);
        VALREVIO_Events_Player.Remove(VALREVIO_Events_Player.EventsType.Model2D, Model2D);
        VALREVIO_Events_Player.Remove(VALREVIO_Events_Player.EventsType.Model360, Model360);
        VALREVIO_Events_Player.Remove(VALREVIO_Events_Player.EventsType.Model3DLR, Model3DLR);
        VALREVIO_Events_Player.Remove(VALREVIO_Events_Player.EventsType.Model3DUD, Model3DUD);
        VALREVIO_Events_Player.Remove(VALREVIO_Events_Player.EventsType.Model180, Model180);
        VALREVIO_Events_Player.Remove(VALREVIO_Events_Player.EventsType.EndPlay, EndPlayChangeTo2D);


    }

    
    /// <summary>
    /// 获取保存在store中的index
    /// </summary>
    int GetModelButton()
    {
        // The enum's integer value doubles as the button index.
        return (int)SettingStatusManager.GetInstance().model;
    }

    public void SetModel(SettingStatusManager.ScreenModel screenModel)
    {
        // The model is stored before the index is read back, since GetModelButton reads it from
        // SettingStatusManager.
        SettingStatusManager.GetInstance().model = screenModel;
        preButtonIndex = currentButtonIndex;
        currentButtonIndex = GetModelButton();
        playerButtons[currentButtonIndex].normalSprite = spritesUsed[currentButtonIndex];

        // For example, going from 2D to 360 gives the 360 button its used sprite and returns the
        // 2D button to its normal sprite through OnButtonOut. Choosing the same model again only
        // re-applies the used sprite.
        if (preButtonIndex != currentButtonIndex)
        {
            playerButtons[preButtonIndex].normalSprite = spritesNormal[preButtonIndex];
            playerButtons[preButtonIndex].OnButtonOut();
        }
    }
    /// <summary>
    /// Starts the show phase from zero.
    /// </summary>
    public void OnEnterBtn()
    {
        bHovering = true;
        showOrHideTimer = 0;
    }

    /// <summary>
    /// Ends hovering and starts the hide phase from zero. Update hides the panel only while it is
    /// active.
    /// </summary>
    public void OnOutBtn()
    {
        bHovering = false;
        showOrHideTimer = 0;
    }
    #region other event 

    /// <summary>
    /// The event wrappers ignore their arguments and call the matching handler.
    /// </summary>
    private void Model2D(params object[] args)
    {
        OnClick_2D_Model();
    }
    private void Model360(params object[] args)
    {
         OnClick_360_Model();
    }
    private void Model3DLR(params object[] args)
    {
        OnClick_3DLR_Model();
    }
    private void Model3DUD(params object[] args)
    {
        OnClick_3DUD_Model();
    }
    private void Model180(object[] args)
    {
        OnClick_180_Model();
    }
    #endregion
    /// <summary>
    /// Each PlayNewVideo event returns the display to the flat 2D surface, whatever mode was
    /// active.
    /// </summary>
    private void LoadVideoPlayer(params object[] args)
    {
        OnClick_2D_Model();
    }
 
    /// <summary>
    /// Each listed model has its own handler; a value not listed in the switch changes nothing.
    /// </summary>
    public void SelectPlayMode(SettingStatusManager.ScreenModel playMode){
		switch (playMode)
		{
            case SettingStatusManager.ScreenModel.M_2D:
                OnClick_2D_Model();
                break;
            case SettingStatusManager.ScreenModel.M_3DLR:
                OnClick_3DLR_Model();
                break;
            case SettingStatusManager.ScreenModel.M_3DUD:
                OnClick_3DUD_Model();
                break;
            case SettingStatusManager.ScreenModel.M_180:
                OnClick_180_Model();
                break;
            case SettingStatusManager.ScreenModel.M_180LR:
                OnClick_180LR_Model();
                break;
            case SettingStatusManager.ScreenModel.M_180UD:
                OnClick_180UD_Model();
                break;
            case SettingStatusManager.ScreenModel.M_360:
                OnClick_360_Model();
                break;
            case SettingStatusManager.ScreenModel.M_360LR:
                OnClick_360LR_Model();
                break;
            case SettingStatusManager.ScreenModel.M_360UD:
                OnClick_360UD_Model();
                break;
            case SettingStatusManager.ScreenModel.M_FishEye:
                OnClick_FishEye_Model();
                break;
            case SettingStatusManager.ScreenModel.M_FishEyeLR:
                OnClick_FishEyeLR_Model();
                break;
            case SettingStatusManager.ScreenModel.M_FishEyeUD:
                OnClick_FishEyeUD_Model();
                break;
		}
    }

    #region 模式切换
    public void OnClick_2D_Model()
    {
        // Any exception, such as an unassigned surface reference, is logged and stops the rest of
        // the handler. The surfaces may then be left half switched, with SetModel not called.
        try
        {
            screen2D.enabled = true;
            screen360.enabled = false;
            screen3DL.enabled = false;
            screen3DR.enabled = false;
            screen180.enabled = false;
            SetModel(SettingStatusManager.ScreenModel.M_2D);
        }
        catch (System.Exception e)
        {
            Debug.LogError("OnClick_2D_Model:" + e.Message);
        }
       
    }

    public void OnClick_3DLR_Model()
    {
        try
        {
            screen2D.enabled = false;
            Debug.Log("dev OnClick_3DLR_Model 关闭了 DisplayUGUI");
            screen360.enabled = false;
            screen3DL.enabled = true;
            screen3DR.enabled = true;
            screen180.enabled = false;
            // Both eye meshes get the same local rotation.
            screen3DL.transform.localEulerAngles = new Vector3(-90, -90, 90);
            screen3DR.transform.localEulerAngles = new Vector3(-90, -90, 90);
            SetModel(SettingStatusManager.ScreenModel.M_3DLR);
        }
        catch (System.Exception e)
        {
            Debug.LogError("OnClick_3DLR_Model:" + e.Message);
        }
       

    }

    public void OnClick_3DUD_Model()
    {
        try
        {
            Debug.Log("dev OnClick_3DUD_Model 关闭了 DisplayUGUI");
            screen2D.enabled = false;
            screen360.enabled = false;
            screen3DL.enabled = true;
            screen3DR.enabled = true;
            screen180.enabled = false;
            // The rotation is set only for the Normal and UMP drive types; for any other type the
            // meshes keep their current rotation.
            if (VideoPlayerManager.Instance.CurrentVideoDriveType == PlayDriveType.Normal)
            {
                screen3DL.transform.localEulerAngles = new Vector3(-90, -90, 90);
                screen3DR.transform.localEulerAngles = new Vector3(-90, -90, 90);

            }
            else if (VideoPlayerManager.Instance.CurrentVideoDriveType == PlayDriveType.UMP)
            {
                screen3DL.transform.localEulerAngles = new Vector3(-90, -90, 90);
                screen3DR.transform.localEulerAngles = new Vector3(-90, -90, 90);
            }
            SetModel(SettingStatusManager.ScreenModel.M_3DUD);
        }
        catch(System.Exception e)
        {
            Debug.LogError("OnClick_3DUD_Model:" + e.Message);
        }
       

    }

    public void OnClick_360_Model()
    {
        try
        {
            Debug.Log("dev OnClick_360_Model 关闭了 DisplayUGUI");
            screen2D.enabled = false;
            screen360.enabled = true;
            screen3DL.enabled = false;
            screen3DR.enabled = false;
            screen180.enabled = false;
            SetModel(SettingStatusManager.ScreenModel.M_360);
            // Sent after SetModel, so listeners see M_360 already stored.
            VALREVIO_Events_Player.Send(VALREVIO_Events_Player.EventsType.Change360Model_Change360Offset);

        }
        catch (System.Exception e)
        {
            Debug.LogError("OnClick_360_Model:" + e.Message);
        }
       
    }

    public void OnClick_360LR_Model()
    {
        try
        {
            screen2D.enabled = false;
            screen360.enabled = false;
            screen3DL.enabled = false;
            screen3DR.enabled = false;
            screen180.enabled = false;
            SetModel(SettingStatusManager.ScreenModel.M_360LR);
        }
        catch (System.Exception e)
        {
            Debug.LogError("OnClick_360LR_Model:" + e.Message);
        }
        
    }

    public void OnClick_360UD_Model()
    {
        try
        {
            screen2D.enabled = false;
            screen360.enabled = false;
            screen3DL.enabled = false;
            screen3DR.enabled = false;
            screen180.enabled = false;
            SetModel(SettingStatusManager.ScreenModel.M_360UD);
        }
        catch (System.Exception e)
        {
            Debug.LogError("OnClick_360UD_Model:" + e.Message);
        }
        
    }

    public void OnClick_180_Model()
    {
        try
        {
            Debug.Log("dev OnClick_180_Model 关闭了 DisplayUGUI");
            screen2D.enabled = false;
            screen360.enabled = false;
            screen3DL.enabled = false;
            screen3DR.enabled = false;
            // The 180 mode uses its own mesh alone, with every other surface off.
            screen180.enabled = true;
            SetModel(SettingStatusManager.ScreenModel.M_180);
        }
        catch (System.Exception e)
        {
            Debug.LogError("OnClick_180_Model:" + e.Message);
        }
       
    }

    public void OnClick_180LR_Model()
    {
        try
        {
            Debug.Log("dev OnClick_180LR_Model 关闭了 DisplayUGUI");
            screen2D.enabled = false;
            screen360.enabled = false;
            screen3DL.enabled = false;
            screen3DR.enabled = false;
            screen180.enabled = false;
            SetModel(SettingStatusManager.ScreenModel.M_180LR);
        }
        catch (System.Exception e)
        {
            Debug.LogError("OnClick_180LR_Model:" + e.Message);
        }
    }

    public void OnClick_180UD_Model()
    {
        try
        {
            Debug.Log("dev OnClick_180UD_Model 关闭了 DisplayUGUI");
            screen2D.enabled = false;
            screen360.enabled = false;
            screen3DL.enabled = false;
            screen3DR.enabled = false;
            screen180.enabled = false;
            SetModel(SettingStatusManager.ScreenModel.M_180UD);
        }
        catch (System.Exception e)
        {
            Debug.LogError("OnClick_180UD_Model:" + e.Message);
        }
    }

    public void OnClick_FishEye_Model()
    {
        try
        {
            Debug.Log("dev OnClick_FishEye_Model 关闭了 DisplayUGUI");
            screen2D.enabled = false;
            screen360.enabled = false;
            screen3DL.enabled = false;
            screen3DR.enabled = false;
            screen180.enabled = false;
            SetModel(SettingStatusManager.ScreenModel.M_FishEye);
        }
        catch (System.Exception e)
        {
            Debug.LogError("OnClick_FishEye_Model:" + e.Message);
        }
        
    }

    public void OnClick_FishEyeLR_Model()
    {
        try
        {
            Debug.Log("dev OnClick_FishEyeLR_Model 关闭了 DisplayUGUI");
            screen2D.enabled = false;
            screen360.enabled = false;
            screen3DL.enabled = false;
            screen3DR.enabled = false;
            screen180.enabled = false;
            SetModel(SettingStatusManager.ScreenModel.M_FishEyeLR);
        }
        catch (System.Exception e)
        {
            Debug.LogError("OnClick_FishEyeLR_Model:" + e.Message);
        }
        
    }

    public void OnClick_FishEyeUD_Model()
    {
        try
        {
            Debug.Log("dev OnClick_FishEyeUD_Model 关闭了 DisplayUGUI");
            screen2D.enabled = false;
            screen360.enabled = false;
            screen3DL.enabled = false;
            screen3DR.enabled = false;
            screen180.enabled = false;
            SetModel(SettingStatusManager.ScreenModel.M_FishEyeUD);
        }
        catch (System.Exception e)
        {
            Debug.LogError("OnClick_FishEyeUD_Model:" + e.Message);
        }
        
    }

    #endregion

    #region PointerEnter / Out EVENT

    public void ChangeClick(Image current, int count)
    {

    }

    public void OnEnter2D()
    {

    }

    public void OnOut2D()
    {
    }

    public void OnEnter360()
    {
    }
    public void OnOut360()
    {
    }

    public void OnEnter3DLR()
    {

    }
    public void OnOut3DLR()
    {

    }
    public void OnEnter3DUD()
    {
    }
    public void OnOut3DUD()
    {
    }

    public void OnEnter180()
    {
    }
    public void OnOut180()
    {
    }
    #endregion
}
