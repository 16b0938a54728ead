/*
 * Head-hit state: it plays a sound, restarts the hit effect, plays the head-hit animation and adds
 * one catch, then returns to idle after one second of ticks.
 */
using UnityEngine;

public class NPCHeadHitAction : AllState {

	public NPCHeadHitAction(NPCController npc, NPCMessageHandle npcWeightHandle){
		npcController = npc;
		changeHandle = npcWeightHandle;
	}
	
	public override void ExecuteAction(){
		countdown = 1f;
		SoundManager.Instance().PlaySound(SoundType.g1_headHitSource);
		// Turning the effect off and on again restarts it even when it is still active from an
		// earlier hit.
		npcController.m_hitEffectt.SetActive(false);
		npcController.m_hitEffectt.SetActive(true);
		
		npcController.ChangeCurrentAnimation(G1PlayerAnim.hitHeadSuccess);
		npcController.getNPCManager().updateCatchWolf(1);
		
	}
	
	public override void ExecuteTouchNPC(){
	}

	public override void ExecuteTouchNPCHead(){
	}
	
	
	#region 挂在NPCController上的update
	internal override void update (float delta)
	{
		// For example, with delta 0.02 the countdown of 1 reaches zero after 50 ticks.
		countdown -= delta;
		if(countdown <= 0){
			npcController.ChangeCurrentState(npcController.getNPCIdleAction());
		}
	}
	#endregion
}
