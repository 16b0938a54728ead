/*
 * Car state whose first Act after entry records its id on the car and sets the "carHeath" sprite,
 * with no sound. Reason requests the ThreePres transition.
 */
using UnityEngine;

namespace CarName
{
    /// <summary>
    /// 车的伤害状态
    /// </summary>
    class CarHealthState : ICarState
    {
        public CarHealthState(CarFSMSystem fsm, CarContext car)
            : base(fsm, car)
        {
            mStateId = CarStateID.CarHealth;
        }

        public override void Act()
        {
           
            if (!isEnterState)
            {
                //改变汽车状态
                mCar.mCarStateID = mStateId;
                //设置汽车图片
                mCar.ChangeCarSprite("carHeath");
                isEnterState = true;
            }
        }

        public override void Reason(int roundNum)
        {
            mFSM.PerFormTranstion(CarTransition.ThreePres);
        }
    }
}
