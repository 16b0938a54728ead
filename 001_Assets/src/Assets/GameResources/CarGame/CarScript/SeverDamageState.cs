/*
 * Car state for severe damage: the first Act after entry plays the damage sound, records this
 * state's id on the car and sets the "carDamage" sprite. Reason requests the EightPress
 * transition, whose target is whatever this state's map holds.
 */
using UnityEngine;

namespace CarName
{
    class SeverDamageState : ICarState
    {
        public SeverDamageState(CarFSMSystem fsm, CarContext car)
            : base(fsm, car)
        {
            mStateId = CarStateID.SevereDamage;
        }

        public override void Act()
        {
            
            if (!isEnterState)
            {
                SoundManager.Instance().PlaySound(SoundType.CarDamage_01);
                //改变汽车状态
                mCar.mCarStateID = mStateId;
                //设置汽车图片
                mCar.ChangeCarSprite("carDamage");
                isEnterState = true;
            }
        }

        public override void Reason(int roundNum)
        {
            mFSM.PerFormTranstion(CarTransition.EightPress);
        }
    }
}
