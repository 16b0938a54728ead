/*
 * Drives the car's damage picture through a four-state machine fed by the key prompt rounds. Start
 * builds the states, subscribes to ForKeyShow's state event, the player's sound event and
 * CheckKey's shake event, and loads the three damage sprites. Those singletons must already exist
 * at that point. Each state event goes to the current state's Reason and then its Act. Changes to
 * the sprite, the damage sound and the shake are available as public methods.
 */
using System.Collections;
using CarName;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// CarContext.cs
/// 游戏中汽车的状态机切换脚本
/// </summary>
/// 

namespace CarName
{
    public class CarContext : MonoBehaviour
    {

        //汽车状态机
        private CarFSMSystem carFSM;
        //重新生成车的对象
        RefreshCar reFreshCar;
        //当前的状态
        public CarStateID mCarStateID;
        //汽车无伤的图片
        private Sprite carHeath;
        //汽车暗伤的图片
        private Sprite carSlight;
        //汽车重伤的图片
        private Sprite carDamage;
        //汽车状态的声音
        CarSound carsound;

        //汽车摧毁的次数
        int DestoryCarNum;

        //倒计时的老大脚本
        G4GameCountDown gameTimeCountDown;

        public void Start()
        {
            carFSM = new CarFSMSystem();
            MakeFSM(this);
            // Every key refresh in ForKeyShow now reaches UpdateFSM with that round's stateNum.
            ForKeyShow.Instance.CarStateEvent += UpdateFSM;
            PlayerContext.Instance.CarSoundEvent += SetCarDamageSound;
            CheckKey.Instance.carSharkEvent += SharkCar;
            reFreshCar = FindObjectOfType<RefreshCar>();
            gameTimeCountDown = FindObjectOfType<G4GameCountDown>();
            InitCarStateImage();
        }
        public void Update()
        {

        }
        //车抖动的委托
        public void SharkCar()
        {
            // Both branches start the same low shake.
            if (mCarStateID == CarStateID.SevereDamage)
            {
                gameObject.GetComponent<ShakeEffectTool>().StartShake(ShakeEffectTool.ShakeEffectLevel.low);
            }
            else
            {
                gameObject.GetComponent<ShakeEffectTool>().StartShake(ShakeEffectTool.ShakeEffectLevel.low);
            }
            // StartCoroutine cannot run on an inactive object. In that case the shake started
            // above is not stopped here.
            if (gameObject.activeSelf)
            {
                StartCoroutine(StopShark());
            }
        }
        //车的震动的状态停止
        IEnumerator StopShark()
        {
            // Stops the shake 0.1 s after it started, by setting the level to none.
            yield return new WaitForSeconds(0.1f);
            gameObject.GetComponent<ShakeEffectTool>().StartShake(ShakeEffectTool.ShakeEffectLevel.none);
        }
        //初始化资源
        public void InitCarStateImage()
        {
            carHeath = DynamicResources.Load<Sprite>(new DynamicData(GameType.Game_03, DataTpye.Sprite, "WZ_chea1(1)"));
            carSlight = DynamicResources.Load<Sprite>(new DynamicData(GameType.Game_03, DataTpye.Sprite, "WZ_chea2(1)"));
            carDamage = DynamicResources.Load<Sprite>(new DynamicData(GameType.Game_03, DataTpye.Sprite, "WZ_chea3(1)"));
        }
        //改变汽车当前的图片
        public void ChangeCarSprite(string carStateName)
        {

            // Takes the names carHeath, carSlight and carDamage. Any other string leaves the
            // sprite unchanged.
            switch (carStateName)
            {
                case "carHeath":
                    gameObject.GetComponent<Image>().sprite = carHeath;
                    break;
                case "carSlight":
                    gameObject.GetComponent<Image>().sprite = carSlight;                   
                    break;
                case "carDamage":
                    gameObject.GetComponent<Image>().sprite = carDamage;                   
                    break;
                default:
                    break;
            }
        }
        //改变按键的状态
        private void UpdateFSM(int i)
        {
            // Reason runs first, with the round's value, and Act follows it.
            carFSM.currentState.Reason(i);
            carFSM.currentState.Act();
        }

        /// <summary>
        /// 设置车的状态
        /// </summary>
        /// <param name="car"></param>
        public void MakeFSM(CarContext car)
        {
            // Transitions are: health goes to slight on ThreePres; slight goes to severe on
            // FivePress; severe goes to destroyed on EightPress; destroyed goes back to health on
            // RefersCar or to slight on ThreePres.
            CarHealthState healthState = new CarHealthState(carFSM, car);
            healthState.AddTransition(CarTransition.ThreePres, CarStateID.SlightlyDamage);

            SlightDamageState slightDamageState = new SlightDamageState(carFSM, car);
            slightDamageState.AddTransition(CarTransition.FivePress, CarStateID.SevereDamage);

            SeverDamageState severeDamageState = new SeverDamageState(carFSM, car);
            severeDamageState.AddTransition(CarTransition.EightPress, CarStateID.CarDestory);

            CarDestoryState destroyState = new CarDestoryState(carFSM, car);
            destroyState.AddTransition(CarTransition.RefersCar, CarStateID.CarHealth);
            destroyState.AddTransition(CarTransition.ThreePres, CarStateID.SlightlyDamage);

            carFSM.AddState(healthState, slightDamageState, severeDamageState, destroyState);
        }
        //设置汽车损伤的音效
        public void SetCarDamageSound()
        {
            // Healthy and destroyed cars share one sound, and the two damaged states share the
            // other.
            switch (mCarStateID)
            {
                case CarStateID.CarHealth:
                    SoundManager.Instance().PlaySound(SoundType.CarHeath_01);
                    break;
                case CarStateID.CarDestory:
                    SoundManager.Instance().PlaySound(SoundType.CarHeath_01);
                    break;
                case CarStateID.SlightlyDamage:
                    SoundManager.Instance().PlaySound(SoundType.CarSlight_02);
                    break;
                case CarStateID.SevereDamage:
                    SoundManager.Instance().PlaySound(SoundType.CarSlight_02);   
                    break;
                default:
                    break;
            }
        }
        //检查摧毁的次数
        public void CheckDestoryNum()
        {
            // The count is never reset in this class. Every call reports achievement 2001, and
            // only the second call reports 2002, so later calls do not repeat it.
            DestoryCarNum++;
            //成就，0.10内摧毁1次车
            GameModuleManager.getInstance().GetModule<AchievementModule>().OnAchievementHandle(2001, 1);
            if (DestoryCarNum == 2)
            {
                //成就，0.10内摧毁多次车
                GameModuleManager.getInstance().GetModule<AchievementModule>().OnAchievementHandle(2002, 2);
            }
        }
    }
}
