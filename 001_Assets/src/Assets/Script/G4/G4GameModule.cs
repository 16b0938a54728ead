/*
 * Runs the round, wave and score bookkeeping for this game mode. Init clears and reloads the round
 * table and NPC position table from XML under Resources, picks the level block from the
 * difficulty, and loads round 0. Counters advance through AddIsRunedNpcNumber and FinishAction;
 * enough finished actions close a wave in CheckWave, and CheckRound moves to the next round. Score
 * changes go through AddScore and Subtraction, which raise m_scoreEvent. checkScore is also hooked
 * to the countdown's event, and it chooses between the success event and the manager's failure
 * path.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Xml;
using System.Globalization;

/// <summary>
/// Raised with the round's info; isFinish is true when CheckRound runs past the last round, and
/// from checkScore on success.
/// </summary>
public delegate void G4RoundFinishHangle(G4RoundInfo roundInfo,bool isFinish);
/// <summary>
/// Receives the 1-based number of the next wave counted across the whole game, that is m_totalWave
/// + 1.
/// </summary>
public delegate void G4WaveFinishHangle(int Wave);
public delegate void G4ScoreHangle(int score);
public class G4GameModule : GameModule
{
    public G4Manager m_G4Manager;

    /// <summary>
    /// Level blocks keyed by LevelIndex, each holding its rounds keyed by RoundIndex; filled by
    /// _LoadConfig.
    /// </summary>
    private Dictionary<int, G4OverAllInfo> m_G4OverAllInfoDic = new Dictionary<int, G4OverAllInfo>();
    /// <summary>
    /// NPC positions keyed by NodeID, filled by LoadNpcInfo.
    /// </summary>
    public Dictionary<int, G4NodeInfo> m_G4NodeInfoDic = new Dictionary<int, G4NodeInfo>();
    public G4RoundInfo m_currentRoundInfo = new G4RoundInfo();


    public GameLevelInfo m_GameLevelInfo;

    public G4GameHandler g4gameEvent;

    public G4RoundFinishHangle g4sucessEvent;

    public  G4RoundFinishHangle m_RoundFinishEvent;
    public G4WaveFinishHangle m_WaveFinishEvent;
    public G4ScoreHangle m_scoreEvent;

    /// <summary>
    /// Key of the round the next CheckRound call loads; it is incremented after every CheckRound
    /// call, including the final one.
    /// </summary>
    public int m_currentRound;
    /// <summary>
    /// Waves finished in the current round; wraps to 0 when it reaches the round's waveCount.
    /// </summary>
    private int m_currentWave;
    /// <summary>
    /// Finished actions in the current wave, counted by FinishAction; unlike m_runActionCount,
    /// which counts starts, this is what closes the wave.
    /// </summary>
    private int m_actionCount;

    private int m_runActionCount;//跑动的次数
    /// <summary>
    /// Waves finished since Init; never reset per round, so wave events number waves across the
    /// whole game.
    /// </summary>
    private int m_totalWave;//总共波数
    public int m_NowLevel;//现在关卡等级
    public int m_currentScore;//记录当前关卡分数

    public DifficultInfo gameLevelInfo;

    //记录总错误次数
    public int m_AllCountScore;

    /// <summary>
    /// Empty: this module reads its tables in Init through _LoadConfig and LoadNpcInfo.
    /// </summary>
    public override void LoadConfig()
    {
    }

    public override void InitEvent()
    {
    }
    public void Init(G4Manager _manager)
    {
        m_G4Manager = _manager;
        // Clearing first lets Init run again without Dictionary.Add throwing on keys that are
        // already loaded.
        ClearData();
        _LoadConfig();
        LoadNpcInfo();
        // DifficultID is 0-based, while the level block is looked up with one added, so difficulty
        // 0 reads LevelIndex 1.
        gameLevelInfo = GameModuleManager.getInstance().GetModule<GameLevelModule>().GetDifficultInfo();

        //获取要读取的XML配置表等级 
        m_NowLevel = gameLevelInfo.m_DifficultID+1;
        m_currentRound = 0;
        m_currentWave = 0;
        m_actionCount = 0;
        m_runActionCount = 0;
        m_totalWave = 0;
        m_AllCountScore = 0;
        // Loads round 0; the level lookup inside getRoundInfo needs m_NowLevel set above and
        // throws KeyNotFoundException if no block has that index.
        m_currentRoundInfo = getRoundInfo();
       
        m_currentScore = 0;
        // checkScore also runs whenever the countdown raises its event, so the outcome is decided
        // when time runs out as well as when AddScore crosses the target.
        G4GameCountDown.instance.countDownEvent+=checkScore;
    }

    #region Action

    public void AddScore()
    {
        // With m_AddScore 10 and m_TotalScore 100, the tenth hit from 0 reaches 100 and, in map
        // mode, triggers checkScore before listeners hear the new score.
        m_currentScore += gameLevelInfo.m_AddScore;
        if (m_currentScore>=gameLevelInfo.m_TotalScore&&Consts.IS_MAPTYPE)
        {
            checkScore();
        }
        if (m_scoreEvent!=null)
        {
            m_scoreEvent(m_currentScore);
        }
    }

    public void Subtraction()
    {
        // The miss counter only advances outside map mode, and CountHpEvent gets the count from
        // before this miss, so the first three misses report 0, 1 and 2.
        if (!Consts.IS_MAPTYPE)
        {
            m_G4Manager.m_IllimitedStar.CountHpEvent(m_AllCountScore);
            m_AllCountScore++;
        }
        m_currentScore -= gameLevelInfo.m_DeductionScore;
        
        if (m_scoreEvent != null)
        {
            m_scoreEvent(m_currentScore);
        }

        // Reachable only outside map mode. The third miss opens the score board with false and
        // sets the counter back to 2, so each later miss reports 2 and opens it again; the first
        // threshold of gameLevelInfo is also set to 0.
        if (m_AllCountScore>=3)
        {
            gameLevelInfo.m_DifficultScoreList[0] = 0;
            m_G4Manager.ShowScoreBoard(false);
            m_AllCountScore = 2;
        } 
    }

    public void continueGame()
    {
        if (g4gameEvent!=null)
        {
            g4gameEvent();
        }
    }

    public int getScore()
    {
        return m_currentScore;
    }
    /// <summary>
    /// 检测NPC移动的人数是否达到上限
    /// </summary>
    /// <returns></returns>
    public bool CheckNextActionFull()
    {
        // Compares starts, not finished actions, against the round's actionCount; with actionCount
        // 3 it turns true after the third AddIsRunedNpcNumber and stays true until the wave
        // closes.
        return m_runActionCount >= m_currentRoundInfo.actionCount;
    }

    public void AddIsRunedNpcNumber()
    {
        m_runActionCount++;
    }
    /// <summary>
    /// 项目跑动之后改变回合
    /// </summary>
    public void FinishAction()
    {
        m_actionCount++;
        Debug.Log("FinishAction, count is:" + m_actionCount);
        // When finished actions reach actionCount, both counters restart for the next wave and
        // CheckWave advances the wave.
        if (m_actionCount >= m_currentRoundInfo.actionCount)
        {
            //通知改变回合信息
            Debug.Log("wave change ,run action: " + m_actionCount + " max actionCount: " + m_currentRoundInfo.actionCount + "  now wave is " + m_currentRoundInfo.roundIndex);
            m_actionCount = 0;
            m_runActionCount = 0;
            CheckWave();
        }
    }

    private void CheckWave()
    {
        m_currentWave++;
        m_totalWave++;
        // With waveCount 3, the first two calls raise m_WaveFinishEvent with 2 and 3; the third
        // resets m_currentWave to 0 and raises nothing, while m_totalWave keeps counting.
        if (m_currentWave >= m_currentRoundInfo.waveCount)
        {
           
            Debug.Log("Wave " + m_currentWave + " is finish");
            m_currentWave = 0;
        }else
        {
            Debug.Log("Wave " + m_currentWave + " is finish");
            if (m_WaveFinishEvent!=null)
            {
                m_WaveFinishEvent(m_totalWave + 1);
            }
        }
    }

    public void CheckRound()
    {
        
        // The end is reached when m_currentRound equals the level's round count. With rounds keyed
        // 0, 1 and 2, the calls with 0, 1 and 2 load those rounds and report false, and the fourth
        // call reports true with the last loaded round.
        if (m_currentRound  >= m_G4OverAllInfoDic[m_NowLevel].m_G4RoundInfoDic.Count)
        {
            if (m_RoundFinishEvent != null)
            {
                m_RoundFinishEvent(m_currentRoundInfo, true);
                Debug.Log("Game Finish");
            }
        }
        else
        {
            // Init already loaded round 0 and m_currentRound is still 0 on the first call, so that
            // call loads round 0 again; the key only moves on at the increment below.
            m_currentRoundInfo = getRoundInfo();
            if (m_RoundFinishEvent != null)
            {
                m_RoundFinishEvent(m_currentRoundInfo, false);
                Debug.Log("Round " + m_currentRound + " is finish");
            }
            if (m_WaveFinishEvent != null)
            {
                // Announces the first wave of the new round, using the game-wide count.
                m_WaveFinishEvent(m_totalWave + 1);
            }
        }
        m_currentRound++;
    }

    #endregion


    /// <summary>
    /// 检测分数是否符合游戏难度，是否结束游戏
    /// </summary>
    public void checkScore()
    {
        // Success needs map mode and a score of at least the first difficulty threshold. Every
        // other case, including any call outside map mode, locks the UI and fails the game through
        // the G4Manager singleton rather than m_G4Manager.
        if(m_currentScore >= gameLevelInfo.m_DifficultScoreList[0] && Consts.IS_MAPTYPE)
        {

            if (g4sucessEvent != null)
            {
                g4sucessEvent(m_currentRoundInfo, true);
                Debug.Log("Game Finish");
            }
          
          
        }
        else
        {
          
            G4Manager.instance.m_uiController.m_lockUI.SetActive(true);
            G4Manager.instance.ExecuteGameFail();
        }
    }
    public G4RoundInfo getRoundInfo()
    {
        // Returns null rather than throwing when the round key is missing, but the level lookup
        // itself still throws for an unknown m_NowLevel.
        if (!m_G4OverAllInfoDic[m_NowLevel].m_G4RoundInfoDic.ContainsKey(m_currentRound))
        {
            return null;
        }
        return m_G4OverAllInfoDic[m_NowLevel].m_G4RoundInfoDic[m_currentRound];
    }

    /// <summary>
    /// 加载策划Xml设置
    /// </summary>
    private void _LoadConfig()
    {
        TextAsset asset = Resources.Load<TextAsset>("txt/g4_GridInfo");
        XmlDocument doc = new XmlDocument();
        // With no resolver, external DTDs or entities referenced by the file are not fetched.
        doc.XmlResolver = null;
        doc.Load(new System.IO.StringReader(asset.text));

        // Levels are read from doc.FirstChild, so the root element must be the first node. A
        // leading XML declaration would leave this loop empty, and any non-element child, such as
        // a comment, fails the XmlElement cast.
        XmlNodeList xmlNodeList = doc.FirstChild.ChildNodes;
        foreach (XmlElement xmlLevel in xmlNodeList)                               //遍历根节点   LevelIndex 标识关卡
        {
            G4OverAllInfo _g4OverAllInfo = new G4OverAllInfo();
            _g4OverAllInfo.m_InfoIndex = int.Parse(xmlLevel.GetAttribute("LevelIndex"));
            
            foreach (XmlElement xml in xmlLevel)
            {
                G4RoundInfo _g4RoundInfo = new G4RoundInfo();

                // GetAttribute returns an empty string for a missing attribute, so int.Parse
                // throws FormatException; floats use the invariant culture, so 1.5 parses on any
                // device locale.
                _g4RoundInfo.m_NodeTimes = int.Parse(xml.GetAttribute("NodeTimers"));
                _g4RoundInfo.roundIndex = int.Parse(xml.GetAttribute("RoundIndex"));
                _g4RoundInfo.waveCount = int.Parse(xml.GetAttribute("WaveCount"));
                _g4RoundInfo.actionCount = int.Parse(xml.GetAttribute("ActionCount"));
                _g4RoundInfo.readyTime = float.Parse(xml.GetAttribute("ReadyTime"), CultureInfo.InvariantCulture);
                _g4RoundInfo.readyCount = int.Parse(xml.GetAttribute("ReadyCount"));
                _g4RoundInfo.m_ChangeTime = float.Parse(xml.GetAttribute("ChangeTime"), CultureInfo.InvariantCulture);
                // A duplicate RoundIndex within a level, or a duplicate LevelIndex, makes Add
                // throw.
                _g4OverAllInfo.m_G4RoundInfoDic.Add(_g4RoundInfo.roundIndex, _g4RoundInfo);      //根据回合Id Key 加入每个回合的数据结构
            }                                                                                    //根据关卡ID key加入每个关卡的所有信息
            m_G4OverAllInfoDic.Add(_g4OverAllInfo.m_InfoIndex, _g4OverAllInfo);
        }
    }

    private void LoadNpcInfo()
    {
        TextAsset asset = Resources.Load<TextAsset>("txt/g4_NpcInfo");
        XmlDocument doc = new XmlDocument();
        doc.XmlResolver = null;
        doc.Load(new System.IO.StringReader(asset.text));
    
        XmlNodeList xmlNodeList = doc.FirstChild.ChildNodes;
        foreach (XmlElement  xml in xmlNodeList)
        {
            G4NodeInfo _g4NodeInfo = new G4NodeInfo();
            _g4NodeInfo.nodeId = int.Parse(xml.GetAttribute("NodeID")); 
            // NodePos holds x;y;z, so 1.5;0;-2 becomes Vector3(1.5, 0, -2); fewer than three parts
            // throws IndexOutOfRangeException.
            string[] str = xml.GetAttribute("NodePos").Split(';');
            _g4NodeInfo.localPosition = new Vector3(float.Parse(str[0], CultureInfo.InvariantCulture), float.Parse(str[1], CultureInfo.InvariantCulture), float.Parse(str[2], CultureInfo.InvariantCulture));
            m_G4NodeInfoDic.Add(_g4NodeInfo.nodeId, _g4NodeInfo);
        }
    }
    /// <summary>
    /// 清除所有静态数据
    /// </summary>
    private void ClearData()
    {
        m_G4OverAllInfoDic.Clear();
        m_G4NodeInfoDic.Clear();
    }
    /// <summary>
    /// App Index传值，选择不同配置  使用当前关卡游戏游戏配置
    /// </summary>
    /// <param name="_index"></param>
    /// <returns></returns>
    public G4OverAllInfo GetG4OverInfoByID(int _index)
    {
        // This scan matches a key lookup, but it logs and returns null on a missing ID instead of
        // throwing.
        foreach (var item in m_G4OverAllInfoDic)
        {
            if(_index == item.Key)
            {
             
                return item.Value;
            }
        }
     
        Debug.Log("此ID为空");
        return null;
    }
 
    public G4NodeInfo GetG4NodeInfoByID(int _index)
    {
        // Same null-returning scan over the NPC position table.
        foreach (var item in m_G4NodeInfoDic)
        {
            if (_index == item.Key)
            {
                return item.Value;
            }
        }
        Debug.Log("此ID为空");
        return null;
    }
}
