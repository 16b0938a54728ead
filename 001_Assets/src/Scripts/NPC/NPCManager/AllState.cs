/*
 * Base for NPC states: each one reacts to being entered, to body and head taps, and to ticks
 * forwarded from its NPCController. It reports upward through changeHandle.
 */
using UnityEngine;

public abstract class AllState{
	public bool isMaximalState;//是否是最大值状态
	public NPCMessageHandle changeHandle ;//将消息传递给NPCMessage的ChangeState处理
	public abstract void ExecuteAction();//执行NPC的动作
	public abstract void ExecuteTouchNPC();//NPC身体被点击
	public abstract void ExecuteTouchNPCHead();//NPC头部被点击
	public void ExecuteChangeHadle(NPCMessage npcMessage){
		// With no handler set, messages are dropped silently.
		if(changeHandle!= null){
			changeHandle(npcMessage);
		}
	}
	public virtual void SetMaximalState(bool state){
	}
	#region 挂在NPCController上的update
	protected float countdown;//计时器
	public NPCController npcController;//NPC的控制器(保存NPC信息)
	internal abstract void  update(float delta);//将NPCController中的update传递到当前状态下的NPC动作的update
	#endregion
	
}
