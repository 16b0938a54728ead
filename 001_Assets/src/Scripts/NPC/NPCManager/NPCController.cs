/*
 * Runs one NPC as a state machine. Init builds one instance of each state, wires the body and head
 * buttons and enters idle. Button taps and the externally driven update tick go to whichever state
 * is current. States move between each other through ChangeCurrentState, or after a delay through
 * ReadyToChangeState, whose coroutine calls back a single stored handler. ChangeCurrentState
 * cancels any pending delayed change, so a tap that switches state stops an older timer from
 * firing later.
 */
using UnityEngine;
using System.Collections;
using DropGame;

public class NPCController : MonoBehaviour {

	//NPC的基本数据
	public int m_npcId ;
	//NPC的状态
	private AllState npcIdleAction;//NPC的正常动作
	private AllState npcFakeAction;//NPC的假动作
	private AllState npcRealAction;//NPC的真动作
	private AllState npcStandHitAction;//NPC的静止时Hit成功

	private AllState npcFakeHitAction;//NPC的假动作Hit成功
	private AllState npcRealHitAction;//NPC的真动作Hit成功
	private AllState npcHeadHitAction;//NPC的头部被击中的状态

	private AllState npcRealNotHitAction;//NPC的真实动作Hit失败
	private AllState npcMaximalAction;//NPC的最大化的动作

	private AllState currentState;//当前状态

	//NPC的位置
	public UnityEngine.UI.Button m_NpcHandButton;
	public UnityEngine.UI.Button m_NpcHeadButton;

	//NPC的动作
	public GameObject m_realEffect;
	public GameObject m_hitEffectt;
	//NPC的管理类
	private NPCManager npcManager;

	//NPC更改时间
	private float currentTime;

	//NPC状态的改变后执行方法
	public event ChangeStateHangle ChangeStateEvent;

	/// <summary>
    /// 初始化NPC，设置NPC的各个动作
	/// </summary>
	/// <param name="npcID"></param>
	public void Init(int npcID, NPCManager npcManager, NPCMessageHandle npcMessageHandle){

		this.npcManager = npcManager;
		m_npcId = npcID;
		// Each state is created once here and reused for the NPC's lifetime; all of them share
		// this controller and the same message handler.
		npcIdleAction = new NPCIdleAction(this,npcMessageHandle);
		npcFakeAction = new NPCFakeAction(this,npcMessageHandle);
		npcRealAction = new NPCRealAction(this,npcMessageHandle);

		npcFakeHitAction = new NPCFakeHitAction(this,npcMessageHandle);
		npcRealHitAction = new NPCRealHitAction(this,npcMessageHandle);
		npcHeadHitAction = new NPCHeadHitAction(this,npcMessageHandle);
		npcStandHitAction = new NPCStandHitAction(this,npcMessageHandle);

		npcRealNotHitAction = new NPCRealNotHitAction(this,npcMessageHandle);
		npcMaximalAction = new NPCMaximalAction(this,npcMessageHandle);
		
		// Entering idle at once plays its animation and sends its changeState message, so the
		// handler must be ready before Init is called.
		ChangeCurrentState(npcIdleAction);

		//NPC添加点击事件
		m_NpcHandButton.onClick.AddListener(OnNPCClick);
		m_NpcHeadButton.onClick.AddListener(OnNPCHeadClick);

		//初始化动作
		m_realEffect.SetActive(false);
		m_hitEffectt.SetActive(false);
	}

	public void OnDestroy(){
		// Removes the same listeners that Init added, so a destroyed NPC is not called from the
		// buttons.
		this.m_NpcHandButton.onClick.RemoveListener(OnNPCClick);
		this.m_NpcHeadButton.onClick.RemoveListener(OnNPCHeadClick);
	}

	//获取NPC的管理类
	public NPCManager getNPCManager(){
		return npcManager;
	}

	//NPC状态的更新
	public void update(float delta){
		if(currentState != null){
			// Unity does not call this lowercase method by itself. The state countdowns advance
			// only when a caller passes delta here.
			currentState.update(delta);
		}
	}

	//获取NPC的最大化动作
	public AllState getNPCMaximalAction(){
		return npcMaximalAction;
	}

	//获取NPC的正常状态
	public AllState getNPCIdleAction(){
		return npcIdleAction;
	}

	//NPC的假动作
	public AllState getNPCFakeAction(){
		return npcFakeAction;
	}

	//NPC的真动作
	public AllState getNPCRealAction(){
		return npcRealAction;
	}

	//NPC的假动作成功
	public AllState getNPCFakeHitAction(){
		return npcFakeHitAction;
	}

	//NPC的真动作成功	
	public AllState getNPCRealHitAction(){
		return npcRealHitAction;
	}


	public AllState getNpcHeadHitAction(){
		return npcHeadHitAction;
	}

	public AllState getNPCStandHitAction(){
		return npcStandHitAction;
	}
	//NPC的真动作失败
	public AllState getNPCRealNotHitAction(){
		return npcRealNotHitAction;
	}


	//获取当前的行为state
	public AllState getCurrentNPCState(){
		return currentState;
	}

	//设置最大化状态
	public void ExecuteSetMaximalState(bool state){
		// Only the idle state keeps this flag; the other states inherit the empty SetMaximalState.
		npcIdleAction.SetMaximalState(state);
	}

	public bool CanChangeState(){
		// Taps and timers may start a new action only while the NPC is in idle.
		if(this.currentState == npcIdleAction){
			return true;
		}
		return false;
	}
	public void changeState(AllState targetState){
		// Unlike ChangeCurrentState, this leaves any pending WaitTimeToChange running.
		currentState = targetState;
		currentState.ExecuteAction();
	}

	//改变当前NPC的状态
	public void ChangeCurrentState(AllState targetState){
		// The string form stops only coroutines started by name, which ReadyToChangeState does. A
		// timer from the previous state is cancelled before the new state's ExecuteAction may
		// start its own.
		StopCoroutine("WaitTimeToChange");
		currentState = targetState;
		currentState.ExecuteAction();
	}

	//获取NPC的位置
	public Vector3 getPosition(){
		// Returns the anchored position of the parent RectTransform, which the scoring calls use
		// as the popup start.
		return transform.parent.GetComponent<RectTransform>().anchoredPosition3D;
	}

	//改变NPC的动作
	public void ChangeCurrentAnimation(G1PlayerAnim playerAni){
		PlayerAnimationInfo bInfo = LevelManager01.instance.getNpcAnimationModule().getAnimation(m_npcId,playerAni);

		// Looks up the animation for this NPC id and action, then hands it to the NpcAnim
		// component on the same object.
		GetComponent<NpcAnim>().InitManager(bInfo);
	}


	//等待动作的切换
	public void ReadyToChangeState(ChangeStateHangle sth,float waitTime){
		// The assignment replaces every earlier subscriber, so only the newest callback fires.
		ChangeStateEvent = sth;
		StopCoroutine("WaitTimeToChange");
		StartCoroutine("WaitTimeToChange",waitTime);
	}


	//等待状态的到来
	IEnumerator WaitTimeToChange(float waitTime){
		currentTime = 0;
		// The callback fires on the first frame where the total passes waitTime. For example, with
		// waitTime 1 at 60 fps it fires after about 61 frames.
		while(currentTime <= waitTime){
			currentTime += Time.deltaTime;
			yield return null;
		}
		if(ChangeStateEvent != null){
			ChangeStateEvent();
		}
	}

	//记录当前时间
	public float RecordTime(){
		// Gives the time elapsed in the current wait; the value keeps the last total after the
		// wait ends.
		return currentTime;
	}

	//当NPC被点击
	public void OnNPCClick(){

		// The tap is handled by whichever state is current; most states ignore it.
		this.currentState.ExecuteTouchNPC();
	}

	public void OnNPCHeadClick(){
		this.currentState.ExecuteTouchNPCHead();
	}
}
