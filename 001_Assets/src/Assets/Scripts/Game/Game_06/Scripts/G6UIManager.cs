/*
 * Drives the game's on-screen UI. InitUI reads the current level info from the game manager, sets
 * up the settings, score and star windows, shows the starting score, target, level and countdown,
 * and then subscribes four handlers to manager events. LeaveUI removes those same handlers, so the
 * two calls must be paired. InitNowGarbage shows the current garbage image and name and tags the
 * image's G6Grid with its type. The other handlers move the image back or zoom it.
 */
using UnityEngine;
using UnityEngine.UI;

public class G6UIManager : MonoBehaviour
{
    [SerializeField]
    G6GameManager m_G6GameManager;
    [SerializeField]
    G6contrallerManager m_G6contrallerManager;

    public ImageWave m_ImageWave;

    public G4GameCountDown m_G4GameCountDown;

    public GameScoreWindow m_GameScoreWindow;

    public GameObject m_ScoreBoardWindow;

    public GameObject m_GarbageParent;

    public GameObject m_GameSettingWindow;

    public GameObject m_ScoreWindow;

    public GameObject m_StarWindow;

    public GameObject m_GarbageImage;

    public Text m_GarbageName;

    public int m_TotleScore;

    public void InitUI()
    {
        // m_GameLevelInfo must already be filled before InitUI runs.
        m_TotleScore = m_G6GameManager.m_GameLevelInfo.m_TotalScore;

        var _setWindow =  m_GameSettingWindow.GetComponent<SetWindow>();
        _setWindow.Init(0, 0);
        var _gameScoreWindow =  m_ScoreWindow.GetComponent<GameScoreWindow>();
        _gameScoreWindow.Init();
        var _starWindow =  m_StarWindow.GetComponent<StarWindow>();
       var _list = m_G6GameManager.m_GameLevelInfo.m_DifficultScoreList;
       var _areaId =  m_G6GameManager.m_GameLevelInfo.m_AreaID;
       var _levelId =  m_G6GameManager.m_GameLevelInfo.m_LevelID;
        _starWindow.InitStarWindow(m_TotleScore,_list, _areaId, _levelId);
        InitLevel();

        // Each InitUI without a matching LeaveUI adds another copy of every handler, so each event
        // would then call them twice.
        m_G6GameManager.m_SetGarbage += InitNowGarbage;
        m_G6contrallerManager.m_ImageBack += ImageBack;
        m_G6contrallerManager.m_ImageZoomUp += ImageZoomUp;
        m_G6contrallerManager.m_ImageZoomOut += ImageZoomOut;
    }

    public void LeaveUI()
    {
        m_G6GameManager.m_SetGarbage -= InitNowGarbage;
        m_G6contrallerManager.m_ImageBack -= ImageBack;
        m_G6contrallerManager.m_ImageZoomUp -= ImageZoomUp;
        m_G6contrallerManager.m_ImageZoomOut -= ImageZoomOut;
    }

    public void InitNowGarbage(Garbage _garbage)
    {
        // Shown at half the texture size using integer division, so 201x100 gives (100, 50, 1).
        m_GarbageImage.transform.localScale = new Vector3(_garbage.m_Texture.width / 2, _garbage.m_Texture.height / 2, 1);
        m_GarbageImage.GetComponent<Renderer>().material.mainTexture = _garbage.m_Texture;
        m_GarbageName.text = _garbage.m_Name;
        m_GarbageImage.GetComponent<G6Grid>().SetGarbage(_garbage.m_Type);
    }

    public void InitLevel()
    {
        m_GameScoreWindow.DisplayScore(0);
        // The target shown is the first entry of the difficulty score list, so the list must not
        // be empty.
        m_GameScoreWindow.DisplayTarget(m_G6GameManager.m_GameLevelInfo.m_DifficultScoreList[0]);
        m_GameScoreWindow.DisplayLevel(m_G6GameManager.m_GameLevelInfo.m_DifficultID);
        
        m_G4GameCountDown.CountDownNum = m_G6GameManager.m_GameLevelInfo.m_LevelTime;
    }

    public void ImageBack(Vector3 _vector3)
    {
        m_GarbageImage.transform.localPosition = _vector3;
    }

    public void ImageZoomUp(Transform _tra)
    {
        // Each step multiplies x and y by 1.2 and sets z to 1, so 100 becomes 120.
        _tra.localScale = new Vector3(_tra.localScale.x * 1.2f, _tra.localScale.y * 1.2f, 1f);
    }

    public void ImageZoomOut(Transform _tra)
    {
        // Dividing by the same 1.2 undoes one zoom-up, up to float rounding, so 120 returns to
        // 100.
        _tra.localScale = new Vector3(_tra.localScale.x / 1.2f, _tra.localScale.y / 1.2f, 1f);
    }
}
