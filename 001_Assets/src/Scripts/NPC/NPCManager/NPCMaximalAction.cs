/*
 * Maximal-time state: on entry it restarts the real effect, shows the real-action animation,
 * reports -1 and starts a one-second timer back to idle. A body tap returns to idle early, counts
 * a maximal hit and adds score; head taps are ignored.
 */
using UnityEngine;
using DropGame;

public class NPCMaximalAction : AllState {

	public NPCMaximalAction(NPCController npc, NPCMessageHandle npcWeightHandle){
		npcController = npc;
		changeHandle = npcWeightHandle;
	}
	
	public override void ExecuteAction(){
		countdown = 1;
		//改变动作
		npcController.m_realEffect.SetActive(false);
		npcController.m_realEffect.SetActive(true);
		npcController.ChangeCurrentAnimation(G1PlayerAnim.RealAction);
		// If a tap changes the state first, ChangeCurrentState stops this timer, so ChangeAction
		// never runs for a stale entry.
		npcController.ReadyToChangeState(ChangeAction,1f);
		ExecuteChangeHadle(new NPCMessage(NPCMessageEnum.changeState,-1));
	}
	
	public override void ExecuteTouchNPC(){
		SoundManager.Instance().PlaySound(SoundType.g1_hitSource);
		npcController.m_hitEffectt.SetActive(false);
		npcController.m_hitEffectt.SetActive(true);
		// Switching to idle here also cancels the one-second timer and sends idle's +1 message
		// before the score is added.
		npcController.ChangeCurrentState(npcController.getNPCIdleAction());
		// The counter is static, so it totals the hits across every NPC.
		NPCManager.m_maximalTimeHitNum++;
		npcController.getNPCManager().updateScore(npcController.getNPCManager().curGameInfo.m_AddScore,npcController.getPosition()); //加分
	}

	public override void ExecuteTouchNPCHead(){
	}
	
	private void ChangeAction(){
		//获取动作Hit后面是否还有NPC，如果没有NPC则让NPC归位
		npcController.ChangeCurrentState(npcController.getNPCIdleAction());
	}
	
	#region 挂在NPCController上的update
	internal override void update (float delta)
	{
		if(countdown <= 0){
			npcController.ChangeCurrentState(npcController.getNPCIdleAction());
		}
	}
	#endregion
}
