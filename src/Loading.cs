using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the logo for 2 seconds, fades it out over about 1 second, then hides it and its parent
/// canvas.
/// </summary>
public class Loading : MonoBehaviour
{
    [SerializeField]
    private Image logoImage;
    /// <summary>
    /// Start is called on the frame when a script is enabled just before
    /// any of the Update methods is called the first time.
    /// </summary>
    private IEnumerator Start()
    {
        Transform canvas = null;
        if (logoImage != null)
        {
            canvas = logoImage.transform.parent;
        }
        yield return new WaitForSeconds(2.0f);
        Color color = logoImage.color;
        float timer = 0f;
        while(timer < 1f) {
            // Alpha drops at the same rate the timer rises, so a logo starting at alpha 1 reaches
            // about 0 when the loop ends.
            color.a -= Time.deltaTime ;
            logoImage.color = color;
            timer += Time.deltaTime;
            yield return null;
        }
        logoImage.gameObject.SetActive(false);
        if(canvas != null) {
            canvas.gameObject.SetActive(false);
        }
    }
}
