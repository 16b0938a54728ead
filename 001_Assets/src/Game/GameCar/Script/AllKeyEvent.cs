/*
 * Drives one arrow key icon in the key row, reacting to row events from ForKeyShow and press
 * results from CheckKey. The handlers reset the first child's fill overlay to 0. A miss instead
 * hides that overlay and shows an error sprite. CheckKey marks correctly pressed keys through
 * isPreesedTrue, so a success event pulses only those keys, while an error clears the mark and
 * restores the unpressed sprite.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

namespace CarName 
{	public class AllKeyEvent : MonoBehaviour
	{
		public bool isPreesedTrue;

		Sprite keyError;

		void Awake()
		{
			keyError = DynamicResources.Load<Sprite>(
				new DynamicData(GameType.Game_03, DataTpye.Sprite, "keyError"));
		}
		
		void Start()
		{
			ForKeyShow.Instance.EventLose += ForLoseAction;
			ForKeyShow.Instance.EventComing += ForComingAction;
			
			CheckKey.Instance.ErrorEvent += ForErrorAction;
			CheckKey.Instance.MissingEvent += ForMissAction;
			CheckKey.Instance.SuccessEvent += ForSuccessAction;
			transform.GetChild(0).GetComponent<Image>().gameObject.SetActive(true);
		}
		
		private void ForLoseAction()
		{
			gameObject.SetActive(false);
			// Scale is reset because deactivating the object stops a running pulse coroutine,
			// which could leave the icon at up to 1.5.
			transform.localScale = new Vector3(1,1,1);
			transform.GetChild(0).GetComponent<Image>().fillAmount = 0;
		}
		
		private void ForComingAction()
		{
			GetComponent<Image>().color = Color.white;
			transform.localScale = new Vector3(1,1,1);
			transform.GetChild(0).GetComponent<Image>().fillAmount = 0;
		}
		
		private void ForErrorAction()
		{
			GetComponent<Image>().color = Color.white;
			isPreesedTrue = false;
			SetStartImage(GetComponent<Image>());
			transform.GetChild(0).GetComponent<Image>().fillAmount = 0;
		}
		
		private void ForSuccessAction()
		{
			GetComponent<Image>().color = Color.white;
			if(isPreesedTrue)
			{
				ChangeScale();
			}
			
			transform.GetChild(0).GetComponent<Image>().fillAmount = 0;
		}
		
		private void ForMissAction()
		{
			GetComponent<Image>().color = Color.white;
			GetComponent<Image>().sprite = keyError;
			transform.GetChild(0).GetComponent<Image>().gameObject.SetActive(false);
		}
		
		public void SetStartImage(Image image)
		{
			// Reverses CheckKey.SetSuccessImage: a pressed S_ sprite goes back to its WZ_ sprite,
			// and any other name is left as it is.
			switch(image.sprite.name)
			{
			case "S_jiantou_up":
				image.sprite = DynamicResources.Load<Sprite>(
					new DynamicData(GameType.Game_03, DataTpye.Sprite, "WZ_jiantou_up"));
				break;
			case "S_jiantou_right":
				image.sprite = DynamicResources.Load<Sprite>(
					new DynamicData(GameType.Game_03, DataTpye.Sprite, "WZ_jiantou_right"));
				break;
			case "S_jiantou_left":
				image.sprite = DynamicResources.Load<Sprite>(
					new DynamicData(GameType.Game_03, DataTpye.Sprite, "WZ_jiantou_left"));
				break;
			default:
				break;
			}
		}

        public void ChangeScale()
        {
            // Stopping first keeps two pulses from fighting over the scale. The start is skipped
            // on an inactive object because Unity cannot run coroutines there.
            StopCoroutine("ScaleController");
            
            if (gameObject.activeSelf)
            {
                StartCoroutine("ScaleController");
            }
        }
        
        IEnumerator ScaleController()
        {
            Vector3 startScale = GetComponent<RectTransform>().localScale;

            yield return ChangeScale(startScale, new Vector3(1.5f, 1.5f, 1.5f), 0.1f);

            startScale = GetComponent<RectTransform>().localScale;

            yield return ChangeScale(startScale, Vector3.one, 0.1f);
        }
		
        IEnumerator ChangeScale(Vector3 startScale, Vector3 targetScale, float rate)
        {
            float currentTime = 0;
	
            // Slerp clamps t to 1, so once currentTime reaches rate the scale equals targetScale
            // exactly and the loop ends. At about 60 fps, 0.1 s is roughly six frames per half of
            // the pulse.
            while (true)
            {
                currentTime += Time.deltaTime;
                GetComponent<RectTransform>().localScale = Vector3.Slerp(startScale, targetScale, currentTime / rate);
                if (GetComponent<RectTransform>().localScale == targetScale)
                {
                    yield break;
                }
                yield return null;
            }
        }
	}
}
