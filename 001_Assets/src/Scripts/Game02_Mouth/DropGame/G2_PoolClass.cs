/*
 * Pools the four kinds of game-2 objects under the name string of their ObjType. SetPrefab stores
 * one prefab per kind and the parent layer. GetObjByType and AddToObjPool turn an ObjType into its
 * name for the PrefabPool base. Create turns that name back into an ObjType and instantiates the
 * matching prefab under the layer. SetPrefab must run before any object has to be created, or
 * Create finds no prefab and returns null.
 */
using System.Collections.Generic;
using CarName;
using UnityEngine;

namespace DropGame
{
    /// <summary>
    /// 玩法2 对象池：按 ObjType 存放预制体，回收的物体按类型放在 PrefabPool 里
    /// </summary>
    public class G2_PoolClass : PrefabPool
    {
        private static G2_PoolClass instance;

        public static G2_PoolClass Instance
        {
            get
            {
                // Created on first read. The setter can replace the instance or clear it, and a
                // cleared instance is rebuilt on the next read with no prefabs set.
                if (instance == null)
                {
                    instance = new G2_PoolClass();
                }
                return instance;
            }
            set { instance = value; }
        }

        // 每种类型的预制体
        private Dictionary<ObjType, GameObject> m_prefabDic = new Dictionary<ObjType, GameObject>();
        // 物体所在的层
        private Transform m_objLayer;

        /// <summary>
        /// 物体所在的层（父节点）
        /// </summary>
        public Transform GetLayer
        {
            get { return m_objLayer; }
        }

        /// <summary>
        /// 设置各类型的预制体和物体层
        /// </summary>
        public void SetPrefab(GameObject bulletPref, GameObject garbagePref, GameObject garbageBoomPref, GameObject garbageDropPref, Transform objLayer)
        {
            m_prefabDic[ObjType.bullet] = bulletPref;
            m_prefabDic[ObjType.garbage] = garbagePref;
            m_prefabDic[ObjType.garbageBoom] = garbageBoomPref;
            m_prefabDic[ObjType.garbageDrop] = garbageDropPref;
            m_objLayer = objLayer;
        }

        /// <summary>
        /// 取一个物体：池里有就取出，没有就实例化预制体
        /// </summary>
        public GameObject GetObjByType(ObjType type)
        {
            return Get(type.ToString());
        }

        protected override GameObject Create(string name)
        {
            GameObject _prefab;
            // Enum.Parse throws for a name that is not an ObjType member. A missing or null prefab
            // logs an error and returns null instead.
            if (!m_prefabDic.TryGetValue((ObjType)System.Enum.Parse(typeof(ObjType), name), out _prefab) || _prefab == null)
            {
                Debug.LogError("G2_PoolClass: no prefab for " + name);
                return null;
            }
            return GameObject.Instantiate(_prefab, m_objLayer);
        }

        /// <summary>
        /// 回收物体：隐藏后放回池里
        /// </summary>
        public void AddToObjPool(GameObject obj, ObjType type)
        {
            Recycle(type.ToString(), obj);
        }
    }
}
