/// <summary>
/// Declares callback delegate types and one enum. Every delegate returns void except
/// ReturnRecordTimeHandle, which returns a float. Each delegate takes either nothing or one
/// argument, such as an achievement record, a float, a second count, a hit count, a Unity object,
/// transform or vector, an NPC message, a garbage item or a level menu entry. ImageType is a plain
/// enum numbered from 0.
/// </summary>
public delegate void ClickItem(AchievementInfo currentInfo);
public delegate void AudioControllerHangle(float valume);
public delegate void G4GameHandler();
public delegate void CarGameHandler();
public delegate void ChangeStateHangle();
public delegate void SetWindowHangle(int second);
public delegate void GamePause();
public delegate void GameContinue();
public delegate void ContinueG7GameEvent();
public delegate void OnCallBackHandle();
public delegate void ContinueDropGameEvent();
public delegate void OnHitHangle(int hitnum);
public delegate void ClickButton(object o);
public delegate float ReturnRecordTimeHandle();
public delegate void ImageWave(UnityEngine.GameObject _obj);
public delegate void ImageZoomUp(UnityEngine.Transform _tar);
public delegate void ImageZoomOut(UnityEngine.Transform _tar);
public delegate void ImageBack(UnityEngine.Vector3 _vector3);
public delegate void NPCMessageHandle(NPCMessage message);
public delegate void SetGarbage(Garbage _garbage);
public delegate void ClickSleteLevelItem(LevelMenuInfo levelMenuInfo);

public enum ImageType
{
    GarbageBox,
    GarbageImage,
    GarbagePos,
    GarbageButton,
    GarbageNone,
    RubberImage,
    LidImage,
};
