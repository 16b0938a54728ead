/*
 * Assigns the left-side images their sprites by name from the door game's dynamic resources at
 * Init; NpcLeft and HandLeft get their own sprites, while PaLeft and Pa1Left both load the same
 * sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class G5ImageLeftLoad : MonoBehaviour
{
    public Image NpcLeft;
    public Image PaLeft;
    public Image Pa1Left;
    public Image HandLeft;

    public void Init()
    {
        NpcLeft.sprite = DynamicResources.Load<Sprite>(new DynamicData(GameType.Game_05, DataTpye.Sprite, "DMJ_chou2"));
        PaLeft.sprite = DynamicResources.Load<Sprite>(new DynamicData(GameType.Game_05, DataTpye.Sprite, "DMJ_pa"));
        Pa1Left.sprite = DynamicResources.Load<Sprite>(new DynamicData(GameType.Game_05, DataTpye.Sprite, "DMJ_pa"));
        HandLeft.sprite = DynamicResources.Load<Sprite>(new DynamicData(GameType.Game_05, DataTpye.Sprite, "DMJ_shou2"));
    }
}
