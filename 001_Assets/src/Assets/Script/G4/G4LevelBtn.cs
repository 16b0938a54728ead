/*
 * Sets up one level-select button from difficulty, level and menu data, choosing which overlay
 * images show and whether clicks are handled. On click, an empty scene name opens the look-forward
 * window. Otherwise the choice is stored in GameLevelModule, the loading window is shown and the
 * scene changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class G4LevelBtn : MonoBehaviour
{

    public Image lockImg;
    public Image numImg;
    public Image maskImg;
    public Image noneImg;
    public Button button;

    private LevelMenuInfo m_levelMenuInfo;
    private DifficultInfo m_DifficultInfo;
    private GameLevelInfo m_GameLevelInfo;

    private GameLevelModule gameLevelModule;
    public LevelType m_LevelType;
    public void Init(DifficultInfo _difficultInfo, GameLevelInfo gameLevelInfo, LevelMenuInfo levelMenuInfo, LevelType _type)
    {
        m_LevelType = _type;
        gameLevelModule = GameModuleManager.getInstance().GetModule<GameLevelModule>();
        m_levelMenuInfo = levelMenuInfo;
        m_DifficultInfo = _difficultInfo;
        m_GameLevelInfo = gameLevelInfo;
        // This must run before GetLevelInfo below, so that the maxLevel comparison uses this
        // button's level.
        gameLevelModule.SetCurrentLevelInfo(m_levelMenuInfo.levelID);
        if (m_DifficultInfo != null)
        {
            // The comparison is strict. With maxLevel 3, difficulty 2 is playable but difficulty 3
            // shows the mask and the none image.
            if (gameLevelModule.GetLevelInfo().maxLevel> m_DifficultInfo.m_DifficultID)
            {
                lockImg.gameObject.SetActive(false);
                maskImg.gameObject.SetActive(false);
                noneImg.gameObject.SetActive(false);
                numImg.gameObject.SetActive(true);

                // The number sprite is picked by the difficulty id.
                numImg.sprite = Resources.Load<Sprite>("ui/Sprites/num/GY_number" + m_DifficultInfo.m_DifficultID);
                button.onClick.AddListener(OnButtonClick);
            }
            else
            {
                numImg.gameObject.SetActive(false);
                lockImg.gameObject.SetActive(false);
                maskImg.gameObject.SetActive(true);
                noneImg.gameObject.SetActive(true);
                button.onClick.RemoveListener(OnButtonClick);
            }
        }
        else
        {
            // A missing difficulty shows the lock image and leaves the button without a click
            // handler.
            numImg.gameObject.SetActive(false);
            lockImg.gameObject.SetActive(true);
            maskImg.gameObject.SetActive(true);
            noneImg.gameObject.SetActive(false);
            button.onClick.RemoveListener(OnButtonClick);
        }


    }

    public void OnButtonClick()
    {
        // An empty scene name marks a level that has no scene to load.
        if (m_levelMenuInfo.sceneName.Length == 0)
        {
            GameManager.GetManager().GetUIWindowManager().m_lookForwardWindow.ShowWindow();

            return;
        }

        // The selection is stored before the loading window and the scene change start.
        gameLevelModule.SetCurrentGameInfo(0,m_DifficultInfo,m_GameLevelInfo,m_levelMenuInfo.levelID, m_LevelType);
        GameManager.GetManager().GetUIWindowManager().DisplayWindow(UIName.LoadingWindow, null);
        GameManager.GetManager().getSceneManager().ChangeScene(m_levelMenuInfo.levelID, m_levelMenuInfo.sceneName);
    }

    private void ProcessNumber(int score)
    {
        for (; score > 0; score /= 10)
        {
            int num = score % 10;
        }
    }
}
