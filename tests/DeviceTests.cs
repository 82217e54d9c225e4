/*
 * Checks how controller state and input reach the app: a controller in range is connected about a
 * second after Start and the scan then stops, an already connected controller causes no scan, and
 * keys and controller buttons both feed ZButtonEvent's return and confirm checks.
 */
using UnityEngine;
using Xunit;

public class DeviceTests : SceneTest
{
    [Fact]
    public void ControllerInRangeIsConnectedOneSecondAfterStartAndTheScanStops()
    {
        ValrevioVR_AndroidForC1.Instance.inRange.Add("C1:00:11");
        Start();
        // Still unconnected at 0.8 s but connected by 1.1 s.
        Seconds(0.8f);
        Assert.False(ValrevioVR_Controller.GetDevice(ValrevioDeviceType.LeftController).GetValrevioDeviceConnectStatus());
        Seconds(0.3f);
        Assert.True(ValrevioVR_Controller.GetDevice(ValrevioDeviceType.LeftController).GetValrevioDeviceConnectStatus());
        Assert.False(ValrevioVR_AndroidForC1.Instance.scanning);
    }

    [Fact]
    public void ConnectedControllerSkipsTheScan()
    {
        ValrevioVR_Controller.GetDevice(ValrevioDeviceType.LeftController).connected = true;
        bool scanned = false;
        VALREVIO_Events.Listen(VALREVIO_Events.EventsType.C1ScanResult, args => scanned = true);
        ValrevioVR_AndroidForC1.Instance.inRange.Add("C1:00:11");
        Start();
        Seconds(2);
        Assert.False(scanned);
        Assert.False(ValrevioVR_AndroidForC1.Instance.scanning);
    }

    [Fact]
    public void EscapeOrEitherBackIsReturnAndEnterOrTriggerIsConfirmForOneFrame()
    {
        Start();
        Input.PressKey(KeyCode.Escape);
        Assert.True(ZButtonEvent.ReturnButtonDown());
        Assert.False(ZButtonEvent.ConfirmButtonDown());
        // A press counts for one frame only: after Frames(1) the same check is false again.
        Frames(1);
        Assert.False(ZButtonEvent.ReturnButtonDown());
        ValrevioVR_Controller.GetDevice(ValrevioDeviceType.RightController).PressButton(ValrevioButtonID.Back);
        Assert.True(ZButtonEvent.ReturnButtonDown());
        Frames(1);
        Input.PressKey(KeyCode.Return);
        Assert.True(ZButtonEvent.ConfirmButtonDown());
        Frames(1);
        ValrevioVR_Controller.GetDevice(ValrevioDeviceType.LeftController).PressButton(ValrevioButtonID.Trigger);
        Assert.True(ZButtonEvent.ConfirmButtonDown());
        Assert.False(ZButtonEvent.ReturnButtonDown());
        Frames(1);
        Assert.False(ZButtonEvent.ConfirmButtonDown());
    }
}
