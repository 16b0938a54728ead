/*
 * Lays out a string as a vertical stack of text and image objects under connectTrans. ReloadData
 * first returns every active non-template child to a text or image pool and transforms the string
 * with KeyWordTransform. It then splits the string into text runs and parenthesised image runs,
 * and takes objects from the pools (or instantiates the templates) to position each below the
 * previous one. The caller-supplied setTextDel and setImageDel configure each object from its run.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class TextImageCreater : MonoBehaviour {
    public const char PHOTO_START_MARK = '(';
    public const char PHOTO_END_MARK = ')';
    public GameObject textPref;
    public GameObject imagePref;
    private List<GameObject> textInsPool;
    private List<GameObject> imageInsPool;
    public float spacingY = 0f;
    public float topDis = 0f;
    public float buttomDis = 0f;
    public Transform connectTrans;
    public SetImangeDelegate setImageDel;
    public SetTextDelegate setTextDel;
    private bool isRegistAllEvent = false;

    public delegate void SetImangeDelegate(GameObject g, string str);

    public delegate void SetTextDelegate(GameObject g, string str);
    //订阅
    private void RegistAllEvent() {
        if (isRegistAllEvent) {
            return;
        }
        isRegistAllEvent = true;
        // Pools are created once here; GetTextObj and GetImageObj rely on ReloadData having called
        // this first.
        if (textInsPool == null) {
            textInsPool = new List<GameObject>();
        }
        if (imageInsPool == null) {
            imageInsPool = new List<GameObject>();
        }
    }

    public void ReloadData(string data) {
        RegistAllEvent();
        // Walks backwards over the children, skipping the two templates and any already inactive
        // child. A child counts as an image if it has an Image component, otherwise as text.
        for (int i = connectTrans.childCount - 1; i >= 0; i--) {
            if (connectTrans.GetChild(i) != textPref.transform && connectTrans.GetChild(i) != imagePref.transform && connectTrans.GetChild(i).gameObject.activeSelf) {
                connectTrans.GetChild(i).gameObject.SetActive(false);
                if (connectTrans.GetChild(i).GetComponent<Image>()) {
                    imageInsPool.Add(connectTrans.GetChild(i).gameObject);
                } else {
                    textInsPool.Add(connectTrans.GetChild(i).gameObject);
                }
            }
        }
        data = data.KeyWordTransform();
        List<MessData> dataSegments = new List<MessData>();//dataSegments存放分割后的字符+是否是文字或者图片的判断
        string temp = string.Empty;
        char endmark = PHOTO_START_MARK;
        // Split example: "ab(x)cd" gives text "ab", image "x" and text "cd". Empty runs such as
        // "()" are dropped, and a '(' inside an image run is kept as a character. When the string
        // does not end on a parenthesis, its last run is added as text, so "ab(x" yields text "ab"
        // and text "x".
        for (int i = 0; i < data.Length; i++) {
            if (data[i] == endmark) {
                if (endmark == PHOTO_START_MARK) {
                    endmark = PHOTO_END_MARK;
                    if (temp.Length > 0) {
                        dataSegments.Add(new MessData(temp, true));
                    }
                    temp = string.Empty;
                } else {
                    endmark = PHOTO_START_MARK;
                    if (temp.Length > 0) {
                        dataSegments.Add(new MessData(temp, false));
                    }
                    temp = string.Empty;
                }
                continue;
            } else {
                temp += data[i];
            }
            if (i == data.Length - 1) {
                dataSegments.Add(new MessData(temp, true));
            }
        }
        float temval = 0;
        int count = 0;

        for (int i = 0; i < dataSegments.Count; i++) {
            if (dataSegments[i].isText) {
                Text obj = GetTextObj().GetComponent<Text>();
                // setTextDel is invoked before the text is assigned. Both delegates must be set,
                // since they are called directly.
                setTextDel(obj.gameObject, dataSegments[i].mess);
                obj.text = dataSegments[i].mess;
                // Height is set to preferredHeight so the running total below matches the rendered
                // text.
                obj.GetComponent<RectTransform>().sizeDelta = new Vector2(obj.GetComponent<RectTransform>().sizeDelta.x, obj.preferredHeight);
                // Top-down placement example: with container height 1000, topDis 20 and spacingY
                // 10, a first text 60 high gets y = 500 - 0 - 0 - 30 - 20 = 450. A following
                // 200-high image gets 500 - 10 - 60 - 100 - 20 = 310.
                float y = connectTrans.GetComponent<RectTransform>().sizeDelta.y / 2 - count * spacingY - temval - obj.preferredHeight / 2 - topDis;
                temval += obj.GetComponent<RectTransform>().sizeDelta.y;
                count++;
                obj.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, y);
            } else {
                Image img = GetImageObj().GetComponent<Image>();
                setImageDel(img.gameObject, dataSegments[i].mess);
                img.transform.localScale = Vector3.one;
                float y = connectTrans.GetComponent<RectTransform>().sizeDelta.y / 2 - count * spacingY - temval - img.GetComponent<RectTransform>().sizeDelta.y / 2 - topDis;
                img.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, y);
                temval += img.GetComponent<RectTransform>().sizeDelta.y;
                count++;
            }
        }
        dataSegments.Clear();
    }

    private GameObject GetImageObj() {
        GameObject temp;
        // Pooled objects are still children of connectTrans, so only new instances need parenting
        // and a reset transform.
        if (imageInsPool.Count > 0) {
            temp = imageInsPool[0];
            imageInsPool.RemoveAt(0);
            temp.SetActive(true);
        } else {
            temp = Instantiate(imagePref);
            temp.SetActive(true);
            temp.transform.SetParent(connectTrans);
            temp.transform.localScale = Vector3.one;
            temp.transform.localPosition = Vector3.zero;
        }
        return temp;
    }

    private GameObject GetTextObj() {
        GameObject temp;
        if (textInsPool.Count > 0) {
            temp = textInsPool[0];
            textInsPool.RemoveAt(0);
            temp.SetActive(true);
        } else {
            temp = Instantiate(textPref);
            temp.SetActive(true);
            temp.transform.SetParent(connectTrans);
            temp.transform.localScale = Vector3.one;
            temp.transform.localPosition = Vector3.zero;
        }
        return temp;
    }

    private class MessData {
        public string mess;
        public bool isText;

        public MessData(string _mess, bool _isText) {
            mess = _mess;
            isText = _isText;
        }
    }
}
