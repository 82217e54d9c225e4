/*
 * Static polls that combine the keyboard and both Valrevio controllers: ReturnButtonDown reacts to
 * Escape or Back, and ConfirmButtonDown reacts to Return or Trigger.
 */
using UnityEngine;

public class ZButtonEvent
{
    public static bool ReturnButtonDown()
    {
        // Uses key-down state, so it returns true only in the frame of the press and must be
        // polled every frame; a keyboard press short-circuits the controller checks.
        return Input.GetKeyDown(KeyCode.Escape) ||
               ValrevioVR_Controller.GetDevice(ValrevioDeviceType.LeftController).GetValrevioButtonDown(ValrevioButtonID.Back) ||
               ValrevioVR_Controller.GetDevice(ValrevioDeviceType.RightController).GetValrevioButtonDown(ValrevioButtonID.Back);
    }
    public static bool ConfirmButtonDown()
    {
        return Input.GetKeyDown(KeyCode.Return) ||
               ValrevioVR_Controller.GetDevice(ValrevioDeviceType.LeftController).GetValrevioButtonDown(ValrevioButtonID.Trigger) ||
               ValrevioVR_Controller.GetDevice(ValrevioDeviceType.RightController).GetValrevioButtonDown(ValrevioButtonID.Trigger);
    }
}
