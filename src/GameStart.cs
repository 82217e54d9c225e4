/*
 * Subscribes to scan-result and connection events, waits one second, then starts a C1 scan only if
 * the left controller reports no connection. The first scan result stops scanning and connects to
 * the first listed address. A connection event also stops scanning.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameStart : MonoBehaviour
{
    IEnumerator Start()
    {
        VALREVIO_Events.Listen(VALREVIO_Events.EventsType.C1ScanResult, OnC1ScanResultEvent);
        VALREVIO_Events.Listen(VALREVIO_Events.EventsType.BleStateConnected, OnBleStateConnectedEvent);
        // The listeners are registered before this wait, so a scan result or connection raised
        // during the second still reaches the handlers.
        yield return new WaitForSeconds(1);
        if (!ValrevioVR_Controller.GetDevice(ValrevioDeviceType.LeftController).GetValrevioDeviceConnectStatus())
        {
            ValrevioVR_AndroidForC1.Instance.StartScanC1();
        }

        Debug.Log("qrt  SampleScene_Normal  init");
    }

    private void OnDestroy()
    {
        // Removes exactly the two handlers registered in Start, pairing each Listen call.
        VALREVIO_Events.Remove(VALREVIO_Events.EventsType.C1ScanResult, OnC1ScanResultEvent);
        VALREVIO_Events.Remove(VALREVIO_Events.EventsType.BleStateConnected, OnBleStateConnectedEvent);
    }

    private void OnBleStateConnectedEvent(params object[] args)
    {
        ValrevioVR_AndroidForC1.Instance.StopScanC1();
        Debug.Log("qrt 停止扫描");
    }

    private void OnC1ScanResultEvent(params object[] args)
    {
        Debug.Log("qrt 接受到蓝牙结果回调");

        if (args != null)
        {
            // Only a List<ScanCallBackData> in the first argument is acted on; any other payload
            // makes the cast yield null, and the event is ignored.
            List<ScanCallBackData> scanCallBackData = args[0] as List<ScanCallBackData>;
            if (scanCallBackData != null)
            {
                ValrevioVR_AndroidForC1.Instance.StopScanC1();
                ValrevioVR_AndroidForC1.Instance.ConnectC1(scanCallBackData[0].address);
            }
        }
    }
}
