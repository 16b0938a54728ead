/*
 * Car state for a wrecked car: the first Act after entry plays the damage sound, records this
 * state's id on the car, sets the "carHeath" sprite, starts a shake at level none and raises the
 * CheckKey delete-car event. Reason requests the ThreePres transition.
 */
using UnityEngine;

namespace CarName
{
    /// <summary>
    /// 车被撞坏
    /// </summary>
    class CarDestoryState : ICarState
    {
        public CarDestoryState(CarFSMSystem fsm, CarContext car)
            : base(fsm, car)
        {
            mStateId = CarStateID.CarDestory;
        }

        public override void Act()
        {
            if (!isEnterState)
            {
                SoundManager.Instance().PlaySound(SoundType.CarDamage_01);
                //改变汽车状态
                mCar.mCarStateID = mStateId;
                //设置汽车图片
                mCar.ChangeCarSprite("carHeath");
                mCar.GetComponent<ShakeEffectTool>().StartShake(ShakeEffectTool.ShakeEffectLevel.none);
                CheckKey.Instance.OnDeleateCarEvent();
                // Setting the flag keeps these entry effects to a single run until
                // DoBeforeEntering clears it again.
                isEnterState = true;
            }

        }

        public override void Reason(int roundNum)
        {
            mFSM.PerFormTranstion(CarTransition.ThreePres);
        }
    }
}
