/*
 * Decides when an interstitial or rewarded video may play and shows it through Unity Ads, falling
 * back to a locally shown ad when allowed and online inventory isn't ready. Start loads a text
 * list of offline ads into groups keyed by name. TryShowAdd gates showing on a cooldown, a turn
 * counter and availability, then ShowAd picks the online or offline path. Both paths end in
 * AdResultCallback, which records the outcome, restarts the cooldown and sends analytics events.
 * An online show is guarded by a 35-second timeout that reports failure if no result arrives.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Analytics;

public class AdsManager : SingletonSolid<AdsManager>
{
    [SerializeField]
    private string _googlePlayID = "YOUR_UNITY_ADS_GAME_ID";
    
    
    public bool CanShow;
    public float MinTimeBetweenAds = 60;

    private float _lastShowTime;

    public AddStateEnum LastAdResult
    {
        get { return _lastAdResult; }
    }

    private AddStateEnum _lastAdResult;
    private ShowOptions _adOptions;

    /// <summary>
    /// Counts TryShowAdd calls since the last shown ad; an ad needs at least MaxTurnShow calls.
    /// </summary>
    private int WaitForShowCounter;
    public int MaxTurnShow;
    Dictionary<string, List<string>> _offlineAds;
    List<string> _offlineAdsRandList;
    int _offlineAdsRandIndex;

    OfflineAd _offlineAdObject;
    Coroutine waitingForCallback;

    /// <summary>
    /// Holds failed and finished counts: offline in slots 0 and 1, online in slots 2 and 3.
    /// </summary>
    int[] AdsSessionStats = new int[4];

    public override void InternalAwake()
    {
        CanShow = true;
        base.InternalAwake();
        // Places the last show far enough in the past that the cooldown doesn't block the first
        // ad.
        _lastShowTime = -MinTimeBetweenAds;
    }

    public bool TryShowAdd(bool allowOffline)
    {
        Instance.WaitForShowCounter++;
        // Example with MaxTurnShow 5: Start sets the counter to 3, the first call makes it 4 and
        // fails, and the second call makes it 5 and can show.
        if (Time.realtimeSinceStartup - _lastShowTime > MinTimeBetweenAds &&
            Instance.SystemAllowShowAd(allowOffline) && Instance.WaitForShowCounter >= Instance.MaxTurnShow)
        {
            Instance.ShowAd(allowOffline);
            Instance.WaitForShowCounter = 0;
            return true;
        }
        return false;
    }

    public void Start()
    {
        // Lets the first ad come sooner than a full MaxTurnShow calls.
        WaitForShowCounter = Mathf.Max(0, MaxTurnShow - 2);
        _offlineAds = new Dictionary<string, List<string>>();

        var list = Resources.Load<TextAsset>("Ads/list");
        foreach (var adlist in list.text.Split('\n'))
        {
            var ads = adlist.Split(';');
            if(ads.Length < 2) continue;

            // The last semicolon-separated field of a line is the key and the earlier fields are
            // its entries; lines with fewer than two fields are skipped, and a repeated key keeps
            // the later line.
            _offlineAds[ads.Last()] = new List<string>(ads.Take(ads.Length - 1));
        }
        _offlineAdsRandList = new List<string>(_offlineAds.Keys);
        _offlineAdsRandList.Shuffle();
    }

    /// <summary>
    /// Возвращает название зоны в зависимости от типа видео. Плохой вид? Да. Но здесь это уместно.
    /// </summary>
    public string ZoneName(bool skipable)
    {
        return skipable ? "video" : "rewardedVideo";
    }

    public void SetOfflineAdObject(OfflineAd offlineAdObject)
    {
        _offlineAdObject = offlineAdObject;
    }

    public void ShowAd(bool allowOffline, bool skipable = true, bool forceOffline = false)
    {
        string adId = ZoneName(skipable);

        _lastAdResult = AddStateEnum.Wait;

        // The offline path needs an assigned OfflineAd. Without one, control falls through to
        // Advertisement.Show even when online isn't ready.
        if (forceOffline || (allowOffline && !Advertisement.IsReady(adId)))
        {
            if (_offlineAdObject)
            {
                Analytics.CustomEvent("offlineAdShow", new Dictionary<string, object> { { "zone", adId} });
                string key = GetRandomAdKey();
                _offlineAdObject.ShowAdd(adId, _offlineAds[key].RandomElement(), key, 4f, (result) => { AdResultCallback(result, true, adId); });
                waitingForCallback = null;
                return;
            }
        }
        
        _adOptions = new ShowOptions { resultCallback = (result) => { AdResultCallback(result, false, adId); } };
        Advertisement.Show(adId, _adOptions);
        // Only online shows get the timeout; offline results come back through the callback passed
        // to ShowAdd.
        waitingForCallback = StartCoroutine(WaitForCallback(_adOptions.resultCallback));
    }

    IEnumerator WaitForCallback(Action<ShowResult> resultCallback)
    {
        yield return new WaitForSeconds(35);
        waitingForCallback = null;
        resultCallback(ShowResult.Failed);
    }
    
    string GetRandomAdKey()
    {
        // Walks the shuffled key list in order and reshuffles after the last key, e.g. with three
        // keys it returns positions 0, 1, 2 and then starts a new order. An empty list throws
        // here.
        var key = _offlineAdsRandList[_offlineAdsRandIndex++];
        if (_offlineAdsRandIndex >= _offlineAdsRandList.Count)
        {
            _offlineAdsRandIndex = 0;
            _offlineAdsRandList.Shuffle();
        }

        return key;
    }

    public bool SystemAllowShowAd(bool allowOffline, bool skipable = true)
    {
        return (allowOffline && _offlineAdObject) || (Advertisement.IsReady(ZoneName(skipable)));
    }
    
    void AdResultCallback(ShowResult result, bool wasoffline, string zoneId)
    {
        // Stops the pending timeout so a late real result doesn't produce a second, failed report.
        if (waitingForCallback != null)
        {
            StopCoroutine(waitingForCallback);
            waitingForCallback = null;
        }
        // Example: an online Finished result gives offset 2 and increments slot 3; an offline
        // Skipped result increments slot 0.
        int offset = !wasoffline ? AdsSessionStats.Length / 2 : 0;
        int anl_id = offset;
        switch (result)
        {
            case ShowResult.Finished:
                _lastShowTime = Time.realtimeSinceStartup;
                _lastAdResult = AddStateEnum.Complete;
                anl_id++;
                break;
            case ShowResult.Skipped:
                _lastShowTime = Time.realtimeSinceStartup;
                _lastAdResult = AddStateEnum.NotComplete;
                break;
            // A failed ad doesn't restart the cooldown, so another ad may be tried right away.
            case ShowResult.Failed:
                _lastAdResult = AddStateEnum.NotComplete;
                break;
        }
        
        AdsSessionStats[anl_id]++;
        string anl_eventName = wasoffline ? "offlineAdShowResult" : "onlineAdShowResult";
        Analytics.CustomEvent(anl_eventName,  new Dictionary<string, object>
        {
            { "zoneID", zoneId },
            { "result", result.ToString() },
            { "numberOfAdsShown", AdsSessionStats[offset+1]},
            { "numberOfAdsFailed", AdsSessionStats[offset]}
        });
    }

    public static string GetStoreLink(string bundleurl)
    {
        // Builds the platform store URI for the given bundle identifier.
        return string.Format("market://details?id={0}", bundleurl);
    }
}
