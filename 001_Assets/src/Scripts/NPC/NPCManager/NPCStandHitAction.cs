/*
 * State for a tap while the NPC is standing. On entry it reports achievements 3003 and 3002, then
 * plays the idle-hit sound and animation. Its taps and ticks do nothing, so leaving it rests on a
 * caller setting a new state.
 */
using UnityEngine;

public class NPCStandHitAction : AllState {
	
	public NPCStandHitAction(NPCController npc, NPCMessageHandle npcWeightHandle){
		npcController = npc;
		changeHandle = npcWeightHandle;
	}
	
	public override void ExecuteAction(){
		GameModuleManager.getInstance().GetModule<AchievementModule>().OnAchievementHandle(3003, 1);
		GameModuleManager.getInstance().GetModule<AchievementModule>().OnAchievementHandle(3002, 1);
		SoundManager.Instance().PlaySound(SoundType.g1_idleHitSource);
		npcController.ChangeCurrentAnimation(G1PlayerAnim.hitIdleSuccess);
	}
	
	public override void ExecuteTouchNPC(){
	}

	public override void ExecuteTouchNPCHead(){
	}
	
	#region 挂在NPCController上的update
	internal override void update (float delta)
	{
	}
	#endregion
}
