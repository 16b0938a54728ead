/*
 * Gives a digit Image a short pop: it scales up to Level01Consts.SCORE_MAX_SCALE over 0.1 s, then
 * back to one over 0.1 s.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ScoreNode :MonoBehaviour{

    /// <summary>
    /// 改变比例
    /// </summary>
    public void ChangeScale()
    {
        // Stopping by name first means a repeated call restarts the pop from the current scale
        // instead of running two pops at once.
        StopCoroutine("ScaleController");
        StartCoroutine("ScaleController");
    }

    IEnumerator ScaleController()
    {
        var startScale = GetComponent<RectTransform>().localScale;
        yield return ChangeScale(startScale, Level01Consts.SCORE_MAX_SCALE, 0.1f);
        startScale = GetComponent<RectTransform>().localScale;
        yield return ChangeScale(startScale, Vector3.one, 0.1f);
    }

    IEnumerator ChangeScale(Vector3 startScale,Vector3 targetScale,float rate)
    {
        float currentTime = 0f;
        while (true)
        {
            currentTime += Time.deltaTime;
            GetComponent<RectTransform>().localScale = Vector3.Slerp(startScale, targetScale, currentTime / rate);
            // Slerp clamps its factor, so after rate seconds the scale equals the target and the
            // loop ends.
            if(GetComponent<RectTransform>().localScale == targetScale)
            {
                break;
            }
            yield return null;
        }
    }
}
