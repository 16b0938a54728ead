/// <summary>
/// 加载界面：切换到关卡场景时显示
/// </summary>
public class LoadingWindow : UIWindow
{
}
