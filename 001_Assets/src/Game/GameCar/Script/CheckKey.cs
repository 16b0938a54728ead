/*
 * Checks the player's arrow presses against the key sequence shown by ForKeyShow and turns the
 * results into events, scoring and combo timing. Buttons pass 0, 1 or 2 to PressButtonDown, which
 * does nothing until ChangeIsCheck enables touch. ForCheck advances checkIndex on a match; a miss
 * resets the group, deducts score and raises ErrorEvent. On the Update after a group completes,
 * ForCheckAction scores it and raises the success and round events, and every third group ends the
 * round and requests a new car. Update also runs the combo timer, which clears the combo once
 * batterTime seconds pass without a reset.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

//武器检测
namespace CarName
{
	/// <summary>
	/// Check key.
	/// </summary>
	public class CheckKey : MonoBehaviour
	{
		private static  CheckKey instance; 

		public static CheckKey Instance
		{
			get { return instance; }
			set { instance = value; }
		}

		/// <summary>
		/// Zero-based index into ForKeyShow.intValues for the key expected next. Key icon names are
		/// one-based, so index 0 is Key1.
		/// </summary>
		[HideInInspector]
		public int checkIndex;//当前应该按下的按钮

        /// <summary>
        /// 按键数，之前的
        /// </summary>
        private int keyPressNum;
        /// <summary>
        /// 每组中按对的数量
        /// </summary>
		[HideInInspector]//匹配正确的钥匙数
		public int keyTruePressNum;
		[HideInInspector]
		public bool IsPressTrue;//是否按下了正确的钥匙
		
		public Button m_upButton;//Up按键
		public Button m_leftButton;//Left按键
		public Button m_rightButton;//Right按键

		[HideInInspector]
		public bool isSuccess;//武器是否射击

		
		private float time = 0;

		[HideInInspector]
		public float nowTime;//当前计时时间

		[HideInInspector]
		public bool isBatterState;//是否连击
		[HideInInspector]
		public int batterNum;//连击数

		[HideInInspector]
		public bool isControl;//是否按键成功
		[HideInInspector]
		public bool isOverRound;//保证每组只剩下最后一题经过倒计时而不是立刻刷车
		[HideInInspector]
		public bool isBigSkillRound;//是否开始大招

		[HideInInspector]
		public bool isChangeIdel;//是否停止怠速动画
		
		/// <summary>
		/// False only between a group completing in ForCheck and the next ForCheckAction, which
		/// handles the completion once and sets it back.
		/// </summary>
		bool isCheck = true;
		[HideInInspector]
		public bool isOverGroup;
        
        /// <summary>
        /// With the default of 2, isControl drops after 1 s and the combo resets after 2 s.
        /// </summary>
        public float batterTime = 2;

        /// <summary>
        /// 此变量用来约束轮次
        /// </summary>
        private int roundNum = 1;
		
		public GameObject myButton;

		//驾驶攻击cd动画
		Image batterCD;
		
		G4GameCountDown countDownTime;

        public bool isQuanHuang;//hp满了级个使暴击可用

        bool m_IsCanCheckTouch=false;

		#region 事件相关
        public GameObject lockPanel;

		public delegate void MyDelegate();//创建一个委托。
        public delegate void ReferNumDelegate(int param);
		//玩家操作失误
		public event MyDelegate ErrorEvent;//声明一个事件ErrorEvent
		//玩家操作成功
		public event MyDelegate SuccessEvent;
		//玩家操作失败
		public event MyDelegate MissingEvent;
		//创建车
		public event MyDelegate CreateCarEvent;
		//移除车
		public event MyDelegate DeleateCarEvemt;

		//下一连击动画
		public event MyDelegate nextBatterAnimation;
		//回合事件
        public event ReferNumDelegate NextRoundEvent;
		//车来回抖动
		public event MyDelegate carSharkEvent;

        #endregion

        public CarGameManager m_CarGameManager;

		void Awake()
		{
			instance = this;
		}
		
		void Start()
		{
			countDownTime = FindObjectOfType<G4GameCountDown> ();

			m_upButton.onClick.RemoveAllListeners();
			m_leftButton.onClick.RemoveAllListeners();
			m_rightButton.onClick.RemoveAllListeners();
            // Key codes are 0 for up, 1 for left and 2 for right, matched against
            // ForKeyShow.intValues.
            m_upButton.onClick.AddListener(ClickUpKey);//UP按钮
            m_leftButton.onClick.AddListener(ClickLeftKey);//left按钮
            m_rightButton.onClick.AddListener(ClickRightKey);//right按钮
		}
		
		public void Init()
		{
			OnCreateCarEvent(0);
			myButton.SetActive(true);
		}
		

        void Update()
        {
            ForCheckAction();

            // The combo timer runs only after a press that matched, and not while a round-end wait
            // is in progress.
            if (IsPressTrue && isChangeIdel && !isOverRound)
            {
                BatterTime();
            }
        }

		private void BatterTime()
		{
			time += Time.deltaTime;
			nowTime = time / batterTime;
			batterCD.fillAmount = nowTime;

			// Example with batterTime 2: at time 1.2, nowTime is 0.6, so isControl is cleared.
			// Past time 2, nowTime exceeds 1, and the group and combo reset with ErrorEvent.
			if(nowTime > 0.5f)
				isControl = false;
			

			if(nowTime > 1)
			{
				isBatterState = false;
				isChangeIdel = false;
				batterNum = 0;
				time = 0;
				batterCD.fillAmount = 0;
				checkIndex = 0;
				keyTruePressNum = 0;
				OnErrorEvent();
			}
            
        }
		
		/// <summary>
		/// 开始检测动作
		/// </summary>
		private void ForCheckAction()
		{

			// The round counter runs 1, 2, 3. The completions that take it from 1 to 2 and from 2
			// to 3 are normal; the third resets it to 1 and marks the round over, so a new car is
			// requested.
			if(!isCheck)
			{
				if(roundNum<3)
				{
					isOverRound = false;
					isBigSkillRound = false;
                    roundNum = roundNum + 1;
				}
				else
				{
					roundNum =1;
					isOverRound = true;
					isBigSkillRound = true;
				}

                OnSuccessEvent();
                OnNextRoundEvent(roundNum);
                lockPanel.SetActive(true);

				ScoreManager.Instance.CalculateScore(ForKeyShow.Instance.carDamageNum,isBatterState);
                StartCoroutine(IsSuccess());

				if(isBatterState)
				{
					isQuanHuang = true;
				}
				else
				{
					isQuanHuang = false;
				}

				isCheck = true;

			}
		}
		IEnumerator WaitBigSkill()
		{
			float waitTime;
			// A finish in combo waits 0.8 s before the round-end flags clear; otherwise they clear
			// at once.
			if(!isBatterState)
			{
				waitTime = 0;
			}
            else
			{
            	waitTime = 0.8f;
			}
            yield return new WaitForSeconds(waitTime);
			isOverRound = false;
			isBigSkillRound = false;
			isSuccess = true;
			batterNum = 0;
            
		}
		public void GameboolChange()
		{
			IsPressTrue = false;
			isControl = false;
		}
		/// <summary>
		/// 检测是否等待时间，计算出是否可以创建武器
		/// </summary>
		/// <returns>The success.</returns>
		private IEnumerator IsSuccess()
		{
			//创建下一组车之前的准备（加减分数等）
            if(isOverRound)
            {
				GameboolChange();
                yield return new WaitForSeconds(0.3f);
                yield return WaitBigSkill();
                // At a round end the new car is requested 0.3 s plus the WaitBigSkill delay after
                // completion: 0.3 s without a combo and 1.1 s with one. RefreshCar then adds its
                // own 0.5 s.
                OnCreateCarEvent(0.5f);
            }
            else
            {
                yield return new WaitForSeconds(0.2f);
                isSuccess = true;
            }
        }
        

		//UP按键
		private void ClickUpKey()
		{
			PressButtonDown(0);
		}

		//Left按钮
		private void ClickLeftKey()
		{
            PressButtonDown(1);
		}

		//Right
		private void ClickRightKey()
		{
            PressButtonDown(2);
		}

		private void PressButtonDown(int keyTar)
		{
			// Presses before ChangeIsCheck runs are dropped without changing any state.
			if(!m_IsCanCheckTouch)
			{

				return;
			}
			
			isControl = true;
			isChangeIdel = true;//点击怠速动画停止播放
			IsPressTrue = ForCheck(keyTar);
			// nowTime below 1 means the timer has not expired. A combo starts on the second
			// consecutive match, when batterNum reaches 2, and each later match restarts the
			// timer.
			if(nowTime < 1 && IsPressTrue)//计算是否可以加连击
			{
				if(batterNum > 1)
				{
					isBatterState = true;
					time = 0;
				}
            }
        }

        public void ChangeIsCheck()
        {
            m_IsCanCheckTouch = true;
        }

		private bool ForCheck(int keyTar)
		{
            OnNextRoundEvent(roundNum);
			if(keyTar == ForKeyShow.Instance.intValues[checkIndex])
			{
				keyTruePressNum ++;
				batterNum ++;
				// rangeLength is the group size: with 4 keys, the fourth match clears isCheck so
				// ForCheckAction completes the group on the next Update.
				if(keyTruePressNum == ForKeyShow.Instance.rangeLength)
				{
					
					isCheck = false;
					isOverGroup = false;
					keyTruePressNum = 0;
				}
				else
				{
					
					isCheck = true;
					isOverGroup = true;
					isSuccess = false;
					
				}

				Image changeImage= ForKeyShow.Instance.keyDic["Key"+(checkIndex+1).ToString()];
				SetSuccessImage(changeImage);
				
				// Marks a next key only when one exists. With 4 keys and checkIndex 2, 4 < 5, so
				// Key4 gets the cooldown overlay; at checkIndex 3, 5 < 5 fails.
				if(checkIndex + 2 < ForKeyShow.Instance.keyDic.Count + 1)
				{

					Image cdImage= ForKeyShow.Instance.keyDic["Key"+(checkIndex+2).ToString()];
					SetCdImage(cdImage);
				}
				
				ForKeyShow.Instance.keyDic["Key"+(checkIndex+1).ToString()].GetComponent<AllKeyEvent>().isPreesedTrue = true;
				checkIndex++;
				
				if(isBatterState)
				{
					OnNextBatterAnimation();
				}

				OnCarSharkEvent();
                
				return true;
			}
			else
			{
				// A wrong key resets the group to its first key and ends any combo before the
				// level's penalty is deducted.
				checkIndex = 0;
				keyTruePressNum = 0;
				batterNum = 0;
				OnErrorEvent();
				isBatterState = false;
                
				time = 0;
                ScoreManager.Instance.Subtraction(m_CarGameManager.gameLevelInfo.m_DeductionScore);
                return false;

			}
			
		}

		public void SetSuccessImage(Image image)
		{
			// Swaps an unpressed WZ_ arrow sprite for its pressed S_ sprite;
			// AllKeyEvent.SetStartImage swaps it back on error.
			switch(image.sprite.name)
			{
			case "WZ_jiantou_up":
				image.sprite = DynamicResources.Load<Sprite>(
					new DynamicData(GameType.Game_03, DataTpye.Sprite, "S_jiantou_up"));
				break;
			case "WZ_jiantou_left":
				image.sprite = DynamicResources.Load<Sprite>(
					new DynamicData(GameType.Game_03, DataTpye.Sprite, "S_jiantou_left"));
				break;
			case "WZ_jiantou_right":
				image.sprite = DynamicResources.Load<Sprite>(
					new DynamicData(GameType.Game_03, DataTpye.Sprite, "S_jiantou_right"));
				break;
			default:
				break;
			}
		}

		public void SetCdImage(Image image)
		{
			// Gives the key's child overlay the same arrow sprite and makes it batterCD, whose
			// fill the combo timer drives. Other sprite names leave batterCD unchanged.
			switch(image.sprite.name)
			{
			case "WZ_jiantou_up":
				image.transform.GetChild(0).GetComponent<Image>().sprite = DynamicResources.Load<Sprite>(
					new DynamicData(GameType.Game_03, DataTpye.Sprite, "WZ_jiantou_up"));
				batterCD = image.transform.GetChild(0).GetComponent<Image>();
				break;
			case "WZ_jiantou_left":
				image.transform.GetChild(0).GetComponent<Image>().sprite = DynamicResources.Load<Sprite>(
					new DynamicData(GameType.Game_03, DataTpye.Sprite, "WZ_jiantou_left"));
				batterCD = image.transform.GetChild(0).GetComponent<Image>();
				break;
			case "WZ_jiantou_right":
				image.transform.GetChild(0).GetComponent<Image>().sprite = DynamicResources.Load<Sprite>(
					new DynamicData(GameType.Game_03, DataTpye.Sprite, "WZ_jiantou_right"));
				batterCD = image.transform.GetChild(0).GetComponent<Image>();
				break;
			default:
				break;
			}
		}

        #region 事件触发函数
		private void OnErrorEvent()
		{
			if(ErrorEvent != null)
			{
				ErrorEvent();
			}
		}
		
		private void OnSuccessEvent()
		{
			if(SuccessEvent != null)
			{
				SuccessEvent();
			}
		}
		
		private void OnMissingEvent()
		{
			if(MissingEvent != null)
			{
				MissingEvent();
			}
		}


        public void OnNextRoundEvent(int _roundNum)
        {
            if (NextRoundEvent != null)
            {
                NextRoundEvent(_roundNum);
            }
        }
		
		public void OnCreateCarEvent(float _time)
		{
			if(CreateCarEvent != null)
			{
				CreateCarEvent();
			}
		}
		
		public void OnDeleateCarEvent()
		{
			if(DeleateCarEvemt != null)
			{
				DeleateCarEvemt();
			}
		}

		public void OnNextBatterAnimation()
		{
			if(nextBatterAnimation != null)
			{
				nextBatterAnimation();
			}
		}

		//车来回抖动
		public void OnCarSharkEvent()
		{
			if(carSharkEvent != null)
			{
				carSharkEvent();
			}
		}
        #endregion
    }
}
