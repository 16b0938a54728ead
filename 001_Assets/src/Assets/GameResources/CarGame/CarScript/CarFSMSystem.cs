/*
 * Holds the registered car states and the current one, and switches between them by asking the
 * current state which state id a transition leads to. The first state added becomes current, so
 * states must be registered before PerFormTranstion is called. On a switch, the old state's
 * DoBeforeLeaving runs before the new state's DoBeforeEntering.
 */
using System.Collections.Generic;
using UnityEngine;

namespace CarName
{
    /// <summary>
    /// 状态机类
    /// </summary>
    public class CarFSMSystem
    {
        private ICarState mCurrentState;
        //存储状态的集合
        private List<ICarState> mStates = new List<ICarState>();

        public ICarState currentState
        {
            get { return mCurrentState; }
        }

        /// <summary>
        /// 添加集合类
        /// </summary>
        /// <param name="states"></param>
        public void AddState(params ICarState[] states)
        {
            foreach (ICarState state in states)
            {
                AddState(state);
            }
        }

        public void AddState(ICarState state)
        {
           
            if (state == null)
            {
                Debug.LogError("要添加的状态为空");
                return;
            }
            //刚开始添加时，要初始化状态为第一个状态
            if (mStates.Count == 0)
            {
                // The duplicate check below then finds this same state and returns, so the first
                // state is not added twice.
                mStates.Add(state);
                mCurrentState = state;
                
            }
            //判断添加是否重复
            foreach (ICarState s in mStates)
            {
                // A state whose id is already held is dropped without a log, so the first object
                // registered for an id is the one kept.
                if (s.stateID == state.stateID)
                {
                    return;

                }
            }
            mStates.Add(state);
        }

        public void DeleteState(CarStateID id)
        {
            if (id == CarStateID.NullState)
            {
                Debug.LogError("当前状态为空！");
                return;
            }
            foreach (ICarState s in mStates)
            {
                if (s.stateID == id)
                {
                    // The return right after Remove means the foreach enumerator is never advanced
                    // over the changed list.
                    mStates.Remove(s);
                    return;
                }
            }
        }

        /// <summary>
        /// 更新状态
        /// </summary>
        /// <param name="trans"></param>
        public void PerFormTranstion(CarTransition trans)
        {
           
            if (trans == CarTransition.NullStateTransition)
            {
                Debug.Log("要执行的转换条件为空" + trans);
                return;
            }
            // A transition that the current state has no entry for comes back as NullState and is
            // logged as an error.
            CarStateID id = mCurrentState.GetOutPutState(trans);
            if (id == CarStateID.NullState)
            {
                Debug.LogError("无法找到对应的" + trans);
                return;
            }

            // If no registered state has the target id, the loop ends and the current state stays
            // as it was.
            foreach (ICarState st in mStates)
            {
                if (st.stateID == id)
                {

                    mCurrentState.DoBeforeLeaving();
                    mCurrentState = st;
                    mCurrentState.DoBeforeEntering();
                    return;
                }
            }
        }
    }
}
