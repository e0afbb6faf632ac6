/*
 * Shows AppLovin interstitial and rewarded ads and exchanges requests with the game through
 * PlayerPrefs flags instead of direct calls. Start initializes the SDK and preloads both ad kinds.
 * SDK events arrive in onAppLovinEventReceived, which reloads rewarded video after a failed load
 * or after the video closes. Update polls the inter and vid flags raised by CatCollection and
 * clears each one before acting, so one request leads to one action.
 */
using UnityEngine;

internal class AdManager : MonoBehaviour
{

    bool is_close_interstitial = false;
    private bool rewardBasedEventHandlersSet = false;

    // Use this for initialization
    void Start ()
    {
        // Initialization comes after the key is set, and the preloads follow, so the ads are
        // loading before the first request arrives.
        AppLovin.SetSdkKey ("YOUR_APPLOVIN_SDK_KEY");
        AppLovin.InitializeSdk ();
        AppLovin.PreloadInterstitial (null);
        AppLovin.LoadRewardedInterstitial (null);
        AppLovin.SetUnityAdListener ("Main Camera");
        RequestBanner ();
        AppLovin.ShowAd (-10000f, -50000f);
    }

    void onAppLovinEventReceived (string ev)
    {
        print ("lov:" + ev);
        // PlayerPrefs flags link this class and CatCollection: maio, set on REWARDAPPROVEDINFO,
        // grants one vine there.
        if (ev.Contains ("REWARDAPPROVEDINFO")) {
            PlayerPrefs.SetInt ("maio", 1);
        } else if (ev.Contains ("LOADEDREWARDED")) {
            // 動画リワードの取得準備が完了した場合

        } else if (ev.Contains ("LOADREWARDEDFAILED")) {
            // 動画リワードの取得準備に失敗した場合

            AppLovin.LoadRewardedInterstitial (null);
        } else if (ev.Contains ("HIDDENREWARDED")) {
              // 動画リワードが非表示状態になったので、再度動画リワードの取得準備を行う
            AppLovin.LoadRewardedInterstitial (null);
        }
    }

    // Update is called once per frame
    void Update ()
    {
        if (PlayerPrefs.GetInt ("inter") > 0) {
            print ("inter");
            PlayerPrefs.SetInt ("inter", 0);
        }

        if (PlayerPrefs.GetInt ("vid") > 0) {
            // The flag is cleared before the readiness check, so a request made while no video is
            // ready is dropped and only prints novid.
            PlayerPrefs.SetInt ("vid", 0);

            if (AppLovin.IsIncentInterstitialReady (null)) {
                AppLovin.ShowRewardedInterstitial ("mov");
            } else {
                print ("novid");
            }
        }
    }

    private void RequestBanner ()
    {
    }
        
    private void RequestRewardBasedVideo ()
    {
    }
}
