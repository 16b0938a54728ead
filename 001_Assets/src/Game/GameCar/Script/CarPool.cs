/***********************************************
 * CarPool.cs
 * 车的对象池
 *
 * -- 按预设名缓存车，回收时隐藏，取用时再显示
 ************************************************/

using UnityEngine;
using System.Collections.Generic;

namespace CarName
{
    public class CarPool
    {
        private static CarPool instance;

        //按预设名存放回收的车
        private Dictionary<string, List<GameObject>> pool = new Dictionary<string, List<GameObject>>();

        public static CarPool GetInstance()
        {
            if (instance == null)
            {
                instance = new CarPool();
            }
            return instance;
        }

        /// <summary>
        /// 取一辆车：池里有就拿出来显示，没有就加载预设创建
        /// </summary>
        /// <param name="name">预设名（Game_03/Prefabs/下）</param>
        public GameObject GetCarObject(string name)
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
                Debug.LogError("找不到车的预设：" + name);
                return null;
            }
            GameObject car = Object.Instantiate(prefab);
            //用预设名命名，回收时按名字放回
            car.name = name;
            car.SetActive(true);
            return car;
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
        /// 清空车池，销毁池里的车（游戏结束时调用）
        /// </summary>
        public void CleanCarPool()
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
