/*
 * Assigns the right-side images their sprites by name from the door game's dynamic resources at
 * Init. NpcRight and HandRight get their own sprites, while PaRight, Pa1Right and Pa2Right all
 * load the same one, so changing that name changes all three.
 */
using UnityEngine;
using UnityEngine.UI;

public class G5ImageRightLoad : MonoBehaviour
{

    public Image NpcRight;
    public Image PaRight;
    public Image Pa1Right;
    public Image Pa2Right;
    public Image HandRight;

    public void Init()
    {
        NpcRight.sprite = DynamicResources.Load<Sprite>(new DynamicData(GameType.Game_05, DataTpye.Sprite, "DMJ_chou1"));
        PaRight.sprite = DynamicResources.Load<Sprite>(new DynamicData(GameType.Game_05, DataTpye.Sprite, "DMJ_pa"));
        Pa1Right.sprite = DynamicResources.Load<Sprite>(new DynamicData(GameType.Game_05, DataTpye.Sprite, "DMJ_pa"));
        Pa2Right.sprite = DynamicResources.Load<Sprite>(new DynamicData(GameType.Game_05, DataTpye.Sprite, "DMJ_pa"));
        HandRight.sprite = DynamicResources.Load<Sprite>(new DynamicData(GameType.Game_05, DataTpye.Sprite, "DMJ_shou1"));
    }
}
