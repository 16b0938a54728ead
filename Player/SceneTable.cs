// The scene table: what each Unity scene of the game holds. Each builder creates the scene's objects and sets
// what only the scene knows (names, each window's m_name, numbers, list sizes); the engine stand-in gives every
// other inspector field a blank.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    public static partial class SceneTable
    {
        /// <summary>
        /// Registers a builder under each scene name: "main" here, and one per mini-game. It must
        /// run before a scene of those names is loaded; a scene whose name has no builder loads
        /// empty.
        /// </summary>
        public static void Register()
        {
            Engine.RegisterScene("main", BuildMain);
            RegisterGame01();
            RegisterGame02();
            RegisterGame03();
            RegisterGame04();
            RegisterGame05();
            RegisterGame06();
            RegisterGame07();
        }

        // each mini-game's scene registers itself in its own file
        static partial void RegisterGame02();
        static partial void RegisterGame03();
        static partial void RegisterGame04();
        static partial void RegisterGame05();
        static partial void RegisterGame06();
        static partial void RegisterGame07();

        /// <summary>A new game object under the parent (a root when null), with these components.</summary>
        static GameObject Obj(string name, Transform parent, params Type[] components)
        {
            // The GameObject constructor adds each listed component type to the new object, so a
            // single call makes an object that already carries its scripts.
            var go = new GameObject(name, components);
            // Passing false keeps the new object's local position, rotation and scale, so it sits
            // at the parent's origin rather than keeping a world placement.
            if (parent != null) go.transform.SetParent(parent, false);
            return go;
        }

        /// <summary>
        /// The object carries only T and its transform. With active set to false it starts switched
        /// off, as the windows and panels that open later do.
        /// </summary>
        static T Add<T>(string name, Transform parent, bool active = true) where T : Component
        {
            GameObject go = Obj(name, parent, typeof(T));
            go.SetActive(active);
            return go.GetComponent<T>();
        }

        static T Window<T>(Transform canvas, UIName name) where T : UIWindow
        {
            // The object is named after the UIName value, and only the main window starts active.
            // For example, Window<LoginWindow>(canvas, UIName.LoginWindow) makes an inactive
            // object named "LoginWindow" whose m_name is UIName.LoginWindow.
            T window = Add<T>(name.ToString(), canvas, name == UIName.MainWindow);
            window.m_name = name;
            return window;
        }

        static Button Btn(string name, Transform parent) => Add<Button>(name, parent);

        /// <summary>
        /// A panel is an object with an Image and starts inactive unless active is passed as true.
        /// </summary>
        static GameObject Panel(string name, Transform parent, bool active = false)
        {
            GameObject go = Obj(name, parent, typeof(Image));
            go.SetActive(active);
            return go;
        }

        static List<Sprite> Sprites(params string[] paths)
        {
            var list = new List<Sprite>();
            // Sprites come back in the same order as the paths, so the index of each path is the
            // index of its sprite.
            foreach (string p in paths) list.Add(Resources.Load<Sprite>(p));
            return list;
        }

        static void BuildMain()
        {
            // The ad manager gets its own root object, which is then handed to GameManager through
            // m_DontDestroy.
            GameObject dontDestroy = Obj("DontDestroy", null, typeof(TTAdManager));
            // GameManager and ChangeSceneManager share a single object.
            GameManager manager = Obj("GameManager", null, typeof(GameManager), typeof(ChangeSceneManager)).GetComponent<GameManager>();
            manager.m_DontDestroy = dontDestroy;
            // The tag lets Camera.main find this camera.
            Obj("Main Camera", null, typeof(Camera)).tag = "MainCamera";
            Obj("MessageManager", null, typeof(MessageManager));

            Transform canvas = Obj("Canvas", null, typeof(Canvas)).transform;
            UIWindowManager windows = Add<UIWindowManager>("UIWindowManager", canvas);
            Add<LockWindow>("LockWindow", windows.transform, false);
            Add<MsgBoxWindow>("MsgBoxWindow", windows.transform, false);
            windows.m_lookForwardWindow = Add<LookForwardControl>("LookForwardControl", windows.transform, false);

            // 主界面：标题界面之下
            MainWindow main = Window<MainWindow>(canvas, UIName.MainWindow);
            // The object is created with DontDestroyThis and then switched off, so that script
            // does not wake when the scene loads until something activates the object.
            main.dontDestroyObj = Obj("DontDestroyObj", main.transform, typeof(DontDestroyThis));
            main.dontDestroyObj.SetActive(false);
            main.m_LockIllimitedType = Add<IllimitedTypeWindow>("IllimitedTypeWindow", main.transform, false);

            // 标题界面：开屏图、开始、设置、排行榜、成就
            LoginWindow login = Window<LoginWindow>(canvas, UIName.LoginWindow);
            login.m_BlackBg = Panel("m_BlackBg", login.transform, true);
            login.m_OpenView = Obj("m_OpenView", login.transform, typeof(Image), typeof(CanvasGroup));
            // An alpha of zero makes the opening view fully transparent when the scene starts.
            login.m_OpenView.GetComponent<CanvasGroup>().alpha = 0;
            login.m_OpenViewSprtieList = Sprites("ui/Login/OpenView_01", "ui/Login/OpenView_02");
            login.m_BlackBg.transform.SetAsLastSibling();
            login.m_OpenView.transform.SetAsLastSibling();
            login.m_setGameobject = Panel("m_setGameobject", login.transform);
            login.m_openOrBgSound = Btn("m_openOrBgSound", login.m_setGameobject.transform);
            login.m_openOrEffectSound = Btn("m_openOrEffectSound", login.m_setGameobject.transform);
            login.m_closeSetBtn = Btn("m_closeSetBtn", login.m_setGameobject.transform);
            login.m_rankGameobject = Panel("m_rankGameobject", login.transform);
            login.m_rankCloseBtn = Btn("m_rankCloseBtn", login.m_rankGameobject.transform);
            login.m_achievementGameobject = Panel("m_achievementGameobject", login.transform);
            login.m_achievementCloseBtn = Btn("m_achievementCloseBtn", login.m_achievementGameobject.transform);

            // 设置界面：音效和背景音乐开关
            MainSetWindow set = Window<MainSetWindow>(canvas, UIName.MainSetWindow);
            set.m_sourceController = AudioSwitch("m_sourceController", set.transform);
            set.m_bgmController = AudioSwitch("m_bgmController", set.transform);

            // 注册：账号密码，然后选头像
            SignUpWindow signUp = Window<SignUpWindow>(canvas, UIName.SignUpWindow);
            signUp.m_signInPanel = Obj("m_signInPanel", signUp.transform);
            signUp.m_accountInput = Add<InputField>("m_accountInput", signUp.m_signInPanel.transform);
            signUp.m_passwordInput = Add<InputField>("m_passwordInput", signUp.m_signInPanel.transform);
            signUp.m_confirmPasswordInput = Add<InputField>("m_confirmPasswordInput", signUp.m_signInPanel.transform);
            signUp.m_joinInButton = Btn("m_joinInButton", signUp.m_signInPanel.transform);
            signUp.m_tipText = Add<Text>("m_tipText", signUp.m_signInPanel.transform);
            signUp.m_headIconPanel = Obj("m_headIconPanel", signUp.transform, typeof(CanvasGroup));
            signUp.m_infinityPackgeTool = Add<InfinityPackgeTool>("m_infinityPackgeTool", signUp.m_headIconPanel.transform);
            signUp.m_infinityPackgeTool.m_item = Resources.Load<GameObject>("Prefabs/ui/HeadIconItem");
            signUp.m_headIconImage = Add<Image>("m_headIconImage", signUp.m_headIconPanel.transform);
            signUp.m_confirmButton = Btn("m_confirmButton", signUp.m_headIconPanel.transform);

            // The map, level and achievement windows are added after the main-scene windows above,
            // so they follow them in the canvas's child order.
            BuildMapWindows(canvas);
            BuildAchievementWindows(canvas);
            // Moving the title screen to the end of the canvas's children makes it draw above
            // every window built before it. CanvasTarget is added afterwards and so ends up after
            // it.
            login.transform.SetAsLastSibling();
            Obj("CanvasTarget", canvas, typeof(CanvasTarget));
        }

        static AudioController AudioSwitch(string name, Transform parent)
        {
            AudioController audio = Add<AudioController>(name, parent);
            // Index 0 is the "Off" point and index 1 is the "On" point. Only the "On" point is
            // moved, 60 units to the right, so the two mark the switch's two positions.
            audio.m_switchPoint = new[] { Add<RectTransform>("Off", audio.transform), Add<RectTransform>("On", audio.transform) };
            audio.m_switchPoint[1].anchoredPosition = new Vector2(60, 0);
            return audio;
        }
    }
}
