/*
 * Fades a set of UI texts and images out after a configurable delay, then tears the intro down.
 * startFadeout launches fadeOutDelay, which waits, stamps the start time and launches the fadeout
 * loop. That loop lerps each element from the colors captured in Start. Once progress passes 1, it
 * clears the texts, sets intro.isActive to false, notifies endTransform and destroys this object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class IntroFadeout : MonoBehaviour
{
    public IntroText intro;
    public Text[] introText = new Text[] { };
    public Image[] introImages = new Image[] { };
    Color[] oriColorText = new Color[] { };
    Color[] oriColorImage = new Color[] { };
    public float fadeoutSpeed = 1f;
    float startTime = -1f;
    public Transform endTransform;
    public float waitForStartFadeOut;
    public Color endColor = Color.black;

    // Use this for initialization
    void Start()
    {
        // Snapshot the starting colors so each lerp begins from the same color rather than from
        // the already-faded one.
        oriColorText = new Color[introText.Length];
        oriColorImage = new Color[introImages.Length];

        for (int i = 0; i < introText.Length; i++)
        {
            oriColorText[i] = introText[i].color;
        }
        for (int i = 0; i < introImages.Length; i++)
        {
            oriColorImage[i] = introImages[i].color;
        }
    }

    public void startFadeout()
    {
        StartCoroutine(fadeOutDelay());
    }

    public IEnumerator fadeOutDelay()
    {
        yield return new WaitForSeconds(waitForStartFadeOut);
        startTime = Time.time;
        StartCoroutine(fadeout());
    }

    public IEnumerator fadeout()
    {
        while (true)
        {
            yield return new WaitForSeconds(Time.deltaTime);

            // Normalized progress: with fadeoutSpeed 2 and 0.25 s elapsed it is 0.5, and it
            // exceeds 1 after 1/fadeoutSpeed seconds; Color.Lerp clamps anything beyond 1.
            float currTime = (Time.time - startTime) * fadeoutSpeed;

            for (int i = 0; i < introText.Length; i++)
            {
                // Only alpha fades to zero; the text keeps the RGB of its current color.
                introText[i].color = Color.Lerp(oriColorText[i], new Color(introText[i].color.r, introText[i].color.g, introText[i].color.b, 0), currTime);
            }
            for (int i = 0; i < introImages.Length; i++)
            {
                introImages[i].color = Color.Lerp(oriColorImage[i], endColor, currTime);
            }

            if (currTime > 1)
            {
                for (int i = 0; i < introText.Length; i++)
                {
                    introText[i].text = string.Empty;
                }

                intro.isActive = false;

                if (endTransform != null)
                {
                    endTransform.SendMessage("fcExucuteFunctions", SendMessageOptions.DontRequireReceiver);
                }

                yield return new WaitForEndOfFrame();
                yield return new WaitForEndOfFrame();
                yield return new WaitForEndOfFrame();
                Destroy(this.gameObject);
                break;
            }
        }
    }
}
