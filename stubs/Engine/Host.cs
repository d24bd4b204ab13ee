// Stand-in for the Unity engine's player loop, as the host program drives it: the host's part
// of shared/DESIGN.md (scenes, frames, touches, keys, pause and quit), used by example/ and tests/.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Host
    {
        // Registers the builder of a scene. While a builder runs, Awake/OnEnable of the components it
        // adds wait until it returns, then run in the order the components were added (as Unity wakes
        // a loaded scene); sceneLoaded follows, and Starts run on the next frame.
        public static void RegisterScene(string name, int buildIndex, Action build) { Engine.scenes[name] = (buildIndex, build); }

        // A root object outside the scene (a prefab): it and its children get no messages; its copies do.
        public static GameObject Prefab(string name)
        {
            var go = new GameObject(name);
            go.isPrefab = true;
            return go;
        }

        // Loads scene 0 and plays its first frame.
        public static void Start()
        {
            SceneManager.LoadScene(0);
            Engine.Load(Engine.pendingLoad);
            Step();
        }

        public static void Step() { Engine.Step(); }

        public static void Play(float seconds)
        {
            for (int i = 0, n = (int)Math.Round(seconds / Time.Step); i < n; i++) Step();
        }

        static GameObject Handler<T>(GameObject target)
        {
            for (var t = target.transform; t != null; t = t.parent)
                if (t.gameObject.GetComponent<T>() != null) return t.gameObject;
            return null;
        }

        // Touch down/up at a screen point on a UI object: Input.touchCount is 1 while down, and the
        // object's IPointerDownHandler/IPointerUpHandler run; an up on an object with a Button also
        // invokes its onClick.
        public static void TouchDown(GameObject target, Vector2 position)
        {
            Input.touchCount = 1;
            var handler = Handler<IPointerDownHandler>(target);
            if (handler == null || !handler.activeInHierarchy) return;
            foreach (var h in handler.components.OfType<IPointerDownHandler>().ToList())
                Call(() => h.OnPointerDown(new PointerEventData(0, position)));
        }

        public static void TouchUp(GameObject target, Vector2 position)
        {
            var handler = Handler<IPointerUpHandler>(target);
            if (handler != null && handler.activeInHierarchy)
                foreach (var h in handler.components.OfType<IPointerUpHandler>().ToList())
                    Call(() => h.OnPointerUp(new PointerEventData(0, position)));
            var button = target.GetComponent<UI.Button>();
            if (button != null && target.activeInHierarchy) Call(button.onClick.Invoke);
            Input.touchCount = 0;
        }

        static void Call(Action action)
        {
            try { action(); }
            catch (Exception e) { Engine.LogException(e); }
        }

        // Down, one frame, up, one frame, at the screen's centre.
        public static void Press(GameObject target)
        {
            var centre = new Vector2(Screen.width / 2f, Screen.height / 2f);
            TouchDown(target, centre);
            Step();
            TouchUp(target, centre);
            Step();
        }

        // Input.GetKeyUp(key) answers true during the next frame.
        public static void ReleaseKey(KeyCode key) { Input.released.Add(key); }

        public static void Pause(bool paused) { Engine.Broadcast("OnApplicationPause", paused); }

        public static void Quit() { Engine.Broadcast("OnApplicationQuit"); }

        // An active scene object by name (null when none).
        public static GameObject Find(string name) => Objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);

        // Every live object of the loaded scene and the objects kept by DontDestroyOnLoad.
        public static IEnumerable<GameObject> Objects => Engine.SceneObjects();

        // Back to nothing, as at a new start of the app: objects, scenes, time, input, saved-progress
        // cache, the stand-ins' records and the static fields of the game's scripts.
        public static void Reset()
        {
            Engine.Reset();
            Time.Reset();
            Input.Reset();
            PlayerPrefs.Reset();
            SceneManager.Reset();
            AudioListener.volume = 1f;
            Application.openedUrls.Clear();
            Advertisements.Advertisement.Reset();
            Purchasing.UnityPurchasing.Reset();
            Analytics.Analytics.Reset();
            Social.Reset();
            GooglePlayGames.PlayGamesPlatform.Reset();
            NativeShare.Reset();
            Unity.Notifications.Android.AndroidNotificationCenter.Reset();
            foreach (var type in typeof(Host).Assembly.GetTypes().Concat(AppDomain.CurrentDomain.GetAssemblies()
                         .Where(a => a.GetName().Name == "Assembly-CSharp").SelectMany(a => a.GetTypes())))
                ResetStatics(type);
        }

        static void ResetStatics(Type type)
        {
            if (type.IsGenericTypeDefinition || type.Namespace == typeof(Host).Namespace && type.Assembly == typeof(Host).Assembly) return;
            foreach (var f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                if (!f.IsLiteral && !f.IsInitOnly) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
            type.TypeInitializer?.Invoke(null, null);
        }
    }
}
