/// <summary>
/// Settings for one round, such as counts of waves and actions and timing values.
/// </summary>
public class G4RoundInfo
{
    public int m_NodeTimes;
    public int roundIndex;//蓝色字体，表示序列号 1
    public float m_ChangeTime;
    public int waveCount;//红色的数字，表示打地鼠的次数 4
    public int actionCount;//红色数字，表示冲击或者移动的波数 3
    public float readyTime;//待机的时长 10
    public int readyCount;
}
