/*
 * Fake-hit state: it plays its sound and animation, then after one second moves the NPC to the
 * real-miss state and asks the handler to check for game over.
 */
using UnityEngine;

public class NPCFakeHitAction : AllState {

	public NPCFakeHitAction(NPCController npc, NPCMessageHandle npcWeightHandle){
		npcController = npc;
		changeHandle = npcWeightHandle;
	}

	public override void ExecuteAction(){
		SoundManager.Instance().PlaySound(SoundType.g1_fakeHitSource);
		npcController.ChangeCurrentAnimation(G1PlayerAnim.hitFakeSuccess);
		npcController.ReadyToChangeState(ChangeAction,1f);
	}

	public override void ExecuteTouchNPC(){}

	public override void ExecuteTouchNPCHead(){
	}

	#region 挂在NPCController上的update
	internal override void update (float delta)
	{
	}
	#endregion


	public void ChangeAction(){
		// The state change runs first, so the real-miss state's score deduction happens before the
		// checkGameOver message is handled.
		npcController.ChangeCurrentState(npcController.getNPCRealNotHitAction());
		ExecuteChangeHadle(new NPCMessage(NPCMessageEnum.checkGameOver));
	}
}
