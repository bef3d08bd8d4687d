/*
 * Keeps one ad object alive across scenes, sets up the ad plugin with two ids, preloads an
 * interstitial, and offers calls that show a top-left banner or an interstitial that is ready.
 */
using UnityEngine;

public class Admanager : MonoBehaviour {

    static public Admanager Instance { get; set; }

    public string BanId;
    public string VidId;

    public void Start()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);
        admob.Admob.Instance().initAdmob(BanId, VidId);
        admob.Admob.Instance().loadInterstitial();
    }

    public void ShowBan()
    {
        admob.Admob.Instance().showBannerRelative(admob.AdSize.Banner, admob.AdPosition.TOP_LEFT, 0, "defaultBanner");
    }
    public void ShowBan2()
    {
        admob.Admob.Instance().showBannerRelative(admob.AdSize.Banner, admob.AdPosition.TOP_LEFT, 0, "defaultBanner");
    }

    public void showVid()
    {
        // If no interstitial is ready, nothing is shown and no new load is started here.
        if (admob.Admob.Instance().isInterstitialReady())
        {
            admob.Admob.Instance().showInterstitial();
        }
    }

}
