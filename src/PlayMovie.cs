/*
 * An empty MonoBehaviour that imports Unity UI and AVPro Video but declares no members.
 */
using UnityEngine;
using UnityEngine.UI;
using RenderHeads.Media.AVProVideo;

public class PlayMovie : MonoBehaviour  {








}
