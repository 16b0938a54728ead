/// <summary>
/// Value type tagging a game type, data type and name; assignment copies it.
/// </summary>
public struct DynamicData
{
	public GameType m_gameType;
	public DataTpye m_dataType;
    public string m_name;

    public DynamicData(GameType gameType, DataTpye dataTpye,string _name)
	{
		m_gameType = gameType;
		m_dataType = dataTpye;
        m_name = _name;
    }
}
