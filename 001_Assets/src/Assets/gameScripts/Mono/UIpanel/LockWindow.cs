/*
 * Shows the window by activating its game object on Lock and hides it on Unlock; the names passed
 * in are only logged.
 */
using UnityEngine;

public class LockWindow : MonoBehaviour {

	public LockWindow()
    {

    }

    public void Lock(string lockName)
    {
        LogWrapper.LogInfo("lockName" + lockName);
        this.gameObject.SetActive(true);
    }
    public void Unlock(string unLockName)
    {
        LogWrapper.LogInfo("unLockName" + unLockName);
        this.gameObject.SetActive(false);
    }
}
