/***********************************************
 * CarPool.cs
 * 车的对象池
 *
 * -- 按预设名缓存车，回收时隐藏，取用时再显示
 ************************************************/

using UnityEngine;

namespace CarName
{
    /// <summary>
    /// Adds only a lazily created instance and named wrappers over Get and Clean from PrefabPool.
    /// Cars are created by the base from Game_03 prefabs and reused by name.
    /// </summary>
    public class CarPool : PrefabPool
    {
        private static CarPool instance;

        public static CarPool GetInstance()
        {
            if (instance == null)
            {
                instance = new CarPool();
            }
            return instance;
        }

        /// <summary>
        /// 取一个车：池里有就拿出来显示，没有就加载预设创建
        /// </summary>
        /// <param name="name">预设名（Game_03/Prefabs/下）</param>
        public GameObject GetCarObject(string name)
        {
            return Get(name);
        }

        /// <summary>
        /// 清空车池，销毁池里的车（游戏结束时调用）
        /// </summary>
        public void CleanCarPool()
        {
            // Destroys only the pooled, inactive cars; cars still in use are untouched, and the
            // pool is emptied.
            Clean();
        }
    }
}
