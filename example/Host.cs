using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using GooglePlayGames;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// Unity's part on a phone: starts the game at its Splash scene, runs frames of 1/30 s and turns
    /// a player's typed commands into taps, drags, keys and clicks. The tests use it the same way.
    /// </summary>
    public static class Host
    {
        public const float FrameTime = 1f / 30f;

        public static void Start(string dataFolder, bool offline = false, bool noSignIn = false, SystemLanguage language = SystemLanguage.English)
        {
            Engine.Reset();
            Application.persistentDataPath = dataFolder;
            Application.internetReachability = offline ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;
            Application.systemLanguage = language;
            PlayGamesPlatform.RefuseSignIn = noSignIn;
            UnityEngine.Random.InitState(1);
            // A fresh start of the app: the game's static state is at its defaults.
            LoadingMenu.NextLevel = LoadingMenu.LevelNames.Menu;
            MainMenu.nextPage = MainMenu.SubPages.Main;
            Scenes.Register();
            Engine.LoadScene("Splash");
        }

        /// <summary>Runs one typed command; false once the game has quit.</summary>
        public static bool Execute(string line)
        {
            string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0 || words[0].StartsWith("#"))
            {
                return !Engine.HasQuit;
            }
            Engine.Output("> " + line.Trim());
            try
            {
                Run(words);
            }
            catch (Exception ex) when (ex is FormatException || ex is IndexOutOfRangeException)
            {
                Engine.Output("[Host] bad command: " + line.Trim());
            }
            return !Engine.HasQuit;
        }

        private static void Run(string[] w)
        {
            switch (w[0])
            {
                case "wait":
                    Wait(Number(w[1]));
                    break;
                case "click":
                    Click(w[1]);
                    break;
                case "tap":
                    Tap(Number(w[1]), Number(w[2]));
                    break;
                case "shoot":
                    Shoot(w[1]);
                    break;
                case "drag":
                    Drag(Number(w[1]));
                    break;
                case "key":
                    Key(w[1]);
                    break;
                case "send":
                    Send(w[1], w[2], w.Length > 3 ? (int?)int.Parse(w[3], CultureInfo.InvariantCulture) : null);
                    break;
                case "play":
                    Play(w[1], w[2]);
                    break;
                case "print":
                    Engine.Output(Print());
                    break;
                case "quit":
                    Quit();
                    break;
                default:
                    Engine.Output("[Host] unknown command: " + w[0]);
                    break;
            }
        }

        private static float Number(string text)
        {
            return float.Parse(text, CultureInfo.InvariantCulture);
        }

        public static void Wait(float seconds)
        {
            int frames = Mathf.Max(1, Mathf.RoundToInt(seconds / FrameTime));
            for (int i = 0; i < frames && !Engine.HasQuit; i++)
            {
                Engine.Step(FrameTime);
            }
        }

        /// <summary>The active object of that name (a copy's "(Clone)" may be left out), in creation order.</summary>
        public static IEnumerable<GameObject> FindAll(string name)
        {
            foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
            {
                if (t.name == name || t.name == name + "(Clone)")
                {
                    yield return t.gameObject;
                }
            }
        }

        public static GameObject Find(string name)
        {
            return FindAll(name).FirstOrDefault();
        }

        private static GameObject Require(string name)
        {
            GameObject go = Find(name);
            if (go == null)
            {
                Engine.Output("[Host] no active object named " + name);
            }
            return go;
        }

        /// <summary>A player's tap on the NGUI button: NGUI's input sends it OnClick.</summary>
        public static void Click(string name)
        {
            GameObject go = FindAll(name).FirstOrDefault(g => g.GetComponent<UIButton>() != null);
            if (go == null)
            {
                Engine.Output("[Host] no active button named " + name);
                return;
            }
            go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
        }

        /// <summary>One finger down at the screen point in one frame and up in the next.</summary>
        public static void Tap(float x, float y)
        {
            Vector2 at = new Vector2(x, y);
            Engine.SetTouches(new Touch { fingerId = 0, phase = TouchPhase.Began, position = at });
            Engine.Step(FrameTime);
            Engine.SetTouches(new Touch { fingerId = 0, phase = TouchPhase.Ended, position = at });
            Engine.Step(FrameTime);
        }

        /// <summary>Taps the screen point (its collider's centre) of a live target of that name, one on screen first.</summary>
        public static void Shoot(string name)
        {
            if (Camera.main == null || Require(name) == null)
            {
                return;
            }
            Vector3[] points = FindAll(name).Where(g => g.GetComponent<Collider2D>() != null && g.GetComponent<Collider2D>().enabled)
                .Select(g => Camera.main.WorldToScreenPoint(g.transform.position + (Vector3)g.GetComponent<Collider2D>().offset)).ToArray();
            Vector3[] visible = points.Where(p => p.x >= 0 && p.x <= Screen.width && p.y >= 0 && p.y <= Screen.height).ToArray();
            if (visible.Length == 0)
            {
                Engine.Output("[Host] no live " + name + " on screen");
                return;
            }
            Tap(visible[0].x, visible[0].y);
        }

        /// <summary>One finger drags dx pixels across the middle of the screen over a few frames.</summary>
        public static void Drag(float dx)
        {
            const int steps = 6;
            Vector2 at = new Vector2(Screen.width / 2f, Screen.height / 2f);
            Engine.SetTouches(new Touch { fingerId = 0, phase = TouchPhase.Began, position = at });
            Engine.Step(FrameTime);
            for (int i = 0; i < steps; i++)
            {
                Vector2 delta = new Vector2(dx / steps, 0);
                at += delta;
                Engine.SetTouches(new Touch { fingerId = 0, phase = TouchPhase.Moved, position = at, deltaPosition = delta });
                Engine.Step(FrameTime);
            }
            Engine.SetTouches(new Touch { fingerId = 0, phase = TouchPhase.Ended, position = at });
            Engine.Step(FrameTime);
        }

        public static void Key(string key)
        {
            if (key != "escape")
            {
                Engine.Output("[Host] unknown key: " + key);
                return;
            }
            Engine.PressKey(KeyCode.Escape);
            Engine.Step(FrameTime);
        }

        /// <summary>An animation event: the method, with an int when given, sent to the object.</summary>
        public static void Send(string name, string method, int? n = null)
        {
            GameObject go = Require(name);
            if (go == null)
            {
                return;
            }
            if (n.HasValue)
            {
                go.SendMessage(method, n.Value);
            }
            else
            {
                go.SendMessage(method);
            }
        }

        /// <summary>The animation controller's part: the object's Animator enters the state.</summary>
        public static void Play(string name, string state)
        {
            GameObject go = Require(name);
            Animator animator = go != null ? go.GetComponent<Animator>() : null;
            if (animator == null)
            {
                Engine.Output("[Host] " + name + " has no animator");
                return;
            }
            animator.Play(state, 0, 0f);
        }

        /// <summary>The scene's name, then every shown UILabel and UISprite, in creation order.</summary>
        public static string Print()
        {
            StringBuilder text = new StringBuilder("scene " + Engine.SceneName);
            foreach (UIWidget widget in UnityEngine.Object.FindObjectsOfType<UIWidget>().Where(w => w.enabled))
            {
                if (widget is UILabel label)
                {
                    text.Append('\n').Append(label.name).Append(": ").Append(label.text);
                }
                else if (widget is UISprite sprite)
                {
                    text.Append('\n').Append(sprite.name).Append(" [").Append(sprite.spriteName).Append(' ')
                        .Append(sprite.fillAmount.ToString("0.##", CultureInfo.InvariantCulture)).Append(']');
                }
            }
            return text.ToString();
        }

        /// <summary>What Application.Quit ends in: OnDestroy everywhere, PlayerPrefs written.</summary>
        public static void Quit()
        {
            Engine.Quit();
        }
    }
}
