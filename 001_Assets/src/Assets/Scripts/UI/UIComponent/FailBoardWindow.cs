/*
 * Shows the level-failed panel. Init reports a fail event named after the active scene and
 * attaches the panel to the CanvasTarget canvas. It then shows the current level text from
 * GameLevelModule and wires Back, which loads the main scene, and Restart, which reloads the
 * active scene. OnDestroy removes both listeners.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class FailBoardWindow : MonoBehaviour
{
	public Button m_backButton;
	public Button m_restartButton;
    public Text Info;
	public void Init()
	{
		Dictionary<string, System.Object> parms = new Dictionary<string, System.Object>() {{"GameFail_"+SceneManager.GetActiveScene().name, 1}};
        TakingDataManage.OnEvent("GameFail_" + SceneManager.GetActiveScene().name, parms);
		// Reparenting alone keeps the old local offset and scale, so the next two lines reset them
		// to centre the panel at unit scale.
		transform.SetParent(FindObjectOfType<CanvasTarget>().transform);
		GetComponent<RectTransform>().localPosition = Vector3.zero;
        GetComponent<RectTransform>().localScale = Vector3.one;

        Info.text = GameModuleManager.getInstance().GetModule<GameLevelModule>().getCurrentLevelInfo();

        m_backButton.onClick.AddListener(OnBackButtonClick);
		m_restartButton.onClick.AddListener(OnRestartButtonClick);
	}

	private void OnBackButtonClick()
	{
        SceneManager.LoadScene("main");
    }

	private void OnRestartButtonClick()
	{
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        
    }

    private void OnDestroy()
    {
        m_backButton.onClick.RemoveListener(OnBackButtonClick);
        m_restartButton.onClick.RemoveListener(OnRestartButtonClick);
    }
}
