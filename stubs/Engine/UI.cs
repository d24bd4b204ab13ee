// Stand-in for Unity's UI (UnityEngine.UI), event system interfaces (UnityEngine.EventSystems)
// and scene manager (UnityEngine.SceneManagement). Nothing is drawn: graphics keep their values.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
        public int fontSize = 14;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    // Only onClick: the debug wipe button is wired by the scene.
    public class Button : Behaviour
    {
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        /// <summary>
        /// Unity's ButtonClickedEvent, a UnityEvent, also has RemoveListener and
        /// RemoveAllListeners, but listeners here can only be added.
        /// </summary>
        public class ButtonClickedEvent
        {
            readonly List<Action> listeners = new List<Action>();
            public void AddListener(Action call) { listeners.Add(call); }
            public void Invoke() { foreach (var call in listeners.ToArray()) call(); }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }

    public class PointerEventData
    {
        public int pointerId;
        public Vector2 position;
        public PointerEventData(int pointerId, Vector2 position) { this.pointerId = pointerId; this.position = position; }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public string name { get; }
        public int buildIndex { get; }
        internal Scene(string name, int buildIndex) { this.name = name; this.buildIndex = buildIndex; }
    }

    public static class SceneManager
    {
        public static event Action<Scene, LoadSceneMode> sceneLoaded;
        public static Scene GetActiveScene() => Engine.activeScene;
        // Loads at the end of the frame.
        public static void LoadScene(string sceneName) { Engine.pendingLoad = sceneName; }
        public static void LoadScene(int sceneBuildIndex)
        {
            // An index that matches no scene leaves any pending load unchanged, with no error,
            // unlike Unity, which logs an error for a scene that is not in the build.
            foreach (var s in Engine.scenes) if (s.Value.index == sceneBuildIndex) Engine.pendingLoad = s.Key;
        }
        internal static void RaiseSceneLoaded(Scene scene) { sceneLoaded?.Invoke(scene, LoadSceneMode.Single); }
        internal static void Reset() { sceneLoaded = null; }
    }
}
