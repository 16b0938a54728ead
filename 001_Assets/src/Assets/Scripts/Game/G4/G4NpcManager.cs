/*
 * Spawns G4 NPCs for each round and controls which ones enter the ready state the player must hit.
 * Round changes from G4GameModule add the next block of nodes as NPC objects. Wave start and wave
 * finish events turn the inWave flag on and off. StartNewWave fills the ready pool by randomly
 * picking idle NPCs. G4PlayController reports button presses here: a matching ready NPC scores,
 * leaves the pool and is replaced, while a press with no match costs points.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// G4Npc管理器。
/// </summary>
public class G4NpcManager : MonoBehaviour
{
    public ShakeEffectTool shakeTool;

    [SerializeField]
    List<G4NpcController> m_npcList = new List<G4NpcController>();
    /// <summary>
    /// Ready NPCs keyed by their position in m_npcList, so a picked index can be checked for
    /// duplicates.
    /// </summary>
    Dictionary<int, G4NpcController> m_readyPool = new Dictionary<int, G4NpcController>();

    /// <summary>
    /// NPC父节点相关。
    /// </summary>
    public List<GameObject> m_npcLayer = new List<GameObject>();
    /// <summary>
    /// G4的管理器的引用。
    /// </summary>
    private G4Manager m_GameManager;
    /// <summary>
    /// G4的当前RoundInfo。
    /// </summary>
    private G4RoundInfo m_roundInfo;
    /// <summary>
    /// G4游戏修改器引用。
    /// </summary>
    public G4GameModule m_G4GameModule;

    bool inWave;
    /// <summary>
    /// A running offset into the node IDs, so each round spawns the nodes after the ones already
    /// used.
    /// </summary>
    int InstanceIndex;



    /// <summary>
    /// Counts failed random picks in a row, which bounds the retries in ExecuteReadyAction.
    /// </summary>
    int m_repeatCount;

    public void Init(G4Manager g4Manager)
    {
        m_GameManager = g4Manager;

        m_G4GameModule = g4Manager.m_gameModule;

        m_GameManager.m_gameModule.m_RoundFinishEvent += ChangeRound;
        m_GameManager.m_gameModule.m_WaveFinishEvent += CheckWave;
    }

    public void StartNewWave()
    {
        // inWave is set before the null check, so the flag is on even when no round info has
        // arrived yet.
        inWave = true;
        if (m_roundInfo == null)
            return;
        for (int i = 0; i < m_roundInfo.readyCount; i++)
        {
            ExecuteReadyAction();
        }
    }

    public void ChangeRound(G4RoundInfo roundInfo, bool isFinish)
    {
        if (isFinish)
        {
            return;
        }
        // InitNpc replaces this with the module's getRoundInfo result.
        m_roundInfo = roundInfo;
        InitNpc();

    }

    public void CheckWave(int totalWave)
    {
        // Ends the wave, so ExecuteReadyAction stops adding NPCs until the next StartNewWave.
        inWave = false;
    }

    /// <summary>
    /// 检查按钮对应角度是否为0。
    /// 真：NPC转到击中状态，从Ready池里移出，重新计时发出下一个。
    /// 假：当前NpcManager所有NPC转到击中状态。
    /// </summary>
    /// <param name="btn"></param>
    public void CheckCurrentClickButton(int btnIndex)
    {
        foreach (G4NpcController npc in m_readyPool.Values)
        {
            // Only the first ready NPC whose action index matches the button counts.
            if (npc.m_actionIndex == btnIndex)
            {

                if (btnIndex == 3)
                {
                    // 成就（手速点击2）
                    GameModuleManager.getInstance().GetModule<AchievementModule>().OnAchievementHandle(4005, 1);
                }
                else if (btnIndex == 2)
                {
                    // 成就（向下点击2）
                    GameModuleManager.getInstance().GetModule<AchievementModule>().OnAchievementHandle(4006, 1);
                }
                else if (btnIndex == 1)
                {
                }

                // 成就（点击3）
                GameModuleManager.getInstance().GetModule<AchievementModule>().OnAchievementHandle(4001, 1);

                // 成就（左右点击2）
                GameModuleManager.getInstance().GetModule<AchievementModule>().OnAchievementHandle(4002, 1);

                // 成就（力量点击3）
                GameModuleManager.getInstance().GetModule<AchievementModule>().OnAchievementHandle(4007, 1);

                //加分
                m_GameManager.m_gameModule.AddScore();
                //播放击中动画
                npc.ChangeCurrentState(npc.getHitState());
                //从备战池里面移出
                RemoveReadyPool(npc);
                //补充备战池里面的人
                ExecuteReadyAction();
                //更改波次数量
                m_GameManager.m_gameModule.FinishAction();
                //点击奖励
                ShowPunishment(npc.GetComponent<RectTransform>(), btnIndex - 1);
                // The return comes right after the pool was changed. Continuing the foreach over a
                // modified Dictionary would throw an InvalidOperationException.
                return;
            }

        }
        //扣分
        ClickWrongButton();
    }

    private void ShowPunishment(RectTransform npcPoint, int index)
    {

        GameObject effectPoint = Instantiate(DynamicResources.Load<GameObject>(new DynamicData(GameType.Game_04, DataTpye.Prefabs, "EffectPoint")));
        // Buttons 1 to 3 become effect indices 0 to 2.
        effectPoint.GetComponent<G4Props>().Init(npcPoint, index);
    }

    /// <summary>
    /// 如果点击错误
    /// </summary>
    private void ClickWrongButton()
    {
        m_GameManager.m_gameModule.Subtraction();
        shakeTool.StartShake(ShakeEffectTool.ShakeEffectLevel.normal);
        

        // 成就（第一滴汗水）
        GameModuleManager.getInstance().GetModule<AchievementModule>().OnAchievementHandle(4008, 1);

        // 成就（点击攻击无果空有气势）
        GameModuleManager.getInstance().GetModule<AchievementModule>().OnAchievementHandle(4009, 1);

    }

    /// <summary>
    /// 外部强制所有NPC停止。
    /// </summary>
    public void ExecuteStopGame()
    {
        StopAllCoroutines();
        for (int i = 0; i < m_npcList.Count; i++)
        {
            // StopAllCoroutines only affects this manager, so each NPC's countdown is stopped
            // separately.
            m_npcList[i].StopAllCountDown();
        }
    }

    /// <summary>
    /// 继续游戏：所有NPC从当前状态重新计时。
    /// </summary>
    public void ExecuteContinueGame()
    {
        for (int i = 0; i < m_npcList.Count; i++)
        {
            // Re-entering each NPC's current state restarts its timing.
            m_npcList[i].ChangeCurrentState(m_npcList[i].getCurrentState());
        }
    }

    /// <summary>
    /// 从备战池里面移除NPC。
    /// </summary>
    /// <param name="npc"></param>
    private void RemoveReadyPool(G4NpcController npc)
    {
        // Removes by the NPC's m_index. The ContainsKey check makes a missing key a no-op.
        if (m_readyPool.ContainsKey(npc.m_index))
        {
            m_readyPool.Remove(npc.m_index);
        }
    }

    /// <summary>
    /// 初始化Npc
    /// </summary>
    private void InitNpc()
    {
        m_roundInfo = G4Manager.instance.m_gameModule.getRoundInfo();
        // Spawns m_NodeTimes NPCs, starting at InstanceIndex. For example, if the first round has
        // 4 nodes it uses IDs 0 to 3 and the offset becomes 4, and a second round of 3 then uses
        // IDs 4 to 6.
        for (int i = InstanceIndex; i < m_roundInfo.m_NodeTimes + InstanceIndex; i++)
        {
            GameObject obj = Instantiate(DynamicResources.Load<GameObject>(new DynamicData(GameType.Game_04, DataTpye.Prefabs, "Npc")));
            G4NodeInfo info = m_G4GameModule.GetG4NodeInfoByID(i);
            // Integer division puts node IDs 0 to 2 on layer 0 and IDs 3 to 5 on layer 1, so
            // m_npcLayer needs an entry for every nodeId / 3 in use.
            int layer = info.nodeId / 3;
            obj.transform.SetParent(m_npcLayer[layer].transform);
            obj.GetComponent<RectTransform>().localScale = Vector3.one * 2.5f;
            obj.GetComponent<RectTransform>().localPosition = info.localPosition;
            obj.GetComponent<G4NpcController>().Init(info.nodeId);
            m_npcList.Add(obj.GetComponent<G4NpcController>());
        }
        InstanceIndex = m_roundInfo.m_NodeTimes + InstanceIndex;
    }

    /// <summary>
    /// 随机获取一个NPC播放Ready动画。
    /// </summary>
    void ExecuteReadyAction()
    {
        // Nothing is added outside a wave or when the module reports the action count is full.
        if (!inWave || m_GameManager.m_gameModule.CheckNextActionFull())
        {
            return;
        }
        int index = Random.Range(0, m_npcList.Count);
        //因为有重复抽取的，所以备战动画可能替换了。
        //这个时候如果该npc不在待命状态则重新抽一次
        if (!m_readyPool.ContainsKey(index) && m_npcList[index].CheckIdleState())
        {
            m_GameManager.m_gameModule.AddIsRunedNpcNumber();

            m_npcList[index].ChangeCurrentState(m_npcList[index].getReadyState());
            m_readyPool.Add(index, m_npcList[index]);
            m_repeatCount = 0;
        }
        else
        {
            // On a bad pick it retries recursively, up to m_npcList.Count times in a row, and then
            // gives up and resets the counter. For example, with 5 NPCs the call can make at most
            // 6 draws.
            if (m_repeatCount < m_npcList.Count)
            {
                m_repeatCount++;
                ExecuteReadyAction();
            }
            else
            {
                m_repeatCount = 0;
            }
        }
    }

}
