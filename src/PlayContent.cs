/*
 * Scrolls this UI element vertically from touch pad slides. Slide events add or subtract a length
 * from a pending distance, and Update drains that distance by shifting the RectTransform's
 * anchored position. Start and OnDestroy register and remove the two listeners as a pair.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlayContent : MonoBehaviour {
    /// <summary>
    /// Pending distance still to move: positive moves up, negative down. Slides in opposite
    /// directions cancel each other before any of it is applied.
    /// </summary>
    int moveCount = 0;
	void Start ()
    {
        VALREVIO_Events_Player.Listen(VALREVIO_Events_Player.EventsType.TouchPadSlideUp, SliderUp);
        VALREVIO_Events_Player.Listen(VALREVIO_Events_Player.EventsType.TouchPadSlideDown, SliderDown);
    }

    private void OnDestroy()
    {
        VALREVIO_Events_Player.Remove(VALREVIO_Events_Player.EventsType.TouchPadSlideUp, SliderUp);
        VALREVIO_Events_Player.Remove(VALREVIO_Events_Player.EventsType.TouchPadSlideDown, SliderDown);
    }

    void SliderUp(params object[] args)
    {
        // args[0] must hold a boxed int, or the cast throws.
        int length = (int)args[0];
        moveCount += length;
    }

    void SliderDown(params object[] args)
    {
        int length = (int)args[0];
        moveCount -= length;
    }

    void Update ()
    {
        // Each frame moves by 10 units; a remainder under 10 is moved in one last shorter step.
        if (moveCount == 0) return;
        // Example: with moveCount at -25 the element moves down 10, then 10, then 5 over three
        // frames, ending at 0.
        if (moveCount < 0)
        {
            int step = System.Math.Min(10, -moveCount);
            transform.GetComponent<RectTransform>().anchoredPosition3D -= new Vector3(0, step, 0);
            moveCount += step;
        }
        if(moveCount > 0)
        {
            int step = System.Math.Min(10, moveCount);
            transform.GetComponent<RectTransform>().anchoredPosition3D += new Vector3(0, step, 0);
            moveCount -= step;
        }
    }
}
