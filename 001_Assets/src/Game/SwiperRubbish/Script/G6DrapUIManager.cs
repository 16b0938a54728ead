/*
 * Holds the scene references for the rubbish-bin game's main UI: the countdown timer, score
 * windows, settings window and the garbage bins under their parent object. InitUI is the setup
 * entry point and goes through the bin list by index.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
/*
 * 玩法6 主UI控制类
 * */
namespace DropGame
{
    public class G6DrapUIManager : MonoBehaviour
    {
        /// <summary>
        /// SerializeField lets this private controller reference be assigned in the Inspector.
        /// </summary>
        [SerializeField]
        G6DrapControllerManager m_G6DrapControllerManager;//滑动初始化类

        public G4GameCountDown m_G4GameCountDown;               //计时器
        public GameScoreWindow m_GameScoreWindow;                //积分面板

        public GameObject m_ScoreBoardWindow;                    //得分面板   

        public GameObject m_GarbageParent;                       //垃圾箱父类

        public List<GameObject> m_GarbageBoxList = new List<GameObject>();            //垃圾箱列表   

        /// <summary>
        /// Private and not marked for serialization, so any positions in it have to be added at
        /// runtime.
        /// </summary>
        List<Vector3> m_GarbageBoxPosList = new List<Vector3>();         //垃圾箱初始位置信息    

        public GameObject m_GameSettingWindow;                   //设置界面   

        public GameObject m_ScoreWindow;                         //分数显示界面
        public void InitUI()
        {
            InitGarbageBoxList();
        }
        public void LeaveUI()
        {
            
        }

        public void InitLevel()
        {
        }

        //初始化垃圾箱
        public void InitGarbageBoxList()
        {
            for (int i = 0; i < m_GarbageBoxList.Count; i++)
            {
                int temp = i;
            }
         
        }

        //垃圾箱回到原始位置
        public void GarbageBoxBackPos(int _index)
        {
        }
    }

}
