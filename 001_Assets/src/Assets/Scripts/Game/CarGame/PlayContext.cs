/*
 * Drives the car-game player through a finite state machine and plays its attack, big-skill and
 * hit animations, sounds and pooled effects. Each frame, Update runs the current state's Act and
 * then its Reason, and Reason is fed the input flags read from CheckKey.Instance. The states call
 * back into this component through its public members to play animations, effects and camera
 * shake. Random attack and big-skill choices are passed around as enum member names and parsed
 * back into CarGameAniType before playback. Every pooled effect is parented to this object and
 * returned to the pool by a timed coroutine.
 */
using System.Collections;
using UnityEngine;
namespace CarName
{
    public class PlayerContext : MonoBehaviour
    {
        /// <summary>
        /// Copied from CheckKey.Instance every frame in UpdateFSM and passed to Reason as its first
        /// argument.
        /// </summary>
        public bool IsPressTrue;//状态的时候按键锁的肯定是state的
        public bool batterNextAni;//下一个动画片
        /// <summary>
        /// Assigned in Awake, so the last PlayerContext to wake is the one returned by Instance.
        /// </summary>
        private static PlayerContext instance;
        /// <summary>
        /// 是否开始接触face按键
        /// </summary>
        public bool isOverGroup;
        private PlayerFSMSystem mPlayerFSm;

        //车辆的播放动画模块
        private CarAnimationModule carAD;
        private NpcAnim npcAni;

        //AttackState动画类型
        private string attack1;
        private string attack2;
        private string attack3;
        private string attack4;
        private string attack5;
        //大招动画类型
        private string bigActack1;
        /// <summary>
        /// Enum member names cached by Init, so NumTOAniType and NumToBigAni return strings that
        /// Enum.Parse turns back into CarGameAniType.
        /// </summary>
        private string bigActack2;

        private int aniTypeNum;

        float upadteTime; //更新动画的时间
        //当前状态
        public PlayerStateID _mState;
        public GameObject Camera;

        //挨打间隔
        private float tempTime = 0.5f;
        public static PlayerContext Instance
        {
            get { return instance; }
            set { instance = value; }
        }

        void Awake()
        {
            // Awake runs before any Start, so other components can reach this instance from their
            // Start.
            instance = this;
        }

        public void Start()
        {
            Init();
        }

        public void Update()
        {
            UpdateFSM();
        }

        public event CarSound CarSoundEvent;

        public void OnCarSoundEvent()
        {
            // Raising an event with no subscribers would throw a NullReferenceException, so it is
            // raised only when a handler is attached.
            if (CarSoundEvent != null)
            {
                CarSoundEvent();
            }
        }
        /// <summary>
        /// 初始化有限状态机
        /// </summary>
        private void Init()
        {
            // The FSM has to exist before MakeFSm, because every state is built with a reference
            // to it.
            mPlayerFSm = new PlayerFSMSystem();
            carAD = new CarAnimationModule();
            carAD.Init();
            // NpcAnim must be on the same GameObject; PlayeCurrentAnimation hands animations to
            // it.
            npcAni = GetComponent<NpcAnim>();
            MakeFSm();
            attack1 = CarGameAniType.actack1Action.ToString();
            attack2 = CarGameAniType.actack2Action.ToString();
            attack3 = CarGameAniType.actack3Action.ToString();
            attack4 = CarGameAniType.actack4Action.ToString();
            attack5 = CarGameAniType.actack5Action.ToString();
            bigActack1 = CarGameAniType.bigActack1.ToString();
            bigActack2 = CarGameAniType.bigActack2.ToString();
            // Each batter animation signal from CheckKey plays a random attack, but only while
            // _mState is PlaterBatter.
            CheckKey.Instance.nextBatterAnimation += BatterAnimationEvent; 
        }

        /// <summary>
        /// 创建状态机
        /// </summary>
        private void MakeFSm()
        {
            // Transition table: idle goes to attack or lose; attack goes to idle, batter or lose;
            // lose goes to idle or attack; batter goes to lose, to itself on another true press,
            // to BigSkill when the round is over, or to idle; BigSkill goes back to idle on
            // RoundStart.
            PlayerIdelState idleState = new PlayerIdelState(mPlayerFSm, this);
            idleState.AddTransition(PlayerTransition.TruePress, PlayerStateID.PlayerAttack);
            idleState.AddTransition(PlayerTransition.MissingPress, PlayerStateID.PlayerLose);

            PlayerAttackState attackState = new PlayerAttackState(mPlayerFSm, this);
            attackState.AddTransition(PlayerTransition.NothingPres, PlayerStateID.PlayerIdel);
            attackState.AddTransition(PlayerTransition.TruePressBatter, PlayerStateID.PlaterBatter);
            attackState.AddTransition(PlayerTransition.MissingPress, PlayerStateID.PlayerLose);
            PlayerLoseState loseState = new PlayerLoseState(mPlayerFSm, this);
            loseState.AddTransition(PlayerTransition.NothingPres, PlayerStateID.PlayerIdel);
            loseState.AddTransition(PlayerTransition.TruePress, PlayerStateID.PlayerAttack);

            PlayerBatterState batterState = new PlayerBatterState(mPlayerFSm, this);
            batterState.AddTransition(PlayerTransition.MissingPress, PlayerStateID.PlayerLose);
            batterState.AddTransition(PlayerTransition.TruePress, PlayerStateID.PlaterBatter);
            batterState.AddTransition(PlayerTransition.RoundOver, PlayerStateID.BigSkill);
            batterState.AddTransition(PlayerTransition.NothingPres, PlayerStateID.PlayerIdel);

            BigSkillState bigSkill = new BigSkillState(mPlayerFSm, this);
            bigSkill.AddTransition(PlayerTransition.RoundStart, PlayerStateID.PlayerIdel);

            mPlayerFSm.AddState(idleState, attackState, loseState, batterState, bigSkill);
        }

        /// <summary>
        /// 更新状态机
        /// </summary>
        private void UpdateFSM()
        {
            // Act runs with the state left by the previous frame's Reason. Any transition made by
            // Reason takes effect on the next frame's Act.
            mPlayerFSm.currentState.Act();
            IsPressTrue = CheckKey.Instance.IsPressTrue;
            isOverGroup = CheckKey.Instance.isOverGroup;
            // The flags are passed in order: true press, batter state, control, big-skill round.
            // BigSkillState reads the fourth as its round-over flag.
            mPlayerFSm.currentState.Reason(IsPressTrue, CheckKey.Instance.isBatterState, CheckKey.Instance.isControl, CheckKey.Instance.isBigSkillRound);
        }

        /// <summary>
        /// 播放当前动画
        /// </summary>
        /// <param name="carGameAniType"></param>
        public void PlayeCurrentAnimation(CarGameAniType carGameAniType)
        {
            // Looks up the animation data, raises CarSoundEvent, and then starts the NpcAnim
            // playback.
            PlayerAnimationInfo anima = carAD.getAnimation(carGameAniType);
            OnCarSoundEvent();
            npcAni.InitManager(anima);
        }

        /// <summary>
        /// 从所有那几种attack动画里面随机取，
        /// </summary>
        private string NumTOAniType()
        {
            // The int overload of Random.Range excludes its upper bound, so the result is 0 to 4
            // and each value has a case that plays its sound and effect.
            aniTypeNum = Random.Range(0, 5);
            switch (aniTypeNum)
            {
                case 0:
                    SoundManager.Instance().PlaySound(SoundType.AttackQ_01);
                    PlayEffect("E_S_4_Attack1");
                    return attack1;
                case 1:
                    SoundManager.Instance().PlaySound(SoundType.AttackQ_02);
                    PlayEffect("E_S_4_Attack2");
                    return attack2;
                case 2:
                    SoundManager.Instance().PlaySound(SoundType.AttackQ_03);
                    PlayEffect("E_S_4_Attack3");
                    return attack3;
                case 3:
                    SoundManager.Instance().PlaySound(SoundType.AttackJ_01);
                    PlayEffect("E_S_4_Attack4");
                    return attack4;
                case 4:
                    SoundManager.Instance().PlaySound(SoundType.AttackJ_01);
                    PlayEffect("E_S_4_Attack5");
                    return attack5;
                default:
                    Debug.Log("随机出错！");
                    break;
            }
            return null;
        }

        /// <summary>
        /// 从所有大招动画中随机抽取
        /// </summary>
        /// <returns></returns>
        private string NumToBigAni()
        {
            // The draw is 0 or 1 and picks one of the two big-skill animations and its matching
            // effect.
            aniTypeNum = Random.Range(0, 2);
            switch (aniTypeNum)
            {
                case 0:
                    PlayEffect("E_S_4_big1");
                    return bigActack1;
                case 1:
                    PlayEffect("E_S_4_big2");
                    return bigActack2;
                default:
                    Debug.Log("随机出错！");
                    break;
            }
            return null;
        }

        /// <summary>
        /// 随机播放一个大招动画
        /// </summary>
        public void playRandomBigAnimation()
        {
            string temp = NumToBigAni();
            // The name from NumToBigAni is parsed back into CarGameAniType, so the cached strings
            // must match the enum members exactly.
            PlayeCurrentAnimation((CarGameAniType)System.Enum.Parse(typeof(CarGameAniType), temp));
        }

        private void BatterAnimationEvent()
        {
            if (_mState == PlayerStateID.PlaterBatter)
            {
                string temp = NumTOAniType();
                PlayeCurrentAnimation((CarGameAniType)System.Enum.Parse(typeof(CarGameAniType), temp));
                PlayEffect("E_S_4_hit");
            }
        }

        /// <summary>
        /// Takes an effect from the pool, attaches it to this object at local origin with unit
        /// scale so leftover transform values from earlier use are cleared, and schedules its
        /// return to the pool.
        /// </summary>
        public void PlayEffect(string name)
        {
            GameObject temp = Effectpool.GetInstance().GetEffect(name);
            temp.transform.SetParent(transform);
            temp.transform.localPosition = new Vector3(0, 0, 0);
            temp.transform.localScale = new Vector3(1, 1, 1);
            StartCoroutine(RecyEffect(temp));
        }

        public void PlayBighitEffect() {
            StartCoroutine(BighitEffect("E_S_4_hit"));
        }

        /// <summary>
        /// Spawns four hit effects at 0.6, 0.7, 0.8 and 0.9 seconds of scaled time after the call,
        /// at four fixed local offsets around this object. Each effect is recycled by its own
        /// RecyEffect.
        /// </summary>
        IEnumerator BighitEffect(string name) {
            yield return new WaitForSeconds(0.6f);
            GameObject temp1 = Effectpool.GetInstance().GetEffect(name);
            temp1.transform.SetParent(transform);
            temp1.transform.localPosition = new Vector3(0, 127, 0);
            temp1.transform.localScale = new Vector3(1, 1, 1);
            StartCoroutine(RecyEffect(temp1));
            yield return new WaitForSeconds(0.1f);
            GameObject temp2 = Effectpool.GetInstance().GetEffect(name);
            temp2.transform.SetParent(transform);
            temp2.transform.localPosition = new Vector3(252, 127, 0);
            temp2.transform.localScale = new Vector3(1, 1, 1);
            StartCoroutine(RecyEffect(temp2));
            yield return new WaitForSeconds(0.1f);
            GameObject temp3 = Effectpool.GetInstance().GetEffect(name);
            temp3.transform.SetParent(transform);
            temp3.transform.localPosition = new Vector3(222, -124, 0);
            temp3.transform.localScale = new Vector3(1, 1, 1);
            StartCoroutine(RecyEffect(temp3));
            yield return new WaitForSeconds(0.1f);
            GameObject temp4 = Effectpool.GetInstance().GetEffect(name);
            temp4.transform.SetParent(transform);
            temp4.transform.localPosition = new Vector3(-78, -124, 0);
            temp4.transform.localScale = new Vector3(1, 1, 1);
            StartCoroutine(RecyEffect(temp4));
        }

        /// <summary>
        /// The hold time is chosen before the first yield, so it uses isBigSkillRound as it is when
        /// the effect spawns: 1.2 s during a big-skill round, otherwise 0.5 s.
        /// </summary>
        IEnumerator RecyEffect(GameObject obj)
        {
            float waitTime = 0.3f;
            if (CheckKey.Instance.isBigSkillRound)
            {
                waitTime = 1.2f;
            }
            else
            {
                waitTime = 0.5f;
            }
            yield return new WaitForSeconds(waitTime);
            Effectpool.GetInstance().RecycleObj(obj);
        }

        public void SharkBack()
        {
            // The camera shake starts one second later. Camera must carry a ShakeEffectTool.
            StartCoroutine(StartSharkLater());
        }

        IEnumerator StartSharkLater()
        {
            yield return new WaitForSeconds(1.0f);
            this.Camera.GetComponent<ShakeEffectTool>().StartShake(ShakeEffectTool.ShakeEffectLevel.high);
        }
    }

    /// <summary>
    /// 大招播放状态
    /// </summary>
    class BigSkillState : IPlayerState
    {
        /// <summary>
        /// This state object is built once in MakeFSm, so the count builds up over every big-skill
        /// entry for the life of the context.
        /// </summary>
        private int DestoryCarNum ;
        public BigSkillState(PlayerFSMSystem fsm, PlayerContext player) : base(fsm, player)
        {
            mStateId = PlayerStateID.BigSkill;
        }

        public override void Act()
        {
            // The entry actions run only while isEnterState is false, and the flag is set right
            // after they start, so repeated Act calls in the same stay do not replay them.
            if (!isEnterState)
            {
                Debug.Log("输出堆栈");
                mPlayer.playRandomBigAnimation();
                mPlayer.SharkBack();
                mPlayer.PlayBighitEffect();
                isEnterState = true;
                CheckDestoryNum();
                SoundManager.Instance().PlaySound(SoundType.ultimateSkill);
                GameModuleManager.getInstance().GetModule<AchievementModule>().OnAchievementHandle(2005, 1);
            }
        }

        public override void Reason(bool isPressTrue, bool isBatter, bool isControl, bool isRoundOver)
        {
            // The fourth Reason argument is CheckKey's isBigSkillRound, so the state returns to
            // idle once the big-skill round flag clears.
            if (!isRoundOver)
            {
                mFSM.PerFormTranstion(PlayerTransition.RoundStart);
            }
        }
        public void CheckDestoryNum() {
            DestoryCarNum++;
            GameModuleManager.getInstance().GetModule<AchievementModule>().OnAchievementHandle(2001, 1);
            // Equality means the 2002 achievement is reported only on the second entry, not on
            // later ones.
            if (DestoryCarNum == 2)
            {
                GameModuleManager.getInstance().GetModule<AchievementModule>().OnAchievementHandle(2002, 2);
            }
        }
    }
}
