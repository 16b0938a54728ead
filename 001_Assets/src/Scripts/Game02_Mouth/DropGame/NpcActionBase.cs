/*
 * Defines the NPC state objects that NpcItem switches between. Each state receives its duration as
 * a boxed float in InitAction, passes the NPC's current status to the image delegate, and usually
 * schedules its next state through ChangeToNextStatus. When NpcItem leaves a state it calls
 * CallBackAction, which fires runOverEvent; the fake, revenge, success and fail states also report
 * to the game manager. The chains are real → drop over → idle, and fake, revenge, success or fail
 * → none.
 */
using UnityEngine;

namespace DropGame
{
    /// <summary>
    /// 任务状态类父类
    /// </summary>
    public class NpcActionBase
    {
        //npc状态
        public NpcStatus m_status;
        //npc对象
        public NpcItem m_npcItem;
        //动作结束结束后回调
        public AcrionRunOverCallBack runOverEvent;
        //action 委托
        public SetAnimDelegate m_setAnimEvemt;
        //动作执行时间
        protected float m_time;

        protected NpcActionBase(NpcItem item)
        {
            m_npcItem = item;
        }

        public virtual void InitAction(object o)
        {
            // The cast unboxes, so o must be a boxed float; a boxed int or double throws
            // InvalidCastException.
            m_time = (float)o;
            if (m_setAnimEvemt != null)
            {
                // NpcItem sets m_nowStatus before calling InitAction, so the image shown matches
                // the state being entered.
                m_setAnimEvemt(m_npcItem.m_nowStatus);
            }
        }

        public virtual void CallBackAction()
        {
            if (runOverEvent != null)
            {
                runOverEvent();
            }
        }

        //完成状态时间
        public delegate void AcrionRunOverCallBack();
        public delegate void SetAnimDelegate(NpcStatus status);
    }

    //假状态类
    public class FakeAction : NpcActionBase
    {
        public FakeAction(NpcItem n) : base(n)
        {
        }

        public override void InitAction(object o)
        {
            base.InitAction(o);
            // The fake state only opens the window and returns to none after m_time, so no garbage
            // is thrown.
            m_npcItem.ChangeToNextStatus(NpcStatus.none, m_time);
            m_npcItem.ChangeWindowType(true);
        }

        public override void CallBackAction()
        {
            base.CallBackAction();
            m_npcItem.m_gameManager.NpcActionRunOver(NpcStatus.fakeAction, m_npcItem.GetItemId, m_npcItem.m_isInfinityTime);
        }
    }

    //真状态类
    public class RealAction : NpcActionBase
    {
        public RealAction(NpcItem n) : base(n)
        {
        }

        public override void InitAction(object o)
        {
            m_npcItem.ChangeWindowType(true);
            base.InitAction(o);
            // After the real-action time the NPC moves to dropOverAction, which is where the
            // garbage is actually spawned.
            m_npcItem.ChangeToNextStatus(NpcStatus.dropOverAction, m_time);
        }

        public override void CallBackAction()
        {
            if (runOverEvent != null)
            {
                runOverEvent();
            }
            base.CallBackAction();
        }
    }

    //丢垃圾完成状态类
    public class DropOverActoion : NpcActionBase
    {
        public DropOverActoion(NpcItem n) : base(n)
        {
        }

        public override void InitAction(object o)
        {
            base.InitAction(o);
            m_npcItem.ChangeWindowType(true);
            // Spawns exactly one garbage object, then goes idle after m_time, which NpcItem sets
            // to 1 second.
            m_npcItem.RandomGarbageOnce();
            m_npcItem.ChangeToNextStatus(NpcStatus.idleAction, m_time);
        }

        public override void CallBackAction()
        {
            base.CallBackAction();
        }
    }

    //空闲状态类
    public class IdelAction : NpcActionBase
    {
        public IdelAction(NpcItem n) : base(n)
        {
        }
        public override void InitAction(object o)
        {
            base.InitAction(o);
            // Idle schedules no next state; the NPC stays idle until SetNpcStatus is called from
            // outside, for example when its garbage hits the floor or a grid.
            m_npcItem.ChangeWindowType(true);
        }

        public override void CallBackAction()
        {
            base.CallBackAction();
        }
    }

    //报复状态类
    public class RevengeAction : NpcActionBase
    {
        public RevengeAction(NpcItem n) : base(n)
        {
        }

        public override void InitAction(object o)
        {
            base.InitAction(o);
            // A revenge uses the normal shake level; a success uses the low level.
            m_npcItem.m_gameManager.StartShake(ShakeEffectTool.ShakeEffectLevel.normal);
            SoundManager.Instance().PlaySound(SoundType.g2_npcRevenge);
            m_npcItem.ChangeToNextStatus(NpcStatus.none, m_time);
            m_npcItem.ChangeWindowType(true);
        }

        public override void CallBackAction()
        {
            base.CallBackAction();
            m_npcItem.m_gameManager.NpcActionRunOver(NpcStatus.revengeAction, m_npcItem.GetItemId, m_npcItem.m_isInfinityTime);
        }
    }

    //成功状态类
    public class SucessAction : NpcActionBase
    {
        public SucessAction(NpcItem n) : base(n)
        {
        }

        public override void InitAction(object o)
        {
            base.InitAction(o);
            m_npcItem.m_gameManager.StartShake(ShakeEffectTool.ShakeEffectLevel.low);
            m_npcItem.ChangeToNextStatus(NpcStatus.none, m_time);
        }

        public override void CallBackAction()
        {
            base.CallBackAction();
            m_npcItem.m_gameManager.NpcActionRunOver(NpcStatus.suscessAction, m_npcItem.GetItemId, m_npcItem.m_isInfinityTime);
        }
    }

    //失败状态类
    public class FailAction : NpcActionBase
    {
        public FailAction(NpcItem n) : base(n)
        {
        }

        public override void InitAction(object o)
        {
            base.InitAction(o);
            m_npcItem.ChangeWindowType(true);
            // A zero delay still goes through the coroutine, so the switch to none happens later
            // and not inside this call.
            m_npcItem.ChangeToNextStatus(NpcStatus.none, 0f);
        }

        public override void CallBackAction()
        {
            base.CallBackAction();
            m_npcItem.m_gameManager.NpcActionRunOver(NpcStatus.failAction, m_npcItem.GetItemId, m_npcItem.m_isInfinityTime);
        }
    }

    //灯关闭状态类
    public class NoneAction : NpcActionBase
    {
        public NoneAction(NpcItem n) : base(n)
        {
        }

        public override void InitAction(object o)
        {
            base.InitAction(o);
            // Reloads the sprite set from the manager, closes the window and registers the NPC as
            // free. The NPC image stays transparent until the next state's CallBackAction turns it
            // white again.
            m_npcItem.ChangeNpcImangeDic();
            m_npcItem.ChangeWindowType(false);
            m_npcItem.m_gameManager.AddNewFreeNpc(NpcStatus.none, m_npcItem.GetItemId);
            m_npcItem.m_npcImage.GetComponent<UnityEngine.UI.Image>().color = Color.clear;
        }

        public override void CallBackAction()
        {
            base.CallBackAction();
            m_npcItem.m_npcImage.GetComponent<UnityEngine.UI.Image>().color = Color.white;
        }
    }
}
