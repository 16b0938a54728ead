/*
 * Shows a round of random arrow prompts in up to eight image slots and tells listeners each time a
 * new round starts. ForInitialize must run first: it loads the arrow sprites, builds the slot
 * dictionary, hooks CheckKey's round changes into SetRangeLength and shows the first round. After
 * that, Update polls CheckKey.Instance.isSuccess every frame and calls RefersKey when it is set.
 * RefersKey hides the surplus slots, fills the active slots after a short delay, and raises
 * CarStateEvent, EventComing and EventLose. The arrow chosen for each slot is stored in intValues,
 * with slot Key1 at index 0.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using CarName;

/// <summary>
/// ForKeyShow.cs
/// 驾驶摩托车第三关的按键显示脚本
/// </summary>

namespace CarName
{
    public class ForKeyShow : MonoBehaviour
    {
        //单例
        private static ForKeyShow instance;
        //显示随机按键总数
        public int maxLength = 8;

        public List<int> m_LevelKeyInfoList = new List<int>();
        private Sprite _up;
        private Sprite _down;
        private Sprite _left;
        private Sprite _right;
        /// <summary>
        /// Holds the index drawn by the latest NumToKeyImage call (0 up, 1 left, 2 right).
        /// DisPlayKey reads it right after each call.
        /// </summary>
        private int rangeImageNum;
        //按键随机数
        public int rangeLength = 3;
        //状态7个按键的状态变化
        public int stateNum = 5;
        //伤害3个按键的伤害值
        public int carDamageNum = 35;
        //请求变化按键的委托
        public delegate void StateEventDelegate(int i);
        /// <summary>
        /// Raised with stateNum on every refresh. CarContext subscribes UpdateFSM to it, so this
        /// value drives the car's state machine.
        /// </summary>
        public event StateEventDelegate CarStateEvent;
        //丢失一轮的委托
        public delegate void ForKeyDelegate();
        public event ForKeyDelegate EventLose;
        //刷新一轮的委托
        public event ForKeyDelegate EventComing;
        /// <summary>
        /// Arrow index per slot, filled by DisPlayKey. It starts at -1 in ForInitialize and is
        /// never reset, so positions past the current key count keep values from earlier rounds.
        /// </summary>
        public int[] intValues;
        //按键的显示的父对象
        public Transform keyShowObj;
        //按键存储的字典
        public Dictionary<string, Image> keyDic;
        //游戏是否开始
        public bool isGameStart = false;
        //图片集合
        public Image[] images;
        //初始化的回调
        private Action m_Action;
        //单例
        public static ForKeyShow Instance
        {
            get { return instance; }
            set { instance = value; }
        }

        void Awake()
        {
            // Whichever instance wakes last becomes the shared instance used by CarContext and
            // others.
            Instance = this;
        }
        //更新
        void Update()
        {
            ForChangeAction();
        }
        //设置轮数的范围
        public void SetRangeLength(int roundNum)
        {
            // Rounds 1–3 take entries 0–2 of the level list as both the key count and the state
            // value. For example, with a list of [3,5,8], round 2 gives 5 keys and damage 35.
            // Round 3 needs at least three entries in the list.
            switch (roundNum)
            {
                case 1:
                    rangeLength = m_LevelKeyInfoList[0];
                    stateNum = m_LevelKeyInfoList[0];
                    carDamageNum = 70;
                    break;
                case 2:
                    rangeLength = m_LevelKeyInfoList[1];
                    stateNum = m_LevelKeyInfoList[1];
                    carDamageNum = 35;
                    break;
                case 3:
                    rangeLength = m_LevelKeyInfoList[2];
                    stateNum = m_LevelKeyInfoList[2];
                    carDamageNum = 50;
                    break;
                // Any other round uses 8 keys and leaves carDamageNum as it was.
                default:
                    rangeLength = 8;
                    stateNum = 8;
                    break;
            }
        }
        //如果游戏开始下判断是否按对键盘
        void ForChangeAction()
        {
            // ForChangeKey clears isSuccess, so each success triggers exactly one refresh.
            if (isGameStart && CheckKey.Instance.isSuccess)
            {
                RefersKey();
            }
        }
        //刷新按键
        public void RefersKey()
        {
            // Slots are hidden and the refill is scheduled before the events go out. The events
            // therefore see the new key count, but the new sprites only appear 0.5 s later.
            CheckKey.Instance.lockPanel.SetActive(false);
            
            ForKeyImageNum(rangeLength);
            ForChangeKey(rangeLength);
            OnCarStateEvent(stateNum);
            OnEventComing();
            OnEventLose();
            // Puts the input position back at the first slot for the new sequence.
            CheckKey.Instance.checkIndex = 0;
        }
        //初始化
        public void Init()
        {
            if (isGameStart)
            {
                RefersKey();
                // This runs after RefersKey has already sent stateNum, so the new value only
                // affects the next refresh, unless SetRangeLength overwrites it first.
                stateNum = 3;
            }
        }
        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="_action"></param>
        /// <param name="_onceList"></param>
        public void ForInitialize(Action _action , List<int> _onceList )
        {
            
            isGameStart = true;
            _up = DynamicResources.Load<Sprite>(new DynamicData(GameType.Game_03, DataTpye.Sprite, "WZ_jiantou_up"));
            _left = DynamicResources.Load<Sprite>(new DynamicData(GameType.Game_03, DataTpye.Sprite, "WZ_jiantou_left"));
            _right = DynamicResources.Load<Sprite>(new DynamicData(GameType.Game_03, DataTpye.Sprite, "WZ_jiantou_right"));
            keyShowObj.gameObject.SetActive(true);
            // Eight entries, one for each of the slots Key1 to Key8.
            intValues = new int[] { -1, -1, -1, -1, -1, -1, -1, -1 };
            keyDic = new Dictionary<string, Image>();
            Foreach();
            m_Action = _action;
            m_LevelKeyInfoList = _onceList;
            // The handler is attached before the round-1 call, so SetRangeLength can set the key
            // count that Init then uses.
            CheckKey.Instance.NextRoundEvent += SetRangeLength;
            CheckKey.Instance.OnNextRoundEvent(1);
            Init();
        }
        //遍历
        void Foreach()
        {
            foreach (Image obj in images)
            {
                // The parent container may itself appear in the images array; it is skipped so
                // that it is neither added to the dictionary nor hidden. Duplicate object names
                // make Add throw.
                if(obj.transform == keyShowObj)
                {
                    continue;
                }
                keyDic.Add(obj.gameObject.name, obj);
            }
            ForRetImage();
        }
        //返回图片
        void ForRetImage()
        {
            foreach (var keyValue in keyDic)
            {
                keyValue.Value.gameObject.SetActive(false);
            }
        }
        //一轮丢失
        void OnEventLose()
        {
            if(EventLose != null)
            {
                EventLose();
            }
        }
        //一轮刷新
        void OnEventComing()
        {
            if(EventComing != null)
            {
                EventComing();
            }
        }
        //更改key值
        void OnCarStateEvent(int i)
        {
            if (CarStateEvent != null)
            {
                CarStateEvent(i);
            }
        }
        /// <summary>
        /// 返回Sprite
        /// </summary>
        public Sprite NumToKeyImage()
        {
            // Random.Range with ints excludes the upper bound, so it only returns 0, 1 or 2, and
            // the default case cannot be reached.
            rangeImageNum = UnityEngine.Random.Range(0, 3);
            switch (rangeImageNum)
            {
                case 0:
                    return _up;
                case 1:
                    return _left;
                case 2:
                    return _right;
                default:
                    Debug.LogError("随机出错");
                    return null;
            }
        }
        /// <summary>
        /// 改变按键
        /// </summary>
        public void ForChangeKey(int num)
        {
            StartCoroutine(DisPlayKey(num));
            CheckKey.Instance.keyTruePressNum = 0;
            CheckKey.Instance.isSuccess = false;
        }
        //设置按键数量
        public void ForKeyImageNum(int num)
        {
            // The loop runs for j > num. With maxLength 8 and num 3, it hides Key8 down to Key4.
            // If num is maxLength or more, nothing is hidden.
            for (int i = maxLength - num, j = maxLength; j > maxLength - i; j--)
            {
                this.keyDic["Key" + j].gameObject.SetActive(false);
            }
        }
        //显示按键图片
        IEnumerator DisPlayKey(int num)
        {
            // The delay lets the hidden state show for a moment before the new arrows appear.
            yield return new WaitForSeconds(0.5f);
            for (int i = 1; i <= num; i++)
            {                
                keyDic["Key" + i].gameObject.SetActive(true);
                keyDic["Key" + i].sprite = NumToKeyImage();
                keyDic["Key" + i].GetComponent<AllKeyEvent>().isPreesedTrue = false;
                // Relies on NumToKeyImage having just set rangeImageNum. A num above 8 would
                // overrun intValues.
                intValues[i - 1] = rangeImageNum;
            }
            // Runs the callback given to ForInitialize after every refill, including the first
            // one.
            m_Action();
        }
    }
}
