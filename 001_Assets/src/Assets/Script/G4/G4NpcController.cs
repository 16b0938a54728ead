/*
 * Drives each NPC through a small state machine of idle, ready, action, hit and fail states. Each
 * state holds its controller. On entry it sets the animation and may schedule the next state
 * through ExecuteCountDown, whose single named coroutine calls back after a delay. The timed chain
 * runs ready for the round's readyTime, then a random action for five seconds, then fail. Hit
 * clears the action index and returns to idle after 0.6 seconds. Starting a new countdown cancels
 * the pending one, so only the latest state's timer can fire.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public delegate void G4ChangeStateHangle();
public abstract class G4NpcState
{
    public G4NpcController m_controller;
    public abstract void ExecuteAction();
}

/// <summary>
/// 待机状态
/// </summary>
public class G4IdleState : G4NpcState
{
    public G4IdleState(G4NpcController controller)
    {
        m_controller = controller;
    }
    public override void ExecuteAction()
    {
        m_controller.ChangeCurrentAction(G4AnimType.idleAction);
    }
}

/// <summary>
/// NPC演示动作状态
/// </summary>
public class G4ReadyState : G4NpcState
{
    public G4ReadyState(G4NpcController controller)
    {
        m_controller = controller;
    }
    public override void ExecuteAction()
    {
        m_controller.ChangeCurrentAction(G4AnimType.ReadyAction);
        m_controller.ExecuteCountDown(G4Manager.instance.m_gameModule.m_currentRoundInfo.readyTime, ChangeNextState);
    }

    public void ChangeNextState()
    {
        // Random.Range with int bounds excludes the maximum, so the index is 1, 2 or 3.
        m_controller.m_actionIndex = Random.Range(1, 4);

        Debug.Log("Do " + m_controller.m_actionIndex);
        m_controller.ChangeCurrentState(m_controller.getActionState());
    }
}

/// <summary>
/// 动作指示过后NPC进行移动,执行本状态
/// </summary>
public class G4ActionState : G4NpcState
{
    public G4ActionState(G4NpcController controller)
    {
        m_controller = controller;
    }
    public override void ExecuteAction()
    {
        m_controller.ChangeCurrentAction(DataTransformation());
        // If no other state is entered within five seconds, the NPC moves to the fail state.
        m_controller.ExecuteCountDown(5f, ChangeNextState);
    }
    private G4AnimType DataTransformation()
    {
        // Indexes 1, 2 and 3 map to Action1, Action2 and Action3, which sit at enum values 2 to 4
        // after idleAction and ReadyAction.
        return ((G4AnimType)(m_controller.m_actionIndex + 1));
    }

    public void ChangeNextState()
    {
        m_controller.ChangeCurrentState(m_controller.getFailState());
    }
}
/// <summary>
/// Idle玩家NPC受击得到反馈，执行此状态
/// </summary>
public class G4HitState : G4NpcState
{
    public G4HitState(G4NpcController controller)
    {
        m_controller = controller;
    }
    public override void ExecuteAction()
    {
       
        // Only the action index is cleared; no new animation is requested here.
        m_controller.ResetAction();
        m_controller.ExecuteCountDown(0.6f, ChangeNextState);
    }

    public void ChangeNextState()
    {
        m_controller.ChangeCurrentState(m_controller.getIdleState());
    }
}

public class G4FailState : G4NpcState
{
    public G4FailState(G4NpcController controller)
    {
        m_controller = controller;
    }
    /// <summary>
    /// Entering fail requests no animation and schedules nothing, so the NPC stays in this state
    /// until another state is set from outside.
    /// </summary>
    public override void ExecuteAction()
    {
    }

    public void ChangeNextState()
    {
        
    }

}
public class G4NpcController : MonoBehaviour
{
    public float currentActionTime;
    private G4NpcState m_idleState;
    private G4NpcState m_readyState;
    private G4NpcState m_actionState;
    private G4NpcState m_hitState;
    private G4NpcState m_failState;

    private G4NpcState m_currentState;

    public int m_index;//Npc序列号
    public int m_actionIndex;//动作序号，用来区分本次动作的类型
    private int m_npcId;//对应图集的序号
    public event G4ChangeStateHangle m_changeStateEvent;
    public void Init(int index)
    {
        // getPlayerNum returns the configured player count plus one and serves as the exclusive
        // bound, so with four players the id is 1 to 4; the id selects whose sprites this NPC
        // uses.
        m_npcId = Random.Range(1, G4Manager.instance.m_ActionModule.getPlayerNum());
        m_index = index;
        m_idleState = new G4IdleState(this);
        m_readyState = new G4ReadyState(this);
        m_actionState = new G4ActionState(this);
        m_hitState = new G4HitState(this);
        m_failState = new G4FailState(this);
        // All states must exist before idle is entered, because entering it requests the idle
        // animation at once.
        ChangeCurrentState(m_idleState);
    }
    public G4NpcState getIdleState()
    {
        return m_idleState;
    }
    public G4NpcState getReadyState()
    {
        return m_readyState;
    }
    public G4NpcState getActionState()
    {
        return m_actionState;
    }
    public G4NpcState getHitState()
    {
        return m_hitState;
    }
    public G4NpcState getFailState()
    {
        return m_failState;
    }
    public G4NpcState getCurrentState()
    {
        return m_currentState;
    }
    public void ChangeCurrentState(G4NpcState state)
    {
        // The new state is current before ExecuteAction runs, and currentActionTime is stamped
        // after it returns.
        m_currentState = state;
        m_currentState.ExecuteAction();
        currentActionTime = Time.time;
    }
    public void ChangeCurrentAction(G4AnimType animType)
    {
        PlayerAnimationInfo info = G4Manager.instance.m_ActionModule.getAnimation(m_npcId, animType);
        GetComponent<NpcAnim>().InitManager(info);
    }

    public bool CheckIdleState()
    {
        return m_currentState == getIdleState();
    }
    public void ExecuteCountDown(float waitTime,G4ChangeStateHangle changeState)
    {
        // Assigning the event replaces any earlier callback. Stopping the coroutine by name works
        // because it is started by name here. Together they keep at most one pending transition.
        m_changeStateEvent = changeState;
        StopCoroutine("CountDown");
        StartCoroutine("CountDown", waitTime);
    }
    public void StopAllCountDown()
    {
        // Stops every coroutine on this component, which cancels any pending transition without
        // changing state.
        StopAllCoroutines();
    }

    public void ExecuteGameOver()
    {
        Debug.Log("GameOver,Not Click");
        G4Manager.instance.ExecuteGameFail();

    }


    IEnumerator CountDown(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        if (m_changeStateEvent != null)
        {
            m_changeStateEvent();
        }
    }
    public void ResetAction()
    {
        m_actionIndex = 0;
    }
}
