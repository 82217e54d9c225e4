/*
 * A MonoBehaviour holding two zeroed Vector2 fields, with an empty Update.
 */
using UnityEngine;


/// <summary>
/// vr 输入控制
/// </summary>
public class ValrevioSteamVRInputManager : MonoBehaviour {

    Vector2 prePos_right = Vector2.zero;
    Vector2 prePos_left = Vector2.zero;

    void Update () {




    }
}
