/*
 * Shows at most one pooled car at createPos. CheckKey's create event spawns one of Car0 to Car2
 * after 0.5 s if no car is present, the delete event returns it to CarPool, and destroying this
 * component clears the pool.
 */
using UnityEngine;
using System.Collections;

namespace CarName
{	public class RefreshCar : MonoBehaviour {

		public GameObject[] cars;//创建车的集合
		public Transform createPos;//创建车的初始位置

		//存放当前创建的车  
		private System.Collections.Generic.List<GameObject> carList = 
			new System.Collections.Generic.List<GameObject>();

		// Use this for initialization
		void Start()
		{
			CheckKey.Instance.CreateCarEvent += ChangeCar;
			CheckKey.Instance.DeleateCarEvemt += DeleteCar;
		}
		
		void Update()
		{
		}
		public void ChangeCar()
		{
			StartCoroutine(ChangeCarIE());
		}

		public void DeleteCar()
		{
			if (carList.Count > 0)
			{
				CarPool.GetInstance().RecycleObj(carList[0]);
				carList.Clear();
			}
		}
		
		IEnumerator  ChangeCarIE()
		{
			yield return new WaitForSeconds(0.5f);
			
			// Random.Range with ints excludes the upper bound, so num is 0, 1 or 2.
			int num = Random.Range(0,3);
			if (carList.Count == 0)
			{
				GameObject tempObj = CarPool.GetInstance().GetCarObject("Car" + num);
				tempObj.transform.SetParent(createPos);
				tempObj.transform.localScale = new Vector3(1, 1, 1);
				tempObj.transform.localPosition = new Vector3(-118, -276, 0);
				carList.Add(tempObj);
			}
		}

		

		void OnDestroy()
		{
			CarPool.GetInstance().CleanCarPool();
		}
	}
}
