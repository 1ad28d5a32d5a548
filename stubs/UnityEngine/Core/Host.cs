// The engine stand-in's host side (not Unity's API): what Unity's player does around the game's scripts.
// It runs frames, loads the scenes it is told of (a start program lays each one out on
// SceneManager.sceneLoaded), sets input, and keeps the errors logged.
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Host
    {
        public static List<string> Errors { get { return Debug.errors; } }
        public static bool QuitRequested { get { return Application.quitRequested; } }
        public static List<string> OpenedUrls { get { return Application.openedUrls; } }

        // Clears every object, time, input, prefs, scenes and logged error, and sets the build's scene list.
        public static void Reset(params string[] scenes)
        {
            Engine.Reset();
            Time.Reset();
            Input.Reset();
            PlayerPrefs.DeleteAll();
            SceneManager.Reset();
            SceneManager.buildScenes.AddRange(scenes);
            Application.quitRequested = false;
            Application.openedUrls.Clear();
            Debug.errors.Clear();
            Random.InitState(0);
            Physics.Reset();
            RenderState.Reset();
        }

        // Loads a scene at once, as the player does with the first scene.
        public static void Open(string scene) { SceneManager.Load(SceneManager.buildScenes.IndexOf(scene)); }

        public static void Step(float deltaTime = 1f / 60f) { Engine.Frame(deltaTime); }

        public static void Run(float seconds, float deltaTime = 1f / 60f)
        {
            for (float t = 0; t < seconds - deltaTime / 2; t += deltaTime) Step(deltaTime);
        }

        // An object that stands for a prefab or asset: never active in the scene, but cloned by Instantiate.
        public static GameObject Prefab(string name) { return new GameObject(name, true); }

        // A blank placeholder asset (clip, material, sprite...) for a scene to hand to scripts.
        public static T Asset<T>(string name) where T : Object
        {
            var asset = (T)System.Activator.CreateInstance(typeof(T), true);
            asset.name = name;
            return asset;
        }

        // A click as the event system gives one: only on an active, interactable button.
        public static bool Click(GameObject button)
        {
            var b = button.GetComponent<UI.Button>();
            if (b == null || !b.isActiveAndEnabled || !b.interactable) return false;
            b.onClick.Invoke();
            return true;
        }

        public static void SetKey(KeyCode key, bool down) { Input.Set(Input.Key(key), down); }
        public static void SetButton(string name, bool down) { Input.Set(Input.Button(name), down); }
        public static void SetMouseButton(int button, bool down) { Input.Set(Input.Mouse(button), down); }
        public static void SetAxis(string name, float value) { Input.SetAxis(name, value); }
        public static void SetMousePosition(Vector3 position) { Input.mousePosition = position; }
    }
}
