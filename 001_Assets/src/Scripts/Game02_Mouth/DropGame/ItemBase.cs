/*
 * Abstract MonoBehaviour base whose InitManager hook does nothing unless a subclass overrides it.
 */
using UnityEngine;

namespace BridaTor
{
	public abstract class ItemBase : MonoBehaviour 
	{


		public virtual void InitManager (object o)
		{

		}	

	}

}
