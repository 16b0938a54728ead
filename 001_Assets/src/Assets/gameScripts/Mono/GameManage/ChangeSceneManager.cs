/*
 * Switches scenes in one coroutine. DynamicResources first sets up the level's resources; the
 * scene then loads in the background with activation held back. After a one-second wait, the scene
 * is allowed to activate.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class ChangeSceneManager : MonoBehaviour {
    /// <summary>
    /// 控制scene加载信息
    /// </summary>
    AsyncOperation m_async;
	public void ChangeScene(int levelID, string sceneName)
    {
        StartCoroutine(ExecuteLoadScene(levelID, sceneName));
    }
    IEnumerator ExecuteLoadScene(int levelID, string sceneName)
    {
        //场景切换资源加载
        yield return LoadDynamicResources(levelID);//LoadResources
        //进度
        yield return LoadScene(sceneName);//LoadScene
        yield return new WaitForSeconds(1);
        // The scene stays held until this line, so m_async must already have been set by
        // LoadScene.
        m_async.allowSceneActivation = true;
    }
    IEnumerator LoadScene(string sceneName)
    {
        m_async = SceneManager.LoadSceneAsync(sceneName);
        m_async.allowSceneActivation = false;//阻止自动切换场景
        yield return m_async.isDone;
    }
    IEnumerator LoadDynamicResources(int levelID)
    {
        DynamicResources.getInstance().ExecuteInitResources(levelID);
        yield return null;
    }
}
