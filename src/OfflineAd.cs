/*
 * Shows an ad image loaded from Resources in a panel with a scale-in tween, an optional countdown
 * before the close button works, and a click that opens a store link. ShowAdd loads the image and
 * activates the panel, EnableClose runs the countdown, and Close or a load failure hides the panel
 * and reports a ShowResult to the caller's callback. OnDisable frees the image every time the
 * panel hides.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Analytics;

public class OfflineAd : MonoBehaviour
{
    public UISprite CloseButton;
    public UI2DSprite AdPlace;

    private string _adurl;
    private TextAsset _imageAsset;
    private Action<ShowResult> _resultCallback;

    public void OnEnable()
    {
        // Runs on every activation, including the one made by ShowAdd, so the tween replays from
        // its start each time.
        var animation = GetComponentInChildren<TweenScale>();
        animation.ResetToBeginning();
        animation.PlayForward();
    }

    /// <summary>
    /// A missing resource makes _imageAsset null, so the catch reports Failed and hides the panel
    /// instead of showing an empty ad.
    /// </summary>
    public void ShowAdd(string zoneId, string resourceName, string bundleid = null, float timebeforeclose = -1f, Action<ShowResult> resultCallback = null)
    {
        // Stops a countdown left over from an earlier ad before a new one may start.
        StopAllCoroutines();

        _adurl = AdsManager.GetStoreLink(bundleid);
        _resultCallback = resultCallback;

        try
        {
            _imageAsset = Resources.Load<TextAsset>(string.Concat("Ads/", resourceName));

            // The 2×2 size is only a starting size, since LoadImage resizes the texture to the
            // decoded image; the sprite's pivot is its bottom-left corner.
            Texture2D texture = new Texture2D(2, 2, TextureFormat.RGB24, false);
            texture.LoadImage(_imageAsset.bytes);

            AdPlace.sprite2D = Sprite.Create(texture, new Rect(0f, 0f, texture.width, texture.height), Vector2.zero);

            gameObject.SetActive(true);

            if (timebeforeclose > 0)
            {
                StartCoroutine(EnableClose(timebeforeclose));
            }
            else
            {
                CloseButton.GetComponent<UIButton>().SetState(UIButtonColor.State.Normal, true);
            }
        }
        catch (Exception ex)
        {
            if(_resultCallback != null)
            {
                _resultCallback(ShowResult.Failed);
            }

            gameObject.SetActive(false);
        }
    }

    private IEnumerator EnableClose(float time)
    {
        CloseButton.GetComponent<UIButton>().SetState(UIButtonColor.State.Disabled, true);

        for (var i=time; i > 0; i-= Time.deltaTime)
        {
            // The fill grows from 0 to 1 over the wait; with time 4 and 1 second passed, i is 3
            // and the fill is 0.25.
            CloseButton.fillAmount = 1 - i / time;
            yield return null;
        }

        CloseButton.fillAmount = 1;
        CloseButton.GetComponent<UIButton>().SetState(UIButtonColor.State.Normal, true);
    }

    /// <summary>
    /// Frees the loaded image bytes, texture and sprite each time the panel hides, so they don't
    /// pile up across repeated ads.
    /// </summary>
    public void OnDisable()
    {
        if (AdPlace.sprite2D != null)
        {
            Destroy(AdPlace.sprite2D.texture);
            Destroy(AdPlace.sprite2D);
        }
        AdPlace.sprite2D = null;

        if (_imageAsset != null)
        {
            Resources.UnloadAsset(_imageAsset);
        }

        _imageAsset = null;
    }

    public void AddClicked()
    {
        // Without a store link a click does nothing, and no analytics event is sent.
        if (!string.IsNullOrEmpty(_adurl))
        {
            Analytics.CustomEvent("offlineAdClick", new Dictionary<string, object>()
            {
                { "link", _adurl }
            });
            Application.OpenURL(_adurl);
        }
    }

    public void Close()
    {
        gameObject.SetActive(false);

        if(_resultCallback != null)
        {
            _resultCallback(ShowResult.Finished);
        }
    }
}
