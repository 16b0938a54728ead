/*
 * Drives one NPC's fake-action state. Entering it plays the fake animation, sends a changeState
 * message of -1, and schedules ChangeAction after a random delay. ChangeAction then moves to the
 * real action with FTR_CHANCE odds (sending +1) or back to idle. A touch on the body or head
 * switches to the fake-hit state.
 */
using UnityEngine;

public class NPCFakeAction : AllState
{
	public NPCFakeAction(NPCController npc, NPCMessageHandle npcWeightHandle){
		npcController = npc;
		changeHandle = npcWeightHandle;
	}

	//NPC改变动作
	public override void ExecuteAction(){
		npcController.ChangeCurrentAnimation(G1PlayerAnim.fakeAction);
		// The wait is ACTION_SPEED × FAKE_ACTION_NUM × a whole count from Next(min, max), which
		// never returns max itself.
		float waitTime = Level01Consts.ACTION_SPEED*Level01Consts.FAKE_ACTION_NUM*new System.Random().Next(Level01Consts.FAKE_MIN_COUNTS,Level01Consts.FAKE_MAX_COUNTS);
		//切换动画
		npcController.ReadyToChangeState(ChangeAction,waitTime);

		
		ExecuteChangeHadle(new NPCMessage(NPCMessageEnum.changeState,-1));
	}

	//NPC身体被点击，衍生出新的状态
	public override void ExecuteTouchNPC(){
		npcController.ChangeCurrentState(npcController.getNPCFakeHitAction());
	}

	//NPC头部被点击，衍生出新的状态
	public override void ExecuteTouchNPCHead(){
		npcController.ChangeCurrentState(npcController.getNPCFakeHitAction());
	}

	//幅图动作改变后切换idle或者realAction
	public void ChangeAction(){
		// Next(0, 100) yields 0..99, so `<=` passes FTR_CHANCE + 1 of the 100 values.
		float chance = new System.Random().Next(0, 100);
		if (chance <= Level01Consts.FTR_CHANCE)
		{
			ExecuteChangeHadle(new NPCMessage(NPCMessageEnum.changeState, 1));
			npcController.ChangeCurrentState(npcController.getNPCRealAction());
			return;
		}

		npcController.ChangeCurrentState(npcController.getNPCIdleAction());
	}

	#region 挂在NPCController上的update
	internal override void update (float delta)
	{

	}
	#endregion
}
