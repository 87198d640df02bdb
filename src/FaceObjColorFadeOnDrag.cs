/*
 * Watches moveObj until it leaves a box of plus or minus threshold around startPos on any axis.
 * After delay, it then fades _TintColor on every renderer in rend. The trigger fires once:
 * FadeColorTrue2 sets hasMoved right away, which stops Update from calling CheckPos again. The
 * blend is timed from the stamp Fade takes, with no separate frame timer.
 */
using UnityEngine;
using System.Collections;

public class FaceObjColorFadeOnDrag : MonoBehaviour
{
    public Transform moveObj;
    public Transform startPos;
    bool hasMoved;
    public float threshold = .1f;

    public Renderer[] rend;

    public Color startColor = Color.white;
    public Color endColor = Color.black;

    public float lerpSpeed = 1;

    public float delay;
    float currentTime;
    public bool fade;

    void TimeStamp()
    {
        currentTime = Time.time;
    }

    void Update()
    {
        if (!hasMoved)
        {
            CheckPos();
        }
    }

    void LateUpdate()
    {
        if (fade)
        {
			for(int i = 0; i < rend.Length; i++)
			{
                // With lerpSpeed 1, half a second after the stamp gives a fraction of 0.5.
                // Color.Lerp clamps, so from 1 second on every renderer holds endColor.
                rend[i].material.SetColor("_TintColor", Color.Lerp(startColor, endColor, (Time.time - currentTime) * lerpSpeed));
			}
        }
    }

    public IEnumerator FadeColorTrue2()
    {
        hasMoved = true;
        StopCoroutine("Fade");
        yield return new WaitForSeconds(delay);
        StartCoroutine("Fade");
    }

    IEnumerator Fade()
    {
        fade = true;
        TimeStamp();
        // The fade stays on one second past the blend's end. With lerpSpeed 2, that is 1.5 seconds.
        yield return new WaitForSeconds(1 / lerpSpeed + 1);

        FadeFalse();
    }

    public void FadeFalse()
    {
        fade = false;
    }

    void CheckPos()
    {
        // Only the first out-of-range check takes a branch. With threshold 0.1 and startPos x 0, a
        // moveObj x of 0.15 fails this check and passes the next one, which starts the fade.
        if(moveObj.position.x < startPos.position.x - threshold)
        {
            StartCoroutine("FadeColorTrue2");
        }
        else if(moveObj.position.x > startPos.position.x + threshold)
        {
            StartCoroutine("FadeColorTrue2");
        }
        else if (moveObj.position.y < startPos.position.y - threshold)
        {
            StartCoroutine("FadeColorTrue2");
        }
        else if (moveObj.position.y > startPos.position.y + threshold)
        {
            StartCoroutine("FadeColorTrue2");
        }
        else if (moveObj.position.z < startPos.position.z - threshold)
        {
            StartCoroutine("FadeColorTrue2");
        }
        else if (moveObj.position.z > startPos.position.z + threshold)
        {
            StartCoroutine("FadeColorTrue2");
        }

    }
}
