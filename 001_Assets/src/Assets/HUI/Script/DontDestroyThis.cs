/*
 * Keeps this object across scene loads and publishes the latest Awake instance in a static field.
 */
using UnityEngine;

/// <summary>
/// 常驻物体：主界面第一次进入时实例化，切换场景不销毁
/// </summary>
public class DontDestroyThis : MonoBehaviour {

    public static DontDestroyThis Instance;

    void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }
}
