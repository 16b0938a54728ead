/// <summary>
/// Mutable record pairing a level ID with a text string.
/// </summary>
public class FailBoardInfo
{
    public int levelID;
    public string info;
    public FailBoardInfo()
    {

    }
}
