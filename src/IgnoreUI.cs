using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// Holds no logic, so it serves only as a component that other code can look for.
/// </summary>
public class IgnoreUI : MonoBehaviour {
    // Use this for initialization
    void Start ()
    {
    }
    // Update is called once per frame
    void Update () {
    }
}
