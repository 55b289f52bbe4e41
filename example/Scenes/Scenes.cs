using UnityEngine;

namespace Example
{
    /// <summary>Registers a builder for each scene of the game under the name it is loaded by.</summary>
    public static class Scenes
    {
        public static void Register()
        {
            Engine.RegisterScene("Splash", SplashScene.Build);
            Engine.RegisterScene("Menu", MenuScene.Build);
            Engine.RegisterScene("SciFi", SciFiScene.Build);
            Engine.RegisterScene("Horror", HorrorScene.Build);
            Engine.RegisterScene("Tut", TutScene.Build);
        }
    }
}
