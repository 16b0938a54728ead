/*
 * Moves a UI element along a quadratic Bezier curve from a start point, bent by a control point,
 * to a target point over rate seconds, then runs a callback and destroys the element. ExecuteFly
 * copies the PointInfo values into fields, places the element at the start and launches the
 * MoveToTarget coroutine, which reads those fields every frame. HideGameobject and DestroyObject
 * both clear the callback.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Bessel曲线飞行
/// 目前为贝塞尔二次曲线的公式
/// </summary>
public class BesselControl : MonoBehaviour
{
    #region Params
    OnCallBackHandle CallBackEvent;
    float rate;
    Vector2 startPos = Vector2.zero;
    Vector2 controlPos = Vector2.zero;
    Vector2 targetPos = Vector2.zero;
    #endregion

    #region Init
    /// <summary>
    /// Call right after instantiation. It resets the scale to one, stores the path and duration,
    /// and puts the element at startPos before the coroutine's first frame, so the flight never
    /// begins from the prefab's own position.
    /// </summary>
    public void ExecuteFly(PointInfo pointInfo, OnCallBackHandle callBack)
    {
        GetComponent<RectTransform>().localScale = Vector3.one;
        CallBackEvent = callBack;
        controlPos=pointInfo.controlPos;
        targetPos=pointInfo.targetPos;
        startPos = pointInfo.startPos;
        rate = pointInfo.rate;
        GetComponent<RectTransform>().anchoredPosition3D = startPos;
        StartCoroutine("MoveToTarget");
    }

    public void DisplayObject()
    {
        gameObject.SetActive(true);
    }

    /// <summary>
    /// Deactivating the object stops a running MoveToTarget coroutine. The fields are reset so a
    /// reused instance carries no old path or callback.
    /// </summary>
    public void HideGameobject()
    {
        CallBackEvent = null;
        gameObject.SetActive(false);
        startPos = Vector2.zero;
        controlPos = Vector2.zero;
        targetPos = Vector2.zero;
        rate = 1;
    }

    public void DestroyObject()
    {
        CallBackEvent = null;
        Destroy(gameObject);
    }
    #endregion

    #region Private Method
    //贝塞尔曲线飞行方法
    IEnumerator MoveToTarget()
    {
        // The factor t is currenTime/rate. The first two Lerps follow the start→control and
        // control→target lines, and the third Lerp blends them. For example, start (0,0), control
        // (100,200) and target (200,0) at t=0.5 give line1 (50,100), line2 (150,100) and position
        // (100,100).
        var currenTime=0f;
        while (true)
        {
            currenTime += Time.deltaTime;
            var line1 = Vector2.Lerp(startPos, controlPos, currenTime/rate);
            var line2 = Vector2.Lerp(controlPos, targetPos, currenTime/rate);
            GetComponent<RectTransform>().anchoredPosition = Vector3.Lerp(line1, line2, currenTime/rate);
            // Lerp clamps t to 1 once currenTime reaches rate, so the position lands on targetPos
            // and this test ends the flight. The callback runs before the object is destroyed.
            if (GetComponent<RectTransform>().anchoredPosition == targetPos)
            {
                if (CallBackEvent != null)
                {
                    CallBackEvent();
                }
                DestroyObject();
                break;
            }
            yield return null;
        }   
    }
    #endregion
}

/// <summary>
/// Holds the start, control and target positions and the flight time in seconds. BesselControl
/// stores the positions as Vector2, so z is dropped.
/// </summary>
public struct PointInfo {
    public Vector3 startPos;
    public Vector3 controlPos;
    public Vector3 targetPos;
    public float rate;
    public PointInfo(Vector3 _startPos, Vector3 _controlPos, Vector3 _targetPos, float _rate)
    {
        startPos = _startPos;
        controlPos = _controlPos;
        targetPos = _targetPos;
        rate = _rate;
    }
}
