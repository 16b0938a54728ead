/// <summary>
/// 全局状态
/// </summary>
public class Consts
{
    //true 地图闯关模式，false 无限模式
    public static bool IS_MAPTYPE = false;
    //是否已经进入过玩法（回到主场景时不再播放开屏动画）
    public static bool IS_GAME = false;
    //第一次玩游戏（显示地图遮罩），StarMapModule 从 firstGame.xml 读取
    public static bool IS_FIRST_GAME = true;
}
