/***********************************************
 * PrefabPool.cs
 * 按名字缓存的对象池：车池、特效池和玩法2的对象池共用
 *
 * -- 按名字缓存物体，回收时隐藏，取用时再显示
 ************************************************/

using UnityEngine;
using System.Collections.Generic;

namespace CarName
{
    /// <summary>
    /// Pools GameObjects in lists keyed by name. Get pops the last stored object, skipping
    /// destroyed ones, or creates a new one. Recycle hides the object and stores it under its name.
    /// Create names each copy after its prefab, so RecycleObj, which uses obj.name, returns it to
    /// the right list.
    /// </summary>
    public class PrefabPool
    {
        //按名字存放回收的物体
        private Dictionary<string, List<GameObject>> pool = new Dictionary<string, List<GameObject>>();

        /// <summary>
        /// 取一个物体：池里有就拿出来显示，没有就新建
        /// </summary>
        protected GameObject Get(string name)
        {
            List<GameObject> list;
            if (pool.TryGetValue(name, out list))
            {
                while (list.Count > 0)
                {
                    // Taking from the end avoids shifting the list, and destroyed entries are
                    // removed as they are met.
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

            // Create is virtual so a subclass can build objects another way; a null result is
            // returned as is.
            GameObject copy = Create(name);
            if (copy != null)
            {
                copy.SetActive(true);
            }
            return copy;
        }

        /// <summary>
        /// 池里没有时新建：加载预设创建
        /// </summary>
        /// <param name="name">预设名（Game_03/Prefabs/下）</param>
        protected virtual GameObject Create(string name)
        {
            GameObject prefab = DynamicResources.Load<GameObject>(new DynamicData(GameType.Game_03, DataTpye.Prefabs, name));
            if (prefab == null)
            {
                Debug.LogError("找不到预设：" + name);
                return null;
            }
            GameObject copy = Object.Instantiate(prefab);
            //用预设名命名，回收时按名字放回
            copy.name = name;
            return copy;
        }

        /// <summary>
        /// 回收：隐藏并按物体名放回池里
        /// </summary>
        public void RecycleObj(GameObject obj)
        {
            if (obj != null)
            {
                // An object renamed after creation goes into the list of its new name.
                Recycle(obj.name, obj);
            }
        }

        /// <summary>
        /// 回收：隐藏并按名字放回池里
        /// </summary>
        protected void Recycle(string name, GameObject obj)
        {
            // The object is hidden before it is stored, so reusing it in Get only needs
            // SetActive(true).
            obj.SetActive(false);
            List<GameObject> list;
            if (!pool.TryGetValue(name, out list))
            {
                list = new List<GameObject>();
                pool.Add(name, list);
            }
            // Recycling the same object twice stores it once, so Get cannot hand it out twice.
            if (!list.Contains(obj))
            {
                list.Add(obj);
            }
        }

        /// <summary>
        /// 清空池子，销毁池里的物体（游戏结束时调用）
        /// </summary>
        protected void Clean()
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
            // Clearing the dictionary also drops the lists, so objects recycled later start new
            // lists.
            pool.Clear();
        }
    }
}
