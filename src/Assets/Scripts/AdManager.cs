/*
 * Puts three ad networks behind one singleton that survives scene loads: AppCCloud shows banners
 * and cut-ins, Unity Ads and AppLovin show rewarded video, and AdMobManager shows an AdMob banner.
 * Awake keeps the object across loads, publishes it as instance and starts the SDKs. ShowAdVideo
 * stores one caller callback in onFinishAdVideo. It reports the outcome either from the Unity Ads
 * result callback or later from AppLovin event strings handled in onAppLovinEventReceived, which
 * clears the callback once a reward or close is handled.
 */
using UnityEngine;

public class AdManager : MonoBehaviour
{
    public enum AdVideoResult
    {
        Finished,
        Skipped,
        Failed,
    }

    #region UnityMethod

    public delegate void OnFinishAdVideo(AdVideoResult result);

    /// <summary>
    /// Only one pending video callback is kept, so a new ShowAdVideo call replaces any earlier one.
    /// </summary>
    private OnFinishAdVideo onFinishAdVideo;

    public static AdManager instance = null;

    void Awake()
    {
        DontDestroyOnLoad(this.gameObject);

        instance = this;

        InitAd();
    }

    #endregion

    #region 初期化/モード切り替え

    private AppCCloud appCCloud;

    public void InitAd()
    {
        appCCloud = new AppCCloud()
            .SetMK_iOS("YOUR_APPC_MEDIA_KEY")
            .On(AppCCloud.API.AD)
            .Start();

        AppLovin.InitializeSdk();
        AppLovin.SetUnityAdListener("AdManager");
        // Preloads a rewarded ad so IsIncentInterstitialReady can report true; the HIDDENREWARDED
        // branch loads the next one after each close.
        AppLovin.LoadRewardedInterstitial();
    }

    #endregion

    #region AD_UI

    public bool IsAdView()
    {
        return appCCloud.Ad.IsAdView();
    }

    public bool IsCutinView()
    {
        return appCCloud.Ad.IsCutinView();
    }

    public void ShowRecInterstitialViewFinish_Android()
    {
        appCCloud.Ad.ShowRecInterstitialViewFinish_Android();
    }

    public void ShowAdBanner()
    {
        // Weighted pick between networks: with rates 3 and 1, random is 0 to 3, so values 0 to 2
        // show AppCCloud and 3 shows AdMob when AdMobManager exists.
        int random = Random.Range(0, CardGlobal.appcBannerRate + CardGlobal.admobBannerRate);
        if(random < CardGlobal.appcBannerRate)
        {
            appCCloud.Ad.ShowMatchAppView(AppCCloud.Horizon.CENTER, AppCCloud.Vertical.BOTTOM);
        }
        else if(random < CardGlobal.appcBannerRate + CardGlobal.admobBannerRate && AdMobManager.instance != null)
        {
            AdMobManager.instance.show();
        }
    }

    public void HideAdBanner()
    {
        if(AdMobManager.instance != null)
        {
            AdMobManager.instance.hide();
        }
        appCCloud.Ad.HideMatchAppView();
    }

    #endregion

    #region AdVideo

    /// <summary>
    /// Returns true when either network has a video ready; Unity Ads is asked first and AppLovin
    /// only when Unity Ads is not ready.
    /// </summary>
    public bool IsReadyAdVideo()
    {
        bool isReady = false;

        if(!isReady)
        {
            isReady = UnityEngine.Advertisements.Advertisement.IsReady();
        }

        if(!isReady)
        {
            isReady = AppLovin.IsIncentInterstitialReady();
        }

        return isReady;
    }

    public void ShowAdVideo(OnFinishAdVideo _onFinishAdVideo)
    {
        onFinishAdVideo = _onFinishAdVideo;

        // Unity Ads takes priority and AppLovin is used only when Unity Ads is not ready; with
        // neither ready the callback gets Failed at once.
        if(UnityEngine.Advertisements.Advertisement.IsReady())
        {
            UnityEngine.Advertisements.ShowOptions options = new UnityEngine.Advertisements.ShowOptions();
            options.resultCallback = delegate(UnityEngine.Advertisements.ShowResult result)
            {
                Debug.Log(result.ToString());
                if(onFinishAdVideo != null)
                {
                    AdVideoResult adVideoResult = AdVideoResult.Failed;
                    if(result == UnityEngine.Advertisements.ShowResult.Finished) { adVideoResult = AdVideoResult.Finished; }
                    else if(result == UnityEngine.Advertisements.ShowResult.Skipped) { adVideoResult = AdVideoResult.Skipped; }
                    onFinishAdVideo(adVideoResult);
                }
            };
            UnityEngine.Advertisements.Advertisement.Show(null, options);
        }
        else if(AppLovin.IsIncentInterstitialReady())
        {
            // No callback fires here, because the outcome arrives later as an AppLovin event
            // string.
            AppLovin.ShowRewardedInterstitial();
        }
        else
        {
            if(onFinishAdVideo != null)
            {
                onFinishAdVideo(AdVideoResult.Failed);
            }
        }
    }

    private void onAppLovinEventReceived(string ev)
    {
        DebugUtils.Log("onAppLovin : " + ev);

        // The event text carries fields separated by '|': index 1 is the amount, parsed with
        // invariant culture, and index 2 is the currency name. For "REWARDAPPROVEDINFO|1|heart"
        // the amount is 1.0 and the type is heart, so the callback gets Finished; any other
        // currency, or an amount below 1, gives Failed.
        if (ev.Contains("REWARDAPPROVEDINFO"))
        {
            char[] delimitedValues = new char[] { '|' };
            string[] currencyAndAmount = ev.Split(delimitedValues);
            double amount = double.Parse(currencyAndAmount[1], System.Globalization.CultureInfo.InvariantCulture);
            string type = currencyAndAmount[2];

            if(type == "heart")
            {
                if(amount >= 1.0)
                {
                    if(onFinishAdVideo != null)
                    {
                        onFinishAdVideo(AdVideoResult.Finished);
                    }
                }
                else
                {
                    if(onFinishAdVideo != null)
                    {
                        onFinishAdVideo(AdVideoResult.Failed);
                    }
                }
            }
            else
            {
                if(onFinishAdVideo != null)
                {
                    onFinishAdVideo(AdVideoResult.Failed);
                }
            }
            // Cleared so that a later HIDDENREWARDED event does not report a second result.
            onFinishAdVideo = null;
        }
        else if (ev.Contains("LOADEDREWARDED")) 
        {            
            // An ad was successfully loaded.
        } 
        else if (ev.Contains("LOADREWARDEDFAILED")) 
        {
            // An ad was not loaded successfully.
        }
        else if (ev.Contains("HIDDENREWARDED")) 
        {            
            // An ad was closed, preload a new one.
            AppLovin.LoadRewardedInterstitial();
            // 報酬の承認前に閉じられた
            if(onFinishAdVideo != null)
            {
                // Reached only when no reward event cleared the callback first, so a close without
                // approval reports Skipped.
                onFinishAdVideo(AdVideoResult.Skipped);
                onFinishAdVideo = null;
            }
        } 
    }

    #endregion
}
