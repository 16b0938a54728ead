/*
 * Real-hit state: it plays a sound, restarts the hit effect, plays the success animation and adds
 * one catch, then returns to idle after one second of ticks.
 */
using UnityEngine;

public class NPCRealHitAction : AllState {
	
	public NPCRealHitAction(NPCController npc, NPCMessageHandle npcWeightHandle){
		npcController = npc;
		changeHandle = npcWeightHandle;
	}
	
	public override void ExecuteAction(){
		countdown = 1;
		SoundManager.Instance().PlaySound(SoundType.g1_hitSource);
		npcController.m_hitEffectt.SetActive(false);
		npcController.m_hitEffectt.SetActive(true);
		
		npcController.ChangeCurrentAnimation(G1PlayerAnim.hitRealSuccess);
		// Each catch shortens later real-action windows by 0.25 s, down to 2.5 s.
		npcController.getNPCManager().updateCatchWolf(1);
		
	}

	public override void ExecuteTouchNPC(){
	}

	public override void ExecuteTouchNPCHead(){
	}
	
	#region 挂在NPCController上的update
	internal override void update (float delta)
	{
		countdown -= delta;
		if(countdown <= 0){
			npcController.ChangeCurrentState(npcController.getNPCIdleAction());
		}
	}
	#endregion
}
