/*
 * Runs a player state machine for a car game. Each state keeps a map from transition to target
 * state ID, and PlayerFSMSystem holds the registered states plus the current one. A state's Reason
 * reads four flags and calls PerFormTranstion. That method looks up the target ID in the current
 * state's map and, if a registered state has that ID, calls DoBeforeLeaving on the old state,
 * swaps, then calls DoBeforeEntering on the new one. Act does a state's one-time entry work,
 * guarded by isEnterState. DoBeforeEntering resets that flag, so the work runs again on every
 * re-entry.
 */
using UnityEngine;
using System.Collections.Generic;

namespace CarName
{
    //抽象状态类
    public abstract class IPlayerState
    {
        protected PlayerStateID mStateId;
        protected PlayerFSMSystem mFSM;
        protected PlayerContext mPlayer;
        //是否已经进入某个特定状态
        protected bool isEnterState;
        public abstract void Reason(bool isPressTrue, bool isBatter, bool isControl, bool isRoundOver);
        public abstract void Act();

        /// <summary>
        /// Each transition leads to exactly one target state ID. AddTransition rejects a second
        /// mapping for the same transition, so the first registration wins.
        /// </summary>
        protected Dictionary<PlayerTransition, PlayerStateID> mMap =
           new Dictionary<PlayerTransition, PlayerStateID>();

        public IPlayerState(PlayerFSMSystem fsm, PlayerContext player)
        {
            mFSM = fsm;
            mPlayer = player;
            isEnterState = false;
        }

        public PlayerStateID stateID
        {
            get { return mStateId; }
        }

        /// <summary>
        /// Null transitions, null targets and duplicate transitions are logged as errors and leave
        /// the map unchanged.
        /// </summary>
        public void AddTransition(PlayerTransition trans, PlayerStateID id)
        {
            if (trans == PlayerTransition.NullTransition)
            {
                Debug.LogError("trans不能为空！");
                return;
            }

            if (id == PlayerStateID.NullState)
            {
                Debug.LogError("id不能为空！");
                return;
            }

            if (mMap.ContainsKey(trans))
            {
                Debug.LogError(trans + "已经添加了！");
                return;
            }

            mMap.Add(trans, id);
        }

        public void DeleteTranstition(PlayerTransition trans)
        {
            if (mMap.ContainsKey(trans) == false)
            {
                Debug.LogError("当前无状态");
                return;
            }
            mMap.Remove(trans);
        }

        /// <summary>
        /// Returns NullState for an unmapped transition, which PerFormTranstion treats as no move.
        /// </summary>
        public PlayerStateID GetOutPutState(PlayerTransition trans)
        {
            if (mMap.ContainsKey(trans) == false)
            {
                return PlayerStateID.NullState;
            }
            return mMap[trans];
        }

        public virtual void DoBeforeEntering()
        {
            isEnterState = false;
        }

        /// <summary>
        /// Setting the flag true here does not block later entries, because DoBeforeEntering clears
        /// it again when the state is re-entered.
        /// </summary>
        public virtual void DoBeforeLeaving()
        {
            isEnterState = true;
        }
    }

    /// <summary>
    /// 攻击状态
    /// </summary>
    class PlayerAttackState : IPlayerState
    {

        //使用构造函数去构造父类中私有的字段
        // ps base指的是基类的构造函数而不是基类中的对象，这一点要注意
        public PlayerAttackState(PlayerFSMSystem fsm, PlayerContext player) : base(fsm, player)
        {
            mStateId = PlayerStateID.PlayerAttack;

        }

        /// <summary>
        /// 成功进入当前状态，状态播放动画
        /// </summary>
        public override void Act()
        {
            if (!isEnterState)
            {
                // Plays the animation, sound and both effects, and records this state's ID on the
                // player, once per entry.
                mPlayer.PlayeCurrentAnimation(CarGameAniType.actack1Action);
                SoundManager.Instance().PlaySound(SoundType.AttackQ_01);
                mPlayer.PlayEffect("E_S_4_Attack1");
                mPlayer.PlayEffect("E_S_4_hit");
                mPlayer._mState = mStateId;
                isEnterState = true;
            }
        }

        /// <summary>
        /// 像这种状态转换的设置，应该通过状态转换表来完成的
        /// 但是这里没有使用，我感觉是不需要滴
        /// </summary>
        /// <param name="isPressTrue"></param>
        public override void Reason(bool isPressTrue, bool isBatter, bool isControl, bool isRoundOver)
        {
            // The checks run in order without returning, and each successful transition changes
            // the machine's current state. For example, with isPressTrue false and isBatter true,
            // MissingPress moves first, and TruePressBatter is then looked up in the map of
            // whichever state MissingPress led to.
            if (!isPressTrue)
            {
                mFSM.PerFormTranstion(PlayerTransition.MissingPress);
            }

            if (isBatter)
            {
                mFSM.PerFormTranstion(PlayerTransition.TruePressBatter);
            }

            if (!isControl)
            {
                mFSM.PerFormTranstion(PlayerTransition.NothingPres);
            }
        }
    }

    /// <summary>
    /// 连击状态
    /// </summary>
    class PlayerBatterState : IPlayerState
    {
        public PlayerBatterState(PlayerFSMSystem fsm, PlayerContext player) : base(fsm, player)
        {
            mStateId = PlayerStateID.PlaterBatter;
        }
        /// <summary>
        /// 状态只改变一次，不需要每帧。
        /// </summary>
        public override void Act()
        {
            if (!isEnterState)
            {
                // Only records the state ID on the player; nothing is played.
                mPlayer._mState = mStateId;
                isEnterState = true;
            }
        }

        public override void Reason(bool isPressTrue, bool isBatter, bool isControl, bool isRoundOver)
        {
            if (!isBatter)
            {
                mFSM.PerFormTranstion(PlayerTransition.NothingPres);
            }

            if (isRoundOver)
            {
                mFSM.PerFormTranstion(PlayerTransition.RoundOver);
            }

            // NothingPres can fire twice in one call when isBatter is also false. The second
            // lookup uses the map of the state the first one moved to.
            if (!mPlayer.isOverGroup && !isControl)
            {
                mFSM.PerFormTranstion(PlayerTransition.NothingPres);
            }
        }
    }

    /// <summary>
    /// 状态机系统
    /// </summary>
    public class PlayerFSMSystem
    {
        /// <summary>
        /// Stays null until the first AddState. PerFormTranstion dereferences it, so at least one
        /// state must be added before any transition.
        /// </summary>
        private IPlayerState mCurrentState;
        private List<IPlayerState> mStates = new List<IPlayerState>();

        public PlayerFSMSystem() { }

        public IPlayerState currentState
        {
            get { return mCurrentState; }
        }

        public void AddState(params IPlayerState[] states)
        {
            foreach (var item in states)
            {
                AddState(item);
            }
        }

        public void AddState(IPlayerState state)
        {
            if (state == null)
            {
                Debug.LogError("要添加的状态为空");
                return;
            }

            //每个fsm必须初始化一个状态
            if (mStates.Count == 0)
            {
                mStates.Add(state);
                mCurrentState = state;
            }

            // A state whose ID is already registered is ignored without a log, so the first state
            // with that ID is kept.
            foreach (var item in mStates)
            {
                if (item.stateID == state.stateID)
                {
                    return;
                }
            }
            mStates.Add(state);
        }

        public void DeleteState(PlayerStateID id)
        {
            if (id == PlayerStateID.NullState)
            {
                Debug.LogError("当前状态为空！");
                return;
            }

            // Returns right after Remove, so the foreach never continues over the modified list,
            // which would throw. The current state is not changed even if it is the one removed.
            foreach (var item in mStates)
            {
                if (item.stateID == id)
                {
                    mStates.Remove(item);
                    return;
                }
            }
        }

        //推掉旧状态，转换新状态、 
        public void PerFormTranstion(PlayerTransition trans)
        {
            if (trans == PlayerTransition.NullTransition)
            {
                Debug.Log("要执行的转换条件为空" + trans);
                return;
            }

            //获取当前的状态对应的内部字段mMap 里面储存的是一对对的 条件-状态 映射
            PlayerStateID id = mCurrentState.GetOutPutState(trans);
            if (id == PlayerStateID.NullState)
            {
                Debug.Log("无法找到对应的" + trans);
                return;
            }

            //判断要转换的状态是否在内部状态列表中
            foreach (var item in mStates)
            {
                if (item.stateID == id)
                {
                    // The order matters: the old state's leave hook runs first, then the swap,
                    // then the new state's enter hook. That hook clears isEnterState so the new
                    // state's next Act replays its entry work.
                    mCurrentState.DoBeforeLeaving();
                    mCurrentState = item;
                    mCurrentState.DoBeforeEntering();
                    break;
                }
            }

        }
    }




    /// <summary>
    /// 空闲状态
    /// </summary>
    public class PlayerIdelState : IPlayerState
    {

        public PlayerIdelState(PlayerFSMSystem fsm, PlayerContext player) : base(fsm, player)
        {
            mStateId = PlayerStateID.PlayerIdel;

        }

        //因为这不是推断是不是需要切换状态的，所以act不需要和reason在同一个循环
        //所以这里的idel动画只需要播放一次  
        public override void Act()
        {
            if (!isEnterState)
            {

                // Plays the idle animation only once per entry rather than every frame.
                mPlayer.PlayeCurrentAnimation(CarGameAniType.idleAction);
                isEnterState = true;
            }

        }

        //是真正判断是不是能够切换状态的方法
        public override void Reason(bool isPressTrue, bool isBatter, bool isControl, bool isRoundOver)
        {
            // These two conditions differ on isPressTrue, so at most one of them fires per call.
            if (isPressTrue && isControl && !isRoundOver)
            {
                mFSM.PerFormTranstion(PlayerTransition.TruePress);

            }

            if (!isPressTrue && isControl)
            {
                mFSM.PerFormTranstion(PlayerTransition.MissingPress);
            }
        }
    }

    class PlayerLoseState : IPlayerState
    {

        public PlayerLoseState(PlayerFSMSystem fsm, PlayerContext player) : base(fsm, player)
        {
            mStateId = PlayerStateID.PlayerLose;
        }

        public override void Act()
        {
            if (!isEnterState)
            {
                // The lose state reuses the idle animation, played once per entry.
                mPlayer.PlayeCurrentAnimation(CarGameAniType.idleAction);
                isEnterState = true;
            }
        }

        public override void Reason(bool isPressTrue, bool isBatter, bool isControl, bool isRoundOver)
        {
            // Only a press leads out of this state; the other three flags are ignored.
            if (isPressTrue)
            {
                mFSM.PerFormTranstion(PlayerTransition.TruePress);
            }
        }
    }

}
