/*
 * Runs the NPCs of one level round. Init reads the difficulty info and calls ChooseDifficult,
 * which spawns a stage's NPCs and starts a timer that advances to the next stage and spawns again.
 * ExecutePlayGame arms the countdown, after which FixedUpdate periodically asks ChangeNPCState to
 * put one free NPC into a real or fake action. That request is gated by npcWeight, which NPC
 * messages raise and lower. When the countdown ends, gameOver idles all NPCs and reports success
 * or failure by score, while the maximal-time coroutines pause and restart playGame around a burst
 * of maximal actions.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DropGame;

public class NPCManager : MonoBehaviour {

	//父类
	public LevelManager01 m_levelManager;
	public IllimitedStar m_IllimitedStar;

	//游戏开始相关参数	
	private int npcNum;  //每次出现的NPC个数
	private int maxNPCNum;  //最多同时出现NPC的个数
	private int existsNum;  //NPC必须存在的个数
	private float m_ChangeNpcTime;  //经过时间后改变当前关卡的游戏难度

	private int m_NpcIndex;  //一共多少种难度
	private int m_NowNpcIndex; //现在的难度索引

    
	//行为参数
	public List<RectTransform> npcPos = new List<RectTransform>();
	private List<GameObject> npclist = new List<GameObject>();  //创建当前NPC的列表
	private int npcWeight;  //NPC权重
	private int currentNpcNum;  //当前NPC的个数
	private List<int> m_npcIDlist = new List<int>(); //NPC足列表类
	public NumTool m_remainNpcNum;

	private int m_CacheNpcListCount;  //已经生成的NPC个数
	private int maxIndex;  //查找可改变状态NPC的次数


	//最大化时间参数
	private int maximalIndex;  //当前最大值的索引
	private float nextMaxiamlScore;  //下一次的最大值
	private bool isMaximalTime;  //判断是否到达最大限度

	//奖励相关参数
	public float nextHonorScore;  //下个荣誉分数

	//最大化时间的火焰效果
	public GameObject m_fireEffect;

	private float nextRefreshTimes;  //下一个刷新时间
	private bool isGameRunning;  //判断开启游戏

	private float gameTime;   //游戏持续时间

	private int finishTime;  //游戏成功的耗时
	private int finishScore;  //游戏成功的分数

	int catchWolf = 0;


	//游戏难度结构
	public G1GameModule m_G1GameModule;
	public DifficultInfo curGameInfo;
	

	//星星百分比
	public GameObject m_StarWindow;

	public int m_TotleScore;


	public void Init(LevelManager01 levelManager){

		// This must be set before ChooseDifficult, which reads m_DifficultID from it.
		curGameInfo = GameModuleManager.getInstance().GetModule<GameLevelModule>().GetDifficultInfo();

		m_G1GameModule = new G1GameModule();  //初始化游戏难度模块
		m_G1GameModule.InitModule();
		
		isGameRunning = false;
		catchWolf = 0;  //初始化 
		m_levelManager = levelManager;  //保存父类
		// On a fresh component m_NowNpcIndex is 0, so Init spawns the first stage's NPCs here.
		ChooseDifficult(m_NowNpcIndex);  //选择难度
		nextHonorScore = Level01Consts.HONOR_SCORE;  //下一个随机
		m_fireEffect.SetActive(false);  //初始化火焰难度 

		//初始化进度条上的星星
		m_TotleScore = curGameInfo.m_TotalScore;
		m_StarWindow.GetComponent<StarWindow>().InitStarWindow(m_TotleScore, curGameInfo.m_DifficultScoreList, curGameInfo.m_AreaID,curGameInfo.m_LevelID);
		m_IllimitedStar.InitIllimitedStar();
	}


	//开始更换NPC
	void StartChangeNpc(){
		// Stopping first keeps a single stage timer running and restarts its wait.
		StopCoroutine("ChangeNpc");
		StartCoroutine("ChangeNpc");
	}

	//更换NPC
	IEnumerator ChangeNpc(){
		//间隔时间之后进入下个关卡
		yield return new WaitForSeconds(m_ChangeNpcTime);
		m_NowNpcIndex++;
		
		// With m_NpcIndex 3, stages 0, 1 and 2 are spawned, and the fourth tick ends without
		// spawning.
		if (m_NowNpcIndex >= m_NpcIndex){
			yield return null;
			StopCoroutine("ChangeNpc");
			yield break;
			
		}
		
		ChooseDifficult(m_NowNpcIndex);
	}
	
	public void ExecutePlayGame(){
		StartCoroutine("playGame");
	}

	public void gameOver(){
		isGameRunning = false;
		StopPlayerAction(null);  //所有NPC各归位一次

		// Success needs map mode and a score at least the first entry of the difficulty score
		// list; every other case, including non-map mode, fails.
		if (m_levelManager.scoreModule.getCurrentScore() >= curGameInfo.m_DifficultScoreList[0] && Consts.IS_MAPTYPE){
			m_levelManager.GameSuccessed();
			m_levelManager.OnAchievementHandle(3001);
			m_levelManager.OnAchievementHandle(3003);
			m_levelManager.OnAchievementHandle(3005);
			m_levelManager.OnAchievementHandle(3006);
		}
		else{
			m_levelManager.GameFail();
		}

		m_fireEffect.SetActive(false);

	}

	IEnumerator playGame()
	{
		m_levelManager.lockUIwindow.SetActive(false);

		if (!Consts.IS_MAPTYPE){
			//游戏时间
			G4GameCountDown.instance.InitCountDown(-1);
			m_IllimitedStar.ResetHpEvent();
			
		}else{
			if (m_levelManager.m_isContinue)
			{
				G4GameCountDown.instance.InitCountDown(10);
			}else{
				//游戏时间
				G4GameCountDown.instance.InitCountDown(curGameInfo.m_LevelTime);
			}
		}


		// playGame is also restarted by MaxiamlTime, so removing before adding keeps exactly one
		// gameOver handler.
		G4GameCountDown.instance.countDownEvent -= this.gameOver;  //续玩时不重复注册
		G4GameCountDown.instance.countDownEvent += this.gameOver;
			



		// FixedUpdate does nothing during this one-second delay because isGameRunning is still
		// false.
		yield return new WaitForSeconds(1f);
		isGameRunning = true; //当开始时开启游戏
	}


	//初始化NPC，设置相关参数
	private void InitNPC(int _npcNumber){

		//生成npc
		for (int i = m_CacheNpcListCount; i < m_CacheNpcListCount + _npcNumber; i++){
			GameObject npcObj = GameObject.Instantiate(DynamicResources.Load<GameObject>(new DynamicData(GameType.Game_01, DataTpye.Prefabs, "NPC")));

			//挂在父类下面
			npcObj.transform.SetParent(npcPos[i].transform);

			//设置方向 -1：向左， 1：向右
			npcObj.GetComponent<RectTransform>().localScale = (i%2 == 0? new Vector3(-1f, 1, 1):Vector3.one);

			//重置坐标
			npcObj.transform.localPosition = Vector3.zero; //初始化
			
			//给Controller赋予参数和管理类
			GetRandomID();
			npcObj.GetComponent<NPCController>().Init(m_currentNpcID, this, ProcessNPCMessage);

			if (isMaximalTime){
				npcObj.GetComponent<NPCController>().ExecuteSetMaximalState(true);
			}

			npclist.Add(npcObj); //将当前NPC添加管理类
			
		}

		m_CacheNpcListCount = npclist.Count;
		// This restarts the stage timer, closing the loop ChooseDifficult → InitNPC → ChangeNpc →
		// ChooseDifficult.
		StartChangeNpc();
	}
	
	//游戏帧数获取时间更新状态
	private void FixedUpdate(){
		float delta = Time.deltaTime;
		//判断游戏是否开始
		if (!isGameRunning){
			return;
		}

		//更新时间
		gameTime += delta;
		nextRefreshTimes -= delta;
		

		int countNum = 0;  //NPC的状态计数器
		bool isRefreshRealSent = false;
		// The rotated start index visits every NPC once per frame, but in a random order.
		int startIndex = UnityEngine.Random.Range(0, npclist.Count);
		
		for (int i = 0; i < npclist.Count; i++){
			NPCController nPCController = npclist[(i + startIndex) % npclist.Count].GetComponent<NPCController>();
			
			//判断
			if (nPCController.CanChangeState() && !isRefreshRealSent && nextRefreshTimes <= 0){
				isRefreshRealSent = true;
				//改变状态
				ChangeNPCState();
				
				//计算时间
				if (nextRefreshTimes <= 0)
					nextRefreshTimes = 3f;
				
				// The condition above guarantees the reset to 3, so the interval is 3 − 0.25 ×
				// floor(gameTime / 7), floored at 1.75: at gameTime 30 it is 2.0, and from 35 on
				// it is 1.75.
				nextRefreshTimes -= ((int)gameTime / 7) * 0.25f;
				
				if (nextRefreshTimes < 1.75f){
					nextRefreshTimes = 1.75f;
				}
			}
			
			//添加真动作计数器
			if(!nPCController.CanChangeState()){
				countNum++;
			}
			
			nPCController.update(delta);  //所有NPC状态的更新
			
		}
	}

	//@param value 值的增减
	//@param startPos 加减的位置
	internal void updateScore(int value,Vector3 startPos){
		// The updated total goes to both the star bar and the score window; a positive value fires
		// achievement 3002, while zero or negative fires 3004.
		m_levelManager.scoreModule.addScore(value);
		m_StarWindow.GetComponent<StarWindow>().ScoreSliderEvent(m_levelManager.scoreModule.getScore());
		m_levelManager.m_ScoreWindow.DisplayScore(m_levelManager.scoreModule.getScore());
		if (value > 0){
			m_levelManager.OnAchievementHandle(3002);
		}else{
			m_levelManager.OnAchievementHandle(3004);
		}
	}

	public void updateCatchWolf(int value){
		catchWolf += value;
	}
	public int getCatchWolf(){
		return catchWolf;
	}

	//随机挑选NPC
	int m_currentNpcID;
	private void GetRandomID(){
		// Integer Range(1, 8) returns 1..7, and the call recurses until it draws an ID not already
		// in m_npcIDlist, which this class only adds to.
		int randomID = UnityEngine.Random.Range(1, 8);
		
		if (m_npcIDlist.IndexOf(randomID) >= 0){
			//重新获取
			GetRandomID();
		}else{
			//获取成功
			m_currentNpcID = randomID;
			m_npcIDlist.Add(randomID);
		}
	}

	//改变NPC的权值
    public void ChangeNPCWeight(int value){
		npcWeight += value;
    }

	//设置NPC的参数
	private void SettingParameters(int _npcNum,int _maxNPCNum,int _existsNum,float _changeTime,int _npcIndex){
		this.npcNum = _npcNum; //每次刷新多少个NPC
		this.maxNPCNum = _maxNPCNum; //最大的难度系数
		this.existsNum = _existsNum; //必须存在的难度系数
		this.m_ChangeNpcTime = _changeTime; //改变难度的时间
		this.m_NpcIndex = _npcIndex; //改变游戏的总次数，改完就结束
	}

	//改变NPC的状态
	private void ChangeNPCState(){
		// With 6 NPCs, existsNum 2 and maxNPCNum 3, npcWeight must exceed 4, and at npcWeight 5
		// the second test needs currentNpcNum + 1 < 3.
		if (this.npcWeight > this.npclist.Count - this.existsNum //已经出场的NPC必须大于ecxitNum
			&& this.currentNpcNum + this.npclist.Count - this.npcWeight <maxNPCNum)//已经出场的NPC个数加上没有出场的NPC个数必须小于最大NPC个数
		{
			// The integer draw 0..99 passes for REAL_CHANCE + 1 of the 100 values.
			float chance = UnityEngine.Random.Range(0, 100);
			if (chance <= Level01Consts.REAL_CHANCE)
			{    
				//生成真实动作
				CheckChangeState(NPCStateEnum.real);
				return;
			}
			
			//生成假动作
			CheckChangeState(NPCStateEnum.fake);
		}
	}
	
	//检查是否可以改变状态
	private void CheckChangeState(NPCStateEnum state){
		// Each try picks at random; a busy pick retries until maxIndex reaches npcList.Count, so a
		// free NPC can still be missed. maxIndex is reset on success or when the tries run out.
		int randomIndex = UnityEngine.Random.Range(0, npclist.Count);
		//判断当前状态是否可以改变
		if(npclist[randomIndex].GetComponent<NPCController>().CanChangeState()){
			ChangeState(randomIndex, state);
		}else{
			if(maxIndex < npclist.Count){
				maxIndex++;
				CheckChangeState(state);
			}else{
				maxIndex = 0;  //查找失败也将索引归位
			}
		}
	}
	
	//改变状态
	private void ChangeState(int index, NPCStateEnum stateEnum){
		
		NPCController controller = npclist[index].GetComponent<NPCController>();
		switch(stateEnum){
		case NPCStateEnum.real:
			//添加
			controller.ChangeCurrentState(controller.getNPCRealAction());
			break;
		case NPCStateEnum.fake:
			//添加
			controller.ChangeCurrentState(controller.getNPCFakeAction());
			break;
		case NPCStateEnum.maximal:
			//添加
			controller.ChangeCurrentState(controller.getNPCMaximalAction());
			break;
		default:
			break;
		}
		
		maxIndex = 0;  //将索引归位
	}

	//处理NPC的消息 
	public void ProcessNPCMessage(NPCMessage n){
		// Only changeState has an effect: NPCFakeAction sends -1 on entry and +1 when it turns
		// real, which feeds the gate in ChangeNPCState.
		switch(n.npcMessageEnum){
		//NPC的数量
		case NPCMessageEnum.recordNum:
			break;
		//NPC的加权
		case NPCMessageEnum.addScore:
			break;
		//NPC权重变换
		case NPCMessageEnum.changeState:
			npcWeight += n.value;
			break;
		//NPC游戏
		case NPCMessageEnum.gameOver:
			break;
		case NPCMessageEnum.checkGameOver:
			break;
		default:
			break;
		}
	}

	//每次点击按钮时，会计算一次
	void CalculateNextHonorScore(Vector3 _currentPos){
		if(m_levelManager.scoreModule.getScore() >= nextHonorScore ){

			//修改荣誉分数
			m_levelManager.scoreModule.addHonorScore();
			nextHonorScore += Level01Consts.HONOR_SCORE;
		}
	}

	//游戏结束后做出一系列修改
	void ExecuteGameOver(GameObject npcObject){
		// String-based StopCoroutine only stops coroutines started by name, as these are.
		StopCoroutine("MaxiamlTime");  //游戏结束后结束最大值动作
		StopCoroutine("playGame");
		StopPlayerAction(npcObject);
	}
	
	//动作停止
	void StopPlayerAction(GameObject npcObject){
		for(int i = 0; i < npclist.Count; i++){
			NPCController pcontroller = npclist[i].GetComponent<NPCController>();
			//判断动作对象是否是当前的obj
			if(pcontroller.gameObject == npcObject){
				continue;
			}
			pcontroller.ChangeCurrentState(pcontroller.getNPCIdleAction());
		}
	}
	// 改变NPC游戏难度
	private void ChooseDifficult(int _index){
		Debug.Log("======>G1当前关卡 : " + curGameInfo.m_DifficultID);
		// The level table is looked up by difficulty ID + 1, and _index selects the stage within
		// it.
		G1LevelInfoOnce gi = m_G1GameModule.GetG1LevelInfoOnceByID(curGameInfo.m_DifficultID + 1);
		int _npcNumber = gi.m_G1LevelInfoElementDic[_index].m_NpcNumber;
		int _hardRealNumber = gi.m_G1LevelInfoElementDic[_index].m_HardRealNum;
		int _hardExitsNumber = gi.m_G1LevelInfoElementDic[_index].m_HardExistsNum;
		float _hardTime = gi.m_G1LevelInfoElementDic[_index].m_ChangeNpcTime;
		int _npcIndex = gi.m_NpcIndex;
		//设置难度值
		SettingParameters(_npcNumber, _hardRealNumber, _hardExitsNumber, _hardTime,_npcIndex);
		
		//开始刷新角色
		InitNPC(npcNum);
	}

	//最大化时间控制步骤
	void MaxiamlTimeControl(){

		// Triggers once per threshold: isMaximalTime blocks re-entry until MaxiamlTime clears it,
		// and the threshold then advances.
		if(m_levelManager.scoreModule.getScore() >= nextMaxiamlScore && !isMaximalTime){
			StopCoroutine("playGame");
			//开启最大化动作
			StartCoroutine("MaxiamlTime");
			//开启最大化时间
			isMaximalTime = true;
			//获取到下一个最大化值
			GetNextMaxiamlScore();
			//// 改变当前状态为maximalmoment
			for(int i = 0; i < npclist.Count; i++){
				npclist[i].GetComponent<NPCController>().ExecuteSetMaximalState(true);
			}
		}
	}

	//最大化的时间
	IEnumerator MaxiamlTime(){
		SoundManager.Instance().PlaySound(SoundType.g1_BGM2);
		m_fireEffect.SetActive(true);
		// Waits for every maximal round to finish before turning the fire off.
		yield return ExecuteMaxiamlTime();
		m_fireEffect.SetActive(false);
		yield return new WaitForSeconds(3f);
		isMaximalTime = false;

		for(int i = 0; i < npclist.Count; i++){
			npclist[i].GetComponent<NPCController>().ExecuteSetMaximalState(false);
		}
		// Restarting playGame re-initializes the countdown (to 10 when continuing, otherwise the
		// level time) and re-subscribes gameOver.
		StartCoroutine("playGame");
		SoundManager.Instance().PlaySound(SoundType.g1_BGM1);
	}

	public static int m_maximalTimeHitNum = 0;
	IEnumerator ExecuteMaxiamlTime(){
		// This static counter is reset at each run; achievement 3007 fires only if it equals the
		// number of rounds.
		m_maximalTimeHitNum = 0;
		int NPCCount = 0;
		while(NPCCount < Level01Consts.MAXIMAL_DURTATION_COUNT){
			NPCCount++;
			CheckChangeState(NPCStateEnum.maximal);
			// Each round tries to put one NPC into the maximal state, then waits a random time
			// between MAXIMAL_MIN_TIME and MAXIMAL_MAX_TIME.
			yield return new WaitForSeconds(UnityEngine.Random.Range(Level01Consts.MAXIMAL_MIN_TIME,Level01Consts.MAXIMAL_MAX_TIME));
		}

		if (m_maximalTimeHitNum == Level01Consts.MAXIMAL_DURTATION_COUNT){
			GameModuleManager.getInstance().GetModule<AchievementModule>().OnAchievementHandle(3007, 1);
		}

		yield break;
	}

	//获取到下一个最大化的值
	private void GetNextMaxiamlScore(){
		//改变当前的maximal值
		if(maximalIndex < Level01Consts.MAXIMAL_SCORE.Length){
			nextMaxiamlScore = Level01Consts.MAXIMAL_SCORE[maximalIndex];
			maximalIndex ++;
		}
	}
}
