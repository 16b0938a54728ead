/*
 * Moves a pooled bullet in a straight line each frame and hands it back to the object pool when it
 * leaves the view or is removed directly. InitManger resets it on each reuse.
 */
using UnityEngine;
namespace DropGame{
	public class BullectItem : MonoBehaviour {
		
		private Coroutine m_coroutine = null;
		private float m_speed;
		private Vector3 m_dir;
		/// <summary>
		/// Guard so the bullet goes back to the pool at most once per use, even if leaving the view
		/// and an explicit DestroyThis both happen; InitManger clears it.
		/// </summary>
		private bool m_isRunDestroyThis = false ;
		public void InitManger(float speed,Vector3 dir){
			m_isRunDestroyThis = false;
			this.m_speed = speed;
			this.m_dir = dir;

		}

		
		//超出屏幕 销毁自己
		void OnBecameInvisible() {
			DestroyThis();
		}
		
		
		void Update(){
			
			// The step scales with Time.deltaTime, so m_speed is in units per second along m_dir.
			transform.position += m_dir* m_speed*Time.deltaTime;
			
		}
		
		//销毁自己通知当前行星 减少当前子弹数
		public void DestroyThis(){
			if (m_isRunDestroyThis)
			{
				return;
			}
			m_isRunDestroyThis = true;
			if (m_coroutine != null){
				StopCoroutine(m_coroutine);
				m_coroutine =null;
			}
			
			G2_PoolClass.Instance.AddToObjPool(this.gameObject,ObjType.bullet);
		}
	}
}
