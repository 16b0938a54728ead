/***********************************************
 * Effectpool.cs
 * 特效的对象池
 *
 * -- 按预设名缓存特效，回收时隐藏，取用时再显示
 ************************************************/

using UnityEngine;

namespace CarName
{
    /// <summary>
    /// Has the same pool behaviour as the car pool but its own instance, so effects and cars never
    /// share lists, even when their names are equal.
    /// </summary>
    public class Effectpool : PrefabPool
    {
        private static Effectpool instance;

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
            return Get(name);
        }

        /// <summary>
        /// 清空特效池，销毁池里的特效（游戏结束时调用）
        /// </summary>
        public void CleanEffectPool()
        {
            // Pooled effects are destroyed and the lists dropped; active effects remain until they
            // are recycled into the now empty pool.
            Clean();
        }
    }
}
