using UnityEngine;
using static Example.SceneKit;

namespace Example
{
    /// <summary>The first scene: the managers and the Splash script with its picture.</summary>
    public static class SplashScene
    {
        public static void Build()
        {
            Managers.Build();
            GameObject splash = Obj("Splash");
            UITexture picture = Obj("SplashPicture", splash).AddComponent<UITexture>();
            splash.AddComponent<Splash>().SetField("_splash", picture);
        }
    }
}
