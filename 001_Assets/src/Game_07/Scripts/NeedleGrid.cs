/*
 * A needle that drifts across the screen and affects the baby on contact. Each frame it moves
 * along its local down axis unless the game manager is paused. Touching the baby sets a bad or
 * good animation, reports -3 or +10 through the baby's injection event and removes the needle. A
 * needle that has entered the background is removed when it leaves it.
 */
using UnityEngine;

public class NeedleGrid : MonoBehaviour
{
    /// <summary>
    /// 针头ID
    /// </summary>
    public int m_NeedleID;

    /// <summary>
    /// 针头类型
    /// </summary>
    public NeedleType m_NeedleType = NeedleType.BadNeedle;

    /// <summary>
    /// 针头初始化角度
    /// </summary>
    public float m_EmissionAngle;

    /// <summary>
    /// 针头初始化速度
    /// </summary>
    public float m_EmissionSpeed;

    /// <summary>
    /// 针头图片
    /// </summary>
    public Texture m_NeedleTextutr;

    private bool m_IsCanDestroy;

    public NeedleGrid(int _id, float _angle, float _speed, NeedleType _type, Texture _texture)
    {
        m_NeedleID = _id;
        m_EmissionAngle = _angle;
        m_EmissionSpeed = _speed;
        m_NeedleType = _type;
        m_NeedleTextutr = _texture;
    }

    private void EmissionInit()
    {
        tag = "Needle";
        // Turns the needle about the y axis by its emission angle, which sets the local direction
        // Update moves it along.
        transform.localRotation = Quaternion.Euler(new Vector3(0, m_EmissionAngle, 0));
    }

    void Update()
    {
        if (G7GameManager.instance.m_IsPausl)
        {
            return;
        }
        // Moves m_EmissionSpeed units per second; Time.deltaTime is scaled, so a time scale of 0
        // also halts the needle.
        transform.Translate(Vector3.down * m_EmissionSpeed * Time.deltaTime);
    }


    private void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Baby")
        {
            if (m_NeedleType == NeedleType.BadNeedle)
            {
                BabyGrid.instance.ChangeBabyBad();
                BabyGrid.instance.InjectionEvent(-3);
            }
            if (m_NeedleType == NeedleType.GoodNeedle)
            {
                BabyGrid.instance.ChangeBabyGood();
                BabyGrid.instance.InjectionEvent(10);
            }

            // Destroy takes effect at the end of the frame, so the background check below still
            // runs in this call.
            Object.Destroy(gameObject);
        }

        if(other.tag == "BackGround")
        {
            // Marks that the needle has been inside the background. Only then does leaving the
            // background remove it, so a needle spawned outside it survives its first exit.
            m_IsCanDestroy = true;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.tag == "BackGround"  && m_IsCanDestroy)
        {
            Object.Destroy(gameObject);
        }
    }
}
