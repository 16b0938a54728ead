/*
 * Abstract base for car states. Each state holds its id, a map from transition to target state id,
 * and references to the state machine and the car. The machine reads the map through
 * GetOutPutState, and subclasses put their per-state work in Act and their choice of transition in
 * Reason. The isEnterState flag is cleared on entry so that Act can run one-time entry effects.
 */
using System.Collections.Generic;
using UnityEngine;

namespace CarName
{
    /// <summary>
    /// 状态类
    /// </summary>
    public abstract class ICarState
    {
        //状态id
        protected CarStateID mStateId;
        //状态字典  key:转换条件id    value:状态id
        protected Dictionary<CarTransition, CarStateID> mMap = new Dictionary<CarTransition, CarStateID>();
        //状态机
        protected CarFSMSystem mFSM;
        //状态顶层类
        protected CarContext mCar;

        protected bool isEnterState;

        public ICarState(CarFSMSystem fsm, CarContext car)
        {
            mFSM = fsm;
            mCar = car;
            isEnterState = false;

        }

        public CarStateID stateID
        {
            get { return mStateId; }
        }

        /// <summary>
        /// 状态的转换条件以及转换的状态
        /// </summary>
        /// <param name="trans"></param>
        /// <param name="id"></param>
        public void AddTransition(CarTransition trans, CarStateID id)
        {
            if (trans == CarTransition.NullStateTransition)
            {
                Debug.LogError("trans不能为空！");
                return;
            }
            if (id == CarStateID.NullState)
            {
                Debug.LogError("id不能为空！");
                return;
            }
            // Each transition maps to exactly one target, and adding the same transition a second
            // time is rejected rather than overwritten.
            if (mMap.ContainsKey(trans))
            {
                Debug.LogError(trans + "已经添加了！");
                return;
            }
            mMap.Add(trans, id);

        }

        public void DeleteTranstition(CarTransition trans)
        {
            if (!mMap.ContainsKey(trans))
            {
                Debug.LogError("当前无状态");
                return;
            }
            mMap.Remove(trans);
        }

        /// <summary>
        /// 根据转换条件获取转换后的状态
        /// </summary>
        /// <param name="trans"></param>
        /// <returns></returns>
        public CarStateID GetOutPutState(CarTransition trans)
        {
            // A missing key gives NullState, which PerFormTranstion treats as "no transition".
            if (!mMap.ContainsKey(trans))
            {
                return CarStateID.NullState;
            }
            return mMap[trans];
        }

        public abstract void Reason(int roundNum);

        public abstract void Act();

        /// <summary>
        /// 进入
        /// </summary>
        public virtual void DoBeforeEntering()
        {
            isEnterState = false;
        }
        /// <summary>
        /// 离开
        /// </summary>
        public virtual void DoBeforeLeaving()
        {
            // Because the flag is set when the state is left, a later Act on that state does
            // nothing until DoBeforeEntering clears the flag.
            isEnterState = true;
        }
    }
}
