/*
 * Real-action state, the window in which tapping scores. On entry it sets a response time that
 * shrinks as catches grow, shows the real effect and animation, and reports -1 and recordNum. A
 * body tap or head tap adds score and moves to the matching hit state. If neither comes in time,
 * the NPC moves to the real-miss state.
 */
using UnityEngine;

public class NPCRealAction : AllState {

	//获取当前时间的事件
	public ReturnRecordTimeHandle RecordTimeEvent;

	public NPCRealAction(NPCController npc, NPCMessageHandle npcWeightHandle){
		npcController = npc;
		changeHandle = npcWeightHandle;
	}
	
	public override void ExecuteAction(){

		// The window loses 0.25 s per catch and has a floor of 2.5 s. For example, 4 catches give
		// 4 s, and 12 catches give 2 s, which is raised to 2.5 s.
		countdown =5 - npcController.getNPCManager().getCatchWolf() * 0.25f;
		if (countdown < 2.5)
		{
			countdown = 2.5f;
		}
		Debug.Log("wolfNum : " + npcController.getNPCManager().getCatchWolf() + " countdown : " + countdown);
		npcController.m_realEffect.SetActive(false);
		npcController.m_realEffect.SetActive(true);

		//改变ani
		npcController.ChangeCurrentAnimation(G1PlayerAnim.RealAction);

		//切换
		npcController.ReadyToChangeState(ChangeAction,Level01Consts.REAL_TIME);
		ExecuteChangeHadle(new NPCMessage(NPCMessageEnum.changeState,-1)); //改变状态
		ExecuteChangeHadle(new NPCMessage(NPCMessageEnum.recordNum));  //记录TRUE类型NPC总数
	}
	
	public override void ExecuteTouchNPC(){
		// Score is added before the state change.
		npcController.getNPCManager().updateScore(npcController.getNPCManager().curGameInfo.m_AddScore,npcController.getPosition()); //加分
		npcController.ChangeCurrentState(npcController.getNPCRealHitAction()); //打击之后，状态切换
	}

	public override void ExecuteTouchNPCHead(){
		npcController.getNPCManager().updateScore(npcController.getNPCManager().curGameInfo.m_AddScore,npcController.getPosition()); //加分
		npcController.ChangeCurrentState(npcController.getNpcHeadHitAction());
	}
	public void ChangeAction(){
		npcController.ChangeCurrentState(npcController.getNPCRealNotHitAction());
	}
	
	#region 挂在NPCController上的update
	internal override void update (float delta)
	{
		countdown -= delta;
		if(countdown <= 0){
			npcController.ChangeCurrentState(npcController.getNPCRealNotHitAction());
		}
	}
	#endregion
}
