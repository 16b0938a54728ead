/*
 * Runs one NPC window. It holds one instance of each state class, switches between them with
 * SetNpcStatus, and spawns the garbage the player must sort. SetNpcStatus cancels any pending
 * timed switch, runs the outgoing state's callback, then records and starts the new state. States
 * schedule their next state through ChangeToNextStatus, whose coroutine calls SetNpcStatus again.
 * m_gameManager must be assigned, for example by SetDropGameManager, before InitManager, because
 * InitManager reads the manager's NPC sprite dictionary.
 */
using DropGame;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DropGame
{
    /// <summary>
    /// A snapshot of one garbage record for a single throw (ID, name, loaded texture and type),
    /// built in RandomGarbageOnce.
    /// </summary>
    public class GarbageDrap
    {
        public int m_ID;
        public Texture m_Texture;
        public string m_Name = string.Empty;
        public GarbageType m_Type;
    }

    /// <summary>
    /// npc 数据类
    /// </summary>
    public class NpcItem : BridaTor.ItemBase
    {
        /// <summary>
        /// npc 图片
        /// </summary>
        public Image m_npcImage;
        /// <summary>
        /// npc 拿东西挥动图片
        /// </summary>
        public Image m_revengeImage;
        /// <summary>
        /// npc 扔东西是开窗户图片
        /// </summary>
        public Image m_windowImage;
        /// <summary>
        /// 挥手图片
        /// </summary>
        public Image m_handMoveImage;
        /// <summary>
        /// 垃圾出现位置
        /// </summary>
        public Transform m_garbageTrans;
        /// <summary>
        /// 窗户关闭图片
        /// </summary>
        public Sprite m_closeWindowSprite;
        /// <summary>
        /// 窗户开启图片
        /// </summary>
        public Sprite m_openWindowSprite;

        /// <summary>
        /// 保存npc 图片
        /// </summary>
        private Dictionary<NpcStatus, Sprite> m_npcImageDic;

        private float m_garbageSpeed;

        /// <summary>
        /// Set on every SetNpcStatus call and passed on to the garbage it spawns, so scoring keeps
        /// the mode that was active when the garbage was thrown.
        /// </summary>
        public bool m_isInfinityTime;
        /// <summary>
        /// npc Itemid
        /// </summary>
        private int m_npcItemId;

        public int GetItemId
        {
            get
            {
                return m_npcItemId;
            }
        }
        public int SetItemId
        {
            set
            {
                m_npcItemId = value;
            }
        }

        //npc 状态
        public NpcStatus m_nowStatus;
        /// <summary>
        /// The status that the pending ChangeToNextIE coroutine will switch to.
        /// </summary>
        private NpcStatus m_nextStatus;

        /// <summary>
        /// Handle of the pending transition coroutine, kept so that SetNpcStatus can cancel it when
        /// a state is forced from outside.
        /// </summary>
        private Coroutine m_nowRunContinue;

        //假状态对象
        private NpcActionBase m_fakeAction;
        //真状态对象
        private NpcActionBase m_realAction;
        //投掷状态对象
        private NpcActionBase m_dropAction;
        //报复状态对象
        private NpcActionBase m_revengeAction;
        //成功惩罚状态对象
        private NpcActionBase m_sucessAction;
        //灯灭状态对象
        private NpcActionBase m_noneAction;
        //空闲状态对象
        private NpcActionBase m_idleAction;
        //失败状态对象
        private NpcActionBase m_failAction;

        //存储状态类接口，状态间只允许存在一个值
        private NpcActionBase m_action;

        public float timer;
        //存数游戏管理者对象
        public DropGameManager m_gameManager;

        public GarbageType m_GarbageType;
        public GarbageDrap m_Garbage;
        /// <summary>
        /// Index of the last garbage record picked; it starts at 0, so record 0 is also left out of
        /// the first pick.
        /// </summary>
        private int m_CacheIndex;

        public override void InitManager(object o)
        {
            base.InitManager(o);
            // The argument must be a boxed int id, or the cast throws.
            m_npcItemId = (int)o;
            m_fakeAction = new FakeAction(this);

            m_realAction = new RealAction(this);

            m_dropAction = new DropOverActoion(this);

            m_revengeAction = new RevengeAction(this);

            m_sucessAction = new SucessAction(this);

            m_noneAction = new NoneAction(this);

            m_idleAction = new IdelAction(this);

            m_failAction = new FailAction(this);

            // Sprites must be loaded before any state runs, because ChangeNpcImage reads
            // m_npcImageDic directly.
            ChangeNpcImangeDic();
            m_fakeAction.m_setAnimEvemt += ChangeNpcImage;
            m_realAction.m_setAnimEvemt += ChangeNpcImage;
            m_dropAction.m_setAnimEvemt += ChangeNpcImage;
            m_noneAction.m_setAnimEvemt += ChangeNpcImage;
            m_revengeAction.m_setAnimEvemt += ChangeNpcImage;
            m_sucessAction.m_setAnimEvemt += ChangeNpcImage;
            m_idleAction.m_setAnimEvemt += ChangeNpcImage;
            m_failAction.m_setAnimEvemt += ChangeNpcImage;
        }
        /// <summary>
        /// 改变 状态由外部调用
        /// </summary>
        /// <param name="status"></param>
        /// <param name="isInfinityTime"></param>
        public void SetNpcStatus(NpcStatus status, bool isInfinityTime)
        {
            // Stops the pending timed switch so it cannot overwrite the status set here.
            if (m_nowRunContinue != null)
            {
                StopCoroutine(m_nowRunContinue);
            }

            m_isInfinityTime = isInfinityTime;

            //当 上个状态不为空时要先调用 callBack
            if (m_action != null)
            {
                // The outgoing state's callback runs first, so leaving fakeAction reports to the
                // manager before the new state starts; on the first call m_action is null and this
                // step is skipped.
                m_action.CallBackAction();
            }

            float _time = 0;

            switch (status)
            {
                case NpcStatus.dropOverAction:
                    m_action = m_dropAction;
                    _time = 1;
                    break;
                case NpcStatus.fakeAction:
                    m_action = m_fakeAction;
                    // The float overload of Random.Range includes both ends of the range.
                    _time = Random.Range(G2Consts.fakeActionMinTime, G2Consts.fakeActionMaxTime);
                    break;
                case NpcStatus.idleAction:
                    m_action = m_idleAction;
                    // Idle and none keep _time at 0, and neither of them schedules a follow-up
                    // that uses it.
                    break;
                case NpcStatus.none:
                    m_action = m_noneAction;
                    break;
                case NpcStatus.realAction:
                    m_action = m_realAction;
                    _time = G2Consts.realActionTime;
                    break;
                case NpcStatus.revengeAction:
                    m_action = m_revengeAction;
                    _time = G2Consts.revengeActionTime;
                    break;
                case NpcStatus.suscessAction:
                    m_action = m_sucessAction;
                    _time = G2Consts.suscessActionTime;
                    break;
                case NpcStatus.failAction:
                    m_action = m_failAction;
                    _time = G2Consts.failActionTime;
                    break;
            }
            m_nowStatus = status;
            // _time is boxed as a float, which matches the unboxing cast in
            // NpcActionBase.InitAction.
            m_action.InitAction(_time);
        }

        public void SetScore(int num)
        {
            // In infinity time the score is multiplied by G2Consts.infinityTimeScoreMultiplyNum,
            // and the int cast truncates toward zero: 5 with a multiplier of 1.5 gives 7.
            float tempScoreNum = 1;
            if (m_isInfinityTime)
            {
                tempScoreNum = G2Consts.infinityTimeScoreMultiplyNum;
            }
            m_gameManager.AddScore((int)(num * tempScoreNum));
        }
        /// <summary>
        /// 改变游戏等级
        /// </summary>
        /// <param name="garbageSpeed">垃圾速度</param>
        public void ChangeLevel(float garbageSpeed)
        {
            m_garbageSpeed = garbageSpeed;
        }

        public void RandomGarbageOnce()
        {
            // Lists every record index except the last pick: with 4 records and m_CacheIndex 2 the
            // candidates are 0, 1 and 3. With no usable records the list is empty and the indexing
            // below throws.
            List<int> _cacheList = new List<int>();

            for (int i = 0; i < m_gameManager.m_G6GameMoudle.GetDataLangth(); i++)
            {
                if (i != m_CacheIndex)
                {
                    _cacheList.Add(i);
                }
            }

            // The integer overload excludes the upper bound, so _num is a valid index whenever the
            // list is not empty.
            int _num = Random.Range(0, _cacheList.Count);
            m_CacheIndex = _cacheList[_num];

            GarbageOnce _once = m_gameManager.m_G6GameMoudle.GetGarbageByID(_cacheList[_num]);

            if (_once != null)
            {
                m_Garbage = new GarbageDrap();
                m_Garbage.m_ID = _once.m_GarbageID;
                m_Garbage.m_Name = _once.m_GarbageName;
                m_Garbage.m_Texture = G6Tool.GetGarbageImage(_once.m_GarbagePath);
                m_Garbage.m_Type = _once.m_GarbageType;
                m_GarbageType = m_Garbage.m_Type;
                ///实例化垃圾
                InstanceGarbage(m_Garbage);
                Debug.Log("垃圾是什么 :::" + m_Garbage.m_Type);
            }
        }

        public void InstanceGarbage(GarbageDrap _once)
        {
            // A new copy of the prefab is loaded and instantiated for each throw; GarbageItem
            // destroys it on impact.
            GameObject garbage = GameObject.Instantiate(Resources.Load<GameObject>("Game_06/Sprite/GarbageImage"));
            garbage.transform.SetParent(G2_PoolClass.Instance.GetLayer);
            garbage.transform.position = m_garbageTrans.position;
            // Scale comes from the texture size in pixels using integer division: a 200×100
            // texture gives (50, 25, 1), and 201 wide also gives 50.
            garbage.transform.localScale = new Vector3(_once.m_Texture.width/4, _once.m_Texture.height/4, 1);
            garbage.GetComponent<Renderer>().material.mainTexture = _once.m_Texture;
            // The grid type stored here is what GarbageItem compares against the grid it hits.
            garbage.GetComponent<G6Grid>().SetGarbage(_once.m_Type);
            garbage.gameObject.SetActive(true);
            garbage.GetComponent<GarbageItem>().InitManagers(this,
                m_isInfinityTime, m_gameManager.m_DifficultInfo, m_gameManager
                );
        }

        /// <summary>
        /// 切换下一个状态
        /// </summary>
        /// <param name="status"></param>
        /// <param name="time">等待切换时间</param>
        public void ChangeToNextStatus(NpcStatus status, float time)
        {
            m_nextStatus = status;
            // Started by method name so it can take the delay argument; the handle is stored so
            // that SetNpcStatus can stop it.
            m_nowRunContinue = StartCoroutine("ChangeToNextIE", time);
            timer = 0;
        }

        private IEnumerator ChangeToNextIE(float time)
        {
            yield return new WaitForSeconds(time);
            // Calls SetNpcStatus again, which runs the finishing state's callback and starts the
            // next state.
            SetNpcStatus(m_nextStatus, m_isInfinityTime);
        }
        /// <summary>
        /// 判断报复
        /// </summary>
        /// <param name="v"></param>
        /// <param name="sizeD"></param>
        /// <returns></returns>
        public bool CheckeIsRevenge(Vector3 v, Vector3 sizeD)
        {
            bool _isRevenge = false;

            // An axis-aligned box overlap test with this item's localScale as its size: with x
            // sizes 2 and 1, the boxes overlap when the x distance is at most 1.5.
            v -= transform.localPosition;

            if (Mathf.Abs(v.x) <= (transform.localScale.x + sizeD.x) / 2)
            {
                if (Mathf.Abs(v.y) <= (transform.localScale.y + sizeD.y) / 2)
                {
                    _isRevenge = true;
                }
            }

            return _isRevenge;
        }

        public void SetDropGameManager(DropGameManager d)
        {
            m_gameManager = d;
        }

        public void ChangeWindowType(bool isOpen)
        {
            if (isOpen)
            {
                m_windowImage.sprite = m_openWindowSprite;
            }
            else
            {
                m_windowImage.sprite = m_closeWindowSprite;
            }
        }

        public void ChangeNpcImangeDic()
        {
            // Takes whatever dictionary the manager returns at this moment; NoneAction calls this
            // again so the sprites can change between appearances.
            m_npcImageDic = m_gameManager.GetNpcImageDic();
        }

        public void ChangeNpcImage(NpcStatus status)
        {
            // Only three sprites are used: fail and revenge show the fail sprite, success shows
            // its own, and every other status shows idle. The dictionary must hold those three
            // keys or a lookup throws.
            switch (status)
            {
                case NpcStatus.dropOverAction:
                    m_npcImage.sprite = m_npcImageDic[NpcStatus.idleAction];
                    break;
                case NpcStatus.failAction:
                    m_npcImage.sprite = m_npcImageDic[NpcStatus.failAction];
                    break;
                case NpcStatus.fakeAction:
                    m_npcImage.sprite = m_npcImageDic[NpcStatus.idleAction];
                    break;
                case NpcStatus.idleAction:
                    m_npcImage.sprite = m_npcImageDic[NpcStatus.idleAction];
                    break;
                case NpcStatus.none:
                    m_npcImage.sprite = m_npcImageDic[NpcStatus.idleAction];
                    break;
                case NpcStatus.realAction:
                    m_npcImage.sprite = m_npcImageDic[NpcStatus.idleAction];
                    break;
                case NpcStatus.revengeAction:
                    m_npcImage.sprite = m_npcImageDic[NpcStatus.failAction];
                    break;
                case NpcStatus.suscessAction:
                    m_npcImage.sprite = m_npcImageDic[NpcStatus.suscessAction];
                    break;
            }
            // The revenge arm shows only during revengeAction; the hand-wave image is always
            // hidden here.
            m_revengeImage.gameObject.SetActive(status == NpcStatus.revengeAction);
            m_handMoveImage.gameObject.SetActive(false);
        }
    }
}
