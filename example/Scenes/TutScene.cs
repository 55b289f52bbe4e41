using UnityEngine;
using static Example.SceneKit;

namespace Example
{
    /// <summary>
    /// The tutorial: a level's player, camera and HUD (GUIBehavior hides what the tutorial doesn't
    /// use; there is no pause), the stage texts with a tap button, the home button as Buttons[11],
    /// TutorialController, and bok chickens to shoot.
    /// </summary>
    public static class TutScene
    {
        public static void Build()
        {
            Level level = LevelScene.Begin("Tut");
            GUIBehavior gui = level.Hud;
            gui.TutorialTop = Obj("TutorialTop", gui.gameObject, 0, 400);
            Label("TutorialText", gui.TutorialTop);
            gui.TutorialBot = Obj("TutorialBot", gui.gameObject, 0, -400);
            Label("TapText", gui.TutorialBot);
            Wire(Button("TapButton", gui.TutorialBot, "tap"), gui, "OnTap");
            gui.Buttons[11] = Wire(Button("Home", gui.gameObject, "home"), gui, "OnHomeClick");
            Inactive(gui.Buttons[0].gameObject);
            Obj("TutorialController").AddComponent<TutorialController>();
            LevelScene.End(level);
            LevelScene.Chickens(level, "Bok", HitObjectEnum.BOK, 5, 250, -850);
        }
    }
}
