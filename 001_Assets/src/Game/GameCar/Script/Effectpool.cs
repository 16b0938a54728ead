/***********************************************
 * Effectpool.cs
 * 特效的对象池
 *
 * -- 按预设名缓存特效，回收时隐藏，取用时再显示
 ************************************************/

using UnityEngine;
using System.Collections.Generic;

namespace CarName
{
    public class Effectpool
    {
        private static Effectpool instance;

        //按预设名存放回收的特效
        private Dictionary<string, List<GameObject>> pool = new Dictionary<string, List<GameObject>>();

        public static Effectpool GetInstance()
        {
            if (instance == null)
            {
                instance = new Effectpool();
            }
            return instance;
        }

        /// <summary>
        /// 取一个特效：池里有就拿出来显示，没有就加载预设创建
        /// </summary>
        /// <param name="name">预设名（Game_03/Prefabs/下）</param>
        public GameObject GetEffect(string name)
        {
            List<GameObject> list;
            if (pool.TryGetValue(name, out list))
            {
                while (list.Count > 0)
                {
                    GameObject obj = list[list.Count - 1];
                    list.RemoveAt(list.Count - 1);
                    //换场景时已被销毁的跳过
                    if (obj != null)
                    {
                        obj.SetActive(true);
                        return obj;
                    }
                }
            }

            GameObject prefab = DynamicResources.Load<GameObject>(new DynamicData(GameType.Game_03, DataTpye.Prefabs, name));
            if (prefab == null)
            {
                Debug.LogError("找不到特效的预设：" + name);
                return null;
            }
            GameObject effect = Object.Instantiate(prefab);
            //用预设名命名，回收时按名字放回
            effect.name = name;
            effect.SetActive(true);
            return effect;
        }

        /// <summary>
        /// 回收：隐藏并放回池里
        /// </summary>
        public void RecycleObj(GameObject obj)
        {
            if (obj == null)
            {
                return;
            }
            obj.SetActive(false);
            List<GameObject> list;
            if (!pool.TryGetValue(obj.name, out list))
            {
                list = new List<GameObject>();
                pool.Add(obj.name, list);
            }
            if (!list.Contains(obj))
            {
                list.Add(obj);
            }
        }

        /// <summary>
        /// 清空特效池，销毁池里的特效（游戏结束时调用）
        /// </summary>
        public void CleanEffectPool()
        {
            foreach (List<GameObject> list in pool.Values)
            {
                foreach (GameObject obj in list)
                {
                    if (obj != null)
                    {
                        Object.Destroy(obj);
                    }
                }
            }
            pool.Clear();
        }
    }
}
