/*
 * Toggles the background lighting setting and keeps the light button's sprites and the mask
 * material's _Exposure in step with it. Start applies the stored isBGLighting value without saving
 * it. Each LightClick flips the flag, swaps the sprite pair, sets _Exposure to 3 for on or 0 for
 * off, and writes the setting file.
 */
using UnityEngine;
using UnityEngine.UI;

public class LightSetting : MonoBehaviour
{
    public PlayerUIButton_Collider lightButton;

    [SerializeField]
    private Sprite isLightOnNor;
    [SerializeField]
    private Sprite isLightOnHov;
    [SerializeField]
    private Sprite isLightOffNor;
    [SerializeField]
    private Sprite isLightOffHov;

    [SerializeField]
    private Slider lightSlider;

    private float defaultSliderValue = 0;

    public Material mask;
    public Material lightM;

	// Use this for initialization
	void Start () {
        if (!LocalSettingManager.GetInstance().setting.isBGLighting)
        {
            lightButton.norSprite = isLightOffNor;
            lightButton.hovSprite = isLightOffHov;
            // The shown sprite is replaced only if it is neither sprite of the off pair, so a
            // button already showing its off hover sprite keeps it.
            if((!(lightButton.targeImage.sprite == isLightOffNor)) && (!(lightButton.targeImage.sprite == isLightOffHov)))
                lightButton.targeImage.sprite = isLightOffNor;
            mask.SetFloat("_Exposure", 0);
        }
        if (LocalSettingManager.GetInstance().setting.isBGLighting)
        {
            lightButton.norSprite = isLightOnNor;
            lightButton.hovSprite = isLightOnHov;
            // Same check as the off branch, applied to the on pair.
            if((!(lightButton.targeImage.sprite == isLightOnNor)) && (!(lightButton.targeImage.sprite == isLightOnHov)))
                lightButton.targeImage.sprite = isLightOnNor;
            mask.SetFloat("_Exposure", 3);
        }
    }

    public void LightClick()
    {
        // The flag is flipped first, so the branch below and the saved file both use the new
        // state.
        LocalSettingManager.GetInstance().setting.isBGLighting = !LocalSettingManager.GetInstance().setting.isBGLighting;

        if (LocalSettingManager.GetInstance().setting.isBGLighting)
        {
            LightOn();
        }
        else
        {
            LightOff();
        }
    }

    void LightOn()
    {
        lightButton.norSprite = isLightOnNor;
        lightButton.hovSprite = isLightOnHov;
        // The sprites are swapped before PointEnter, so that call works with the new pair.
        lightButton.PointEnter();
        mask.SetFloat("_Exposure", 3);
        LocalSettingManager.GetInstance().UpdateLocalSettingFile();
    }

    //关闭方式1
    void LightOff()
    {
        lightButton.norSprite = isLightOffNor;
        lightButton.hovSprite = isLightOffHov;
        lightButton.PointEnter();
        defaultSliderValue = lightSlider.value;
        mask.SetFloat("_Exposure", 0);
        LocalSettingManager.GetInstance().UpdateLocalSettingFile();
    }
}
