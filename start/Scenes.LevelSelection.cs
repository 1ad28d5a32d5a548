// The level selection scene: the mode panel (free or campaign), the level buttons (shut until
// LevelSelection opens them), the character and jet carousels with their arrows, and the loading panel.
using UnityEngine;
using UnityEngine.UI;

namespace GameStart
{
    public static partial class Scenes
    {
        static partial void LevelSelectionScene()
        {
            GameObject canvas = Root("Canvas");
            canvas.AddComponent<Canvas>();
            canvas.AddComponent<AudioSource>();
            var selection = canvas.AddComponent<LevelSelection>();
            selection.bsound = Host.Asset<AudioClip>("button");
            selection.bg = Child("Background", canvas);
            selection.loading = Child("Loading", canvas, false);
            selection._rot_characters = Root("Characters");
            selection._rot_jets = Root("Jets");
            Button("Left", canvas, selection.left1);
            Button("Right", canvas, selection.right1);

            selection.ModeSelectionPanel = Child("ModePanel", canvas);
            Button("Free", selection.ModeSelectionPanel, () => selection.ModeButton(1));
            Button("Campaign", selection.ModeSelectionPanel, () => selection.ModeButton(2));

            selection.LevelSelectionPanel = Child("LevelPanel", canvas, false);
            selection.levelBtn = new GameObject[selection.TOTAL_LEVELS];
            for (int i = 0; i < selection.levelBtn.Length; i++)
            {
                int level = i + 1;
                Button button = Button("Level" + level, selection.LevelSelectionPanel, () => selection.OnBtnLevel(level));
                button.interactable = false;
                selection.levelBtn[i] = button.gameObject;
            }
        }
    }
}
