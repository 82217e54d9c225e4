using UnityEngine;
using UnityEngine.UI;
using RenderHeads.Media.AVProVideo.Demos;
using UMP.Demo;
using RenderHeads.Media.AVProVideo;
using UnityEngine.SceneManagement;
using JJYGameLib;

/// <summary>
/// Has no members.
/// </summary>
public class PlayMovie : MonoBehaviour  {








}
