/*
 * Car state for slight damage: the first Act after entry plays the damage sound, records this
 * state's id on the car and sets the "carSlight" sprite. Reason requests the FivePress transition,
 * whose target comes from this state's map.
 */
using UnityEngine;

namespace CarName
{
    class SlightDamageState : ICarState
    {
        public SlightDamageState(CarFSMSystem fsm, CarContext car)
            : base(fsm, car)
        {
            mStateId = CarStateID.SlightlyDamage;
        }

        public override void Act()
        {
           
            if (!isEnterState)
            {
                SoundManager.Instance().PlaySound(SoundType.CarDamage_01);
                //改变汽车状态
                mCar.mCarStateID = mStateId;
                //设置汽车图片
                mCar.ChangeCarSprite("carSlight");
                isEnterState = true;
            }
        }

        public override void Reason(int roundNum)
        {
            mFSM.PerFormTranstion(CarTransition.FivePress);
        }
    }
}
