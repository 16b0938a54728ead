/*
 * Builds and caches sprite-frame animations for the car game characters from CarPlayerModule's
 * config. Init reloads the config into a new CarPlayerModule and then registers eight animation
 * types. Each registration loads the configured sprite names in list order into a
 * PlayerAnimationInfo along with its change time, and getAnimation serves the cached entry.
 */
using System.Collections.Generic;
using UnityEngine;

namespace CarName
{
    /// <summary>
    /// 管理、解析赛车小游戏模型人物换装动画
    /// </summary>
    class CarAnimationModule
    {
        CarPlayerModule carPlayerModule;
        Dictionary<CarGameAniType, PlayerAnimationInfo> carAniDic = new Dictionary<CarGameAniType, PlayerAnimationInfo>();

        //初始化动画
        public void Init()
        {
            //避免出现切换场景不刷新的情况  每次重新解析xml
            carPlayerModule = new CarPlayerModule();
            carPlayerModule.LoadConfig();

            InitAnimation(CarGameAniType.idleAction);
            InitAnimation(CarGameAniType.actack1Action);
            InitAnimation(CarGameAniType.actack2Action);
            InitAnimation(CarGameAniType.actack3Action);
            InitAnimation(CarGameAniType.actack4Action);
            InitAnimation(CarGameAniType.actack5Action);
            InitAnimation(CarGameAniType.bigActack1);
            InitAnimation(CarGameAniType.bigActack2);
        }

        //注册动画到animation
        public void InitAnimation(CarGameAniType cAniType)
        {
  
            CarAniData carAniData = carPlayerModule.GetPlayerByType(cAniType);
            // The dictionary is never cleared, so a type registered earlier keeps its first frames
            // even after Init reloads the config.
            if (carAniDic.ContainsKey(cAniType))
                return;

            PlayerAnimationInfo aniInfo = new PlayerAnimationInfo();
            for (int i = 0; i < carAniData.mAniName.Count; i++)
            {
                Sprite tempSprite = DynamicResources.Load<Sprite>(
                  new DynamicData(GameType.Game_03, DataTpye.Sprite, carAniData.mAniName[i]));
                aniInfo.m_animation.Add(tempSprite);
            }
            aniInfo.m_changeTime = carAniData.mChangeTime;

            carAniDic.Add(cAniType,aniInfo);
        }

        public PlayerAnimationInfo getAnimation(CarGameAniType carAni)
        {
            // Returns null for a type that was never registered.
            if (!carAniDic.ContainsKey(carAni))
                return null;
            return carAniDic[carAni];
        }
    }
    /// <summary>
    /// Config record for one animation type: the sprite names in the order they are added as
    /// frames, and the change time copied into PlayerAnimationInfo.
    /// </summary>
    public class CarAniData
    {
        public CarGameAniType mCarAniType;
        public List<string> mAniName;
        public float mChangeTime;
    }
}
