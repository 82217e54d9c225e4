// Stand-in for the headset's controller SDK (a device): two controllers with a connect state and button presses,
// a Bluetooth scan that reports the controllers the host or a test places in range, and the SDK's event bus.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum ValrevioDeviceType { LeftController, RightController }

public enum ValrevioButtonID { Back, Trigger }

public class ScanCallBackData
{
    public string address;
}

public class ValrevioVR_Device
{
    public bool connected;
    readonly HashSet<ValrevioButtonID> down = new HashSet<ValrevioButtonID>();

    public ValrevioVR_Device() { Engine.FrameEnded += down.Clear; }

    public bool GetValrevioDeviceConnectStatus() { return connected; }
    public bool GetValrevioButtonDown(ValrevioButtonID id) { return down.Contains(id); }

    /// <summary>The user presses a button: it counts as down until the end of the next frame.</summary>
    public void PressButton(ValrevioButtonID id) { down.Add(id); }
}

public class ValrevioVR_Controller
{
    static readonly ValrevioVR_Device left = new ValrevioVR_Device(), right = new ValrevioVR_Device();

    public static ValrevioVR_Device GetDevice(ValrevioDeviceType type)
    {
        return type == ValrevioDeviceType.LeftController ? left : right;
    }
}

public class ValrevioVR_AndroidForC1
{
    public static ValrevioVR_AndroidForC1 Instance { get; } = new ValrevioVR_AndroidForC1();

    /// <summary>Addresses of the controllers in range; none unless the host or a test places one.</summary>
    public readonly List<string> inRange = new List<string>();
    public bool scanning;

    public void StartScanC1()
    {
        scanning = true;
        if (inRange.Count > 0)
            VALREVIO_Events.Send(VALREVIO_Events.EventsType.C1ScanResult, inRange.ConvertAll(a => new ScanCallBackData { address = a }));
    }

    public void StopScanC1() { scanning = false; }

    public void ConnectC1(string address)
    {
        if (!inRange.Contains(address)) return;
        ValrevioVR_Controller.GetDevice(ValrevioDeviceType.LeftController).connected = true;
        VALREVIO_Events.Send(VALREVIO_Events.EventsType.BleStateConnected, address);
    }
}

public class VALREVIO_Events
{
    public enum EventsType { C1ScanResult, BleStateConnected }
    public delegate void Handler(params object[] args);

    static readonly Dictionary<EventsType, Handler> handlers = new Dictionary<EventsType, Handler>();

    public static void Listen(EventsType type, Handler handler)
    {
        handlers.TryGetValue(type, out Handler current);
        handlers[type] = current + handler;
    }

    public static void Remove(EventsType type, Handler handler)
    {
        if (handlers.TryGetValue(type, out Handler current)) handlers[type] = current - handler;
    }

    public static void Send(EventsType type, params object[] args)
    {
        if (handlers.TryGetValue(type, out Handler handler) && handler != null) handler(args);
    }
}
