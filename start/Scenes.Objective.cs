// The mission intro scene: the camera and its first view, and the mission panel where
// AnimSceneController types the level's goal, with OK, the fade panel and the loading panel.
using UnityEngine;
using UnityEngine.UI;

namespace GameStart
{
    public static partial class Scenes
    {
        static partial void ObjectiveScene()
        {
            GameObject camera = MainCamera().gameObject;
            camera.AddComponent<SmoothFollow>();

            GameObject canvas = Root("Canvas");
            canvas.AddComponent<Canvas>();
            canvas.AddComponent<AudioSource>();
            var intro = canvas.AddComponent<AnimSceneController>();
            intro.mainCamera = camera;
            intro.camRef1 = Root("CamRef1").transform;
            intro.clip = Host.Asset<AudioClip>("type");
            intro.btnPress = Host.Asset<AudioClip>("button");
            intro.missionPanel = Child("MissionPanel", canvas, false);
            intro.missionText = Child("MissionText", intro.missionPanel, false).AddComponent<Text>();
            Button("OK", intro.missionPanel, intro.OnButtonOK);
            intro.fadePanel = Child("FadePanel", canvas, false);
            intro.fadePanel.AddComponent<Image>().color = new Color(0f, 0f, 0f, 0f);
            intro.loadingPanel = Child("LoadingPanel", canvas, false);
        }
    }
}
