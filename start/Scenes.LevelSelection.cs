// The level selection scene: the mode panel (free or campaign), the level buttons (shut until
// LevelSelection opens them), the character and jet carousels with their arrows, Back, and the
// loading panel.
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
            GameObject levelPanel = Child("LevelPanel", canvas, false);
            LevelSelection selection = Levels(canvas, levelPanel);
            selection.LevelSelectionPanel = levelPanel;
            selection._rot_characters = Root("Characters");
            selection._rot_jets = Root("Jets");
            Button("Left", canvas, selection.left1);
            Button("Right", canvas, selection.right1);
            selection.backBtn = Button("Back", canvas, selection.OnBtnBack).gameObject;

            selection.ModeSelectionPanel = Child("ModePanel", canvas);
            Button("Free", selection.ModeSelectionPanel, () => selection.ModeButton(1));
            Button("Campaign", selection.ModeSelectionPanel, () => selection.ModeButton(2));
        }

        // A LevelSelection on canvas with its button sound, background and loading panel, and its
        // level buttons under buttons, shut until it opens them.
        static LevelSelection Levels(GameObject canvas, GameObject buttons)
        {
            canvas.AddComponent<AudioSource>();
            var levels = canvas.AddComponent<LevelSelection>();
            levels.bsound = Host.Asset<AudioClip>("button");
            levels.bg = Child("Background", canvas);
            levels.loading = Child("Loading", canvas, false);
            levels.levelBtn = new GameObject[levels.TOTAL_LEVELS];
            for (int i = 0; i < levels.levelBtn.Length; i++)
            {
                int level = i + 1;
                Button button = Button("Level" + level, buttons, () => levels.OnBtnLevel(level));
                button.interactable = false;
                levels.levelBtn[i] = button.gameObject;
            }
            return levels;
        }
    }
}
