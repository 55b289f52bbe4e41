/*
 * Shows a splash texture while the menu scene loads in the background, and reports logged errors
 * and exceptions to Unity Analytics. Awake hooks the log callback. Start runs a coroutine that
 * holds back activation of the loaded scene until a three-second timer runs out. The nested
 * ParamBuilder is a dictionary that shortens its string values so that keys and values together
 * stay within a character budget.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Analytics;

public class Splash : MonoBehaviour
{
    [SerializeField]
    private UITexture _splash;

    private void Start()
    {
        StartCoroutine(LoadLevel());

    }

    private void Awake()
    {
        Application.logMessageReceived += Application_logMessageReceived;
    }
    private static void Application_logMessageReceived(string condition, string stackTrace, LogType type)
    {
        if (type == LogType.Exception ||                //unhandled
            type == LogType.Error)                      //handled
        {
            // Parameters share one budget in the order they are added, so the stack trace gets
            // only what remains after the condition and scene name.
            ParamBuilder b = new ParamBuilder(498);
            b.AddParam("condition", condition);
            b.AddParam("scene", SceneManager.GetActiveScene().name);
            b.AddParam("stack", stackTrace);
            Analytics.CustomEvent(type.ToString() + "Raport", b);
        }
    }

    private IEnumerator LoadLevel()
    {
        AsyncOperation loading = LoadingMenu.LoadLevelAsync(LoadingMenu.LevelNames.Menu);
        loading.allowSceneActivation = false;

        Color noAlpha = new Color(1, 1, 1, 0);
        float timer = 3;
        while (timer > 0)
        {
            // Color.Lerp clamps its factor to 0..1, so the texture stays fully white for about two
            // seconds and then fades. For example, with timer 0.5 the alpha is 0.5.
            _splash.color = Color.Lerp(noAlpha, Color.white, timer);
            timer -= Time.deltaTime;
            yield return null;
        }
        loading.allowSceneActivation = true;
    }

    public class ParamBuilder : Dictionary<string, object>
    {
        private int mSizeLimit = 498;

        public ParamBuilder(int sizeLimit = 498)
        {
            mSizeLimit = sizeLimit;
        }

        public void AddParam(string key, string value)
        {
            // The key's length is charged even when the key is then dropped. With a budget of 10,
            // key "scene" leaves 5, so "MenuLevel" is cut to "MenuL" and the budget reaches 0.
            // Every later key is skipped.
            mSizeLimit -= key.Length;

            if (mSizeLimit > 0)
            {
                if (value == null)
                    value = string.Empty;

                value = value.Replace('\n', '>');

                if (value.Length > mSizeLimit)
                {
                    value = value.Substring(0, mSizeLimit);
                }

                mSizeLimit -= value.Length;
                this[key] = value;
            }
        }
    }
}
