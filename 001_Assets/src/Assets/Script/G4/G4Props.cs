/*
 * Plays a one-shot attack prop. Init parents it under a UI transform, places it 150 units above
 * the anchor, loads the sprite for its attack index and starts the sequence. The sequence slides
 * the prop to the anchor over 0.3 seconds and removes its image. It then shows the matching effect
 * with its sound for two seconds and destroys the prop.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class G4Props : MonoBehaviour
{
    public Image m_image;
    private int m_attackIndex;

    public void Init(RectTransform parent, int attackIndex)
    {
        m_attackIndex = attackIndex;
        transform.SetParent(parent.transform);
        transform.localScale=Vector3.one;
        GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 150);
        m_image.sprite = DynamicResources.Load<Sprite>(new DynamicData(GameType.Game_04, DataTpye.Sprite, "DJS_Attack" + m_attackIndex));
        StartCoroutine(ExecuteAttack());
    }

    IEnumerator ExecuteAttack()
    {
        yield return Move();
        yield return ShowEffect();
        Destroy(this.gameObject);
    }

    IEnumerator Move()
    {
        Vector2 currentPos = GetComponent<RectTransform>().anchoredPosition;
        float currentTime = 0;
        while (true)
        {
            currentTime += Time.deltaTime;
            // Lerp clamps its fraction to 1, so after 0.3 seconds the position is exactly zero and
            // the equality test ends the loop. At 60 frames per second that takes about 18 frames.
            GetComponent<RectTransform>().anchoredPosition = Vector2.Lerp(currentPos, Vector2.zero, currentTime / 0.3f);
            if (GetComponent<RectTransform>().anchoredPosition == Vector2.zero)
            {
                Destroy(m_image.gameObject);
                break;
            }
            yield return null;
        }

    }

    IEnumerator ShowEffect()
    {
        GameObject effect = Instantiate(DynamicResources.Load<GameObject>(new DynamicData(GameType.Game_04, DataTpye.Prefabs, "Attack" + m_attackIndex)));
       effect.transform.SetParent(transform);
        effect.transform.localScale = Vector3.one;
        // The effect is placed at the prop's world position, which is the anchor reached by Move.
        effect.transform.position = this.transform.position;
        // Enum.Parse throws unless SoundType has a member named g4_Punishment followed by the
        // attack index.
        SoundManager.Instance().PlaySound((SoundType)System.Enum.Parse(typeof(SoundType), "g4_Punishment" + m_attackIndex.ToString()));
        yield return new WaitForSeconds(2);
        Destroy(effect);
    }
}
