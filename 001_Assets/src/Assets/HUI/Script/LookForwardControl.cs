/*
 * Shows its object, then hides it after two seconds; calling ShowWindow again stops the pending
 * coroutine by name and restarts the timer.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LookForwardControl : MonoBehaviour {

    public void ShowWindow()
    {
        this.gameObject.SetActive(true);
        StopCoroutine("CloseWindow");
        StartCoroutine("CloseWindow");
    }


    IEnumerator CloseWindow()
    {
        yield return new WaitForSeconds(2);
        this.gameObject.SetActive(false);
    }
}
