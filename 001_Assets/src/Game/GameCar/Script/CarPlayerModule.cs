/***********************************************
 * CarPlayerModule.cs
 * 动态人物动画解析文件夹
 *
 * -- 解析xml， 管理与人物相关的动画
 ************************************************/

using UnityEngine;
using System.Collections.Generic;
using System.Xml;
using System.IO;
using System.Globalization;

namespace CarName
{
    /// <summary>
    /// Holds per-type animation settings read from XML; LoadConfig must run before GetPlayerByType,
    /// or the lookup is made on an unset dictionary.
    /// </summary>
    class CarPlayerModule
    {
        Dictionary<CarGameAniType, CarAniData> mCarAnis;
        public void LoadConfig()
        {

            // A fresh dictionary on each call means a repeated LoadConfig replaces earlier entries
            // instead of colliding with them.
            mCarAnis = new Dictionary<CarGameAniType, CarAniData>();

            TextAsset mConfig = ResourceManager.Load<TextAsset>(xmlName.g3_CarAni, PathEnum.configureTXT);
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.Load(new StringReader(mConfig.text));
            // The cast in the loop below requires every child of root to be an element.
            XmlNodeList carsList = xmlDoc.SelectSingleNode("root").ChildNodes;

            foreach (XmlElement xmlCar in carsList)
            {
                CarAniData car_Info = new CarAniData();

                /**获取属性**/
                //动画类型
                car_Info.mCarAniType = (CarGameAniType)(System.Enum.Parse(typeof(CarGameAniType), xmlCar.GetAttribute("type")));

                //解析动画名称
                string names = xmlCar.GetAttribute("ani");
                // "run1;run2" gives two names; "a;;b" keeps an empty middle name.
                string[] ns = names.Split(';');
                List<string> aniStrings = new List<string>(ns);
                car_Info.mAniName = aniStrings;

                //切换动画速度
                car_Info.mChangeTime = float.Parse(xmlCar.GetAttribute("speed"), CultureInfo.InvariantCulture);

                // Add throws on a repeated type, so each type may appear only once.
                mCarAnis.Add(car_Info.mCarAniType, car_Info);
            }

        }

        //获取配置文件数据信息
        public CarAniData GetPlayerByType(CarGameAniType aniType)
        {
            // An unknown type yields null, so callers must check.
            if (!mCarAnis.ContainsKey(aniType)) return null;
            return mCarAnis[aniType];
        }
    }
}
