/*
 * A component with an empty Start, adding no behaviour of its own.
 */
using UnityEngine;
public class GSXRHeadTrackObj : MonoBehaviour {
	void Start () {
	}
}
