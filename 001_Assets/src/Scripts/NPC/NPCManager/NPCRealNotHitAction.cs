/*
 * Real-miss state: it takes the deduction score from the total at the NPC's position, reports
 * achievement 3004, and plays the fail sound and animation. It returns to idle after one second of
 * ticks.
 */
using UnityEngine;

public class NPCRealNotHitAction : AllState {

	public NPCRealNotHitAction(NPCController npc, NPCMessageHandle npcWeightHandle){
		npcController = npc;
		changeHandle = npcWeightHandle;
	}
	
	public override void ExecuteAction(){
		countdown = 1;
		// Negating the deduction lets the same updateScore call that adds score also subtract it.
		npcController.getNPCManager().updateScore(-npcController.getNPCManager().curGameInfo.m_DeductionScore, npcController.getPosition());
		GameModuleManager.getInstance().GetModule<AchievementModule>().OnAchievementHandle(3004, 1);
		SoundManager.Instance().PlaySound(SoundType.g1_fakeHitSource);
		npcController.ChangeCurrentAnimation(G1PlayerAnim.hitRealFail);
	}


	public override void ExecuteTouchNPC(){}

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
