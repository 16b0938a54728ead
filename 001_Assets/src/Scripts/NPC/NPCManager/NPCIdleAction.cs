/*
 * Resting state that allows new actions: on entry it plays the idle animation and reports +1
 * through changeState; taps and ticks do nothing.
 */
using UnityEngine;

public class NPCIdleAction : AllState {

	public NPCIdleAction(NPCController npc, NPCMessageHandle npcWeightHandle){
		npcController = npc;
		changeHandle = npcWeightHandle;
	}

	public override void ExecuteAction(){
		npcController.ChangeCurrentAnimation(G1PlayerAnim.idleAction);
		// The real and maximal states send -1 on entry.
		ExecuteChangeHadle(new NPCMessage(NPCMessageEnum.changeState, 1));
	}

	public override void ExecuteTouchNPC(){
	}

	public override void ExecuteTouchNPCHead(){
	}

	public override void SetMaximalState(bool state){
		// Written through NPCController.ExecuteSetMaximalState.
		isMaximalState = state;
	}

	#region 挂在NPCController上的update
	internal override void update (float delta)
	{
	}
	#endregion
}
