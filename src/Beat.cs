/*
 * Pulses the object's scale in a loop: it grows, shrinks back, then rests for stopTime before
 * repeating. The scale is (1 + t²)², where t is the phase timer, so t = 0.5 gives 1.5625. OnEnable
 * and StartBeat both begin in the rest phase. StopBeat freezes the current scale until StartBeat
 * is called.
 */
using UnityEngine;
public class Beat : MonoBehaviour {

    public float firsTime;
    public float secondTime;
    public float stopTime = 0.5f;
    private float timer;

    private bool first = true;
    private bool second = false;
    private bool third = false;

    private bool bStop = false;

    void OnEnable()
    {
        first = false;
        third = true;
        timer = 0;
    }

    public void StopBeat()
    {
        bStop = true;
    }

    public void StartBeat()
    {
        third = true;
        first = false;
        timer = 0;
        bStop = false;
    }

    void Update()
    {
        if (bStop)
        {
            return;
        }
        if (first)
        {
            timer = timer + Time.deltaTime;
            if (timer < firsTime)
            {
                transform.localScale = (1 + timer * timer) * (1 + timer * timer) * Vector3.one;
            }
            else
            {
                second = true;
                first = false;
            }
        }
        else if (second)
        {
            // The timer counts down from where growth stopped, so shrinking mirrors growth and
            // ends at scale 1.
            timer = timer - Time.deltaTime;
            if (timer > 0)
            {
                transform.localScale = (1 + timer * timer) * (1 + timer * timer) * Vector3.one;
            }
            else
            {
                second = false;
                third = true;
            }
        }
        else 
        {            
            timer = timer + Time.deltaTime;
            // After shrinking, the timer can start slightly below zero, so the rest can last a
            // little longer than stopTime.
            if (timer >= stopTime)
            {
                first = true;
                third = false;
                timer = 0;
            }
        }
    }
}
