using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

// The engine and the game's singletons are static: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>
    /// Starts the game as the example does, in a data folder of its own, and keeps what it prints.
    /// </summary>
    public abstract class GameTest : IDisposable
    {
        protected readonly string Data = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
        protected readonly List<string> Output = new List<string>();

        protected GameTest()
        {
            Engine.Output = Output.Add;
        }

        protected void Start(bool offline = false, bool noSignIn = false, SystemLanguage language = SystemLanguage.English)
        {
            Host.Start(Data, offline, noSignIn, language);
        }

        /// <summary>Runs typed commands as a player would.</summary>
        protected void Play(params string[] commands)
        {
            foreach (string command in commands)
            {
                Host.Execute(command);
            }
        }

        /// <summary>Splash, Play, the level's tape and the loading screen, up to the level's first frame.</summary>
        protected void NewGame(string tape = "Lvl1Button", bool offline = false, params string[] first)
        {
            Start(offline);
            Play("wait 4");
            Play(first);
            Play("click PlayButton", "wait 2", "click " + tape);
            WaitFor(() => Engine.SceneName != "Menu");
        }

        /// <summary>Pause, Exit (which saves), then Continue from the menu back into the level, and the commands after.</summary>
        protected void ExitAndContinue(string scene, params string[] then)
        {
            Play("click Pause", "wait 1", "click Exit");
            ContinueFromMenu(scene);
            Play(then);
        }

        /// <summary>Continue from the menu once it offers it, up to the saved level's scene.</summary>
        protected void ContinueFromMenu(string scene)
        {
            WaitFor(() => Host.Find("ContinueButton") != null);
            Play("wait 1", "click ContinueButton");
            WaitFor(() => Engine.SceneName == scene);
        }

        protected static void WaitFor(Func<bool> done, float seconds = 15)
        {
            for (int i = 0; i < seconds * 30 && !done(); i++)
            {
                Host.Wait(Host.FrameTime);
            }
            Assert.True(done());
        }

        protected void Shows(params string[] texts)
        {
            string screen = Screen();
            foreach (string text in texts)
            {
                Assert.Contains(text, screen);
            }
        }

        protected static bool OnScreen(GameObject go, float margin = 60)
        {
            Vector3 at = Camera.main.WorldToScreenPoint(go.transform.position);
            return at.x > margin && at.x < UnityEngine.Screen.width - margin && at.y > 0 && at.y < UnityEngine.Screen.height;
        }

        /// <summary>Taps live targets of these names that are on screen, as a player taps what they see, until done.</summary>
        protected static void Hunt(Func<bool> done, params string[] names)
        {
            for (int i = 0; i < 90 * 30 && !done(); i++)
            {
                GameObject target = names.SelectMany(Host.FindAll).FirstOrDefault(g => g.GetComponent<Collider2D>().enabled && OnScreen(g));
                if (target == null)
                {
                    Host.Wait(Host.FrameTime);
                    continue;
                }
                Vector3 at = Camera.main.WorldToScreenPoint(target.transform.position);
                Host.Tap(at.x, at.y);
            }
        }

        protected string Screen()
        {
            return Host.Print();
        }

        protected static T Find<T>(string name) where T : Component
        {
            GameObject go = Host.Find(name);
            return go != null ? go.GetComponent<T>() : null;
        }

        public virtual void Dispose()
        {
            Assert.Empty(Engine.Exceptions);
            Engine.Reset();
            Engine.Output = Console.WriteLine;
            if (Directory.Exists(Data))
            {
                Directory.Delete(Data, true);
            }
        }
    }
}
