// The ad network is not here: this manager keeps whether the banner is showing and logs each ad it would show.
using UnityEngine;

public class AdmobManager : MonoBehaviour {

    public static AdmobManager Instance;

    public bool isRemoveAds;
    public bool isBannerShowing;

    // At most one full-screen ad in this many seconds of real time.
    public float fullBannerInterval;

    float nextFullBannerTime;

    void Awake() {
        Instance = this;
    }

    void Start() {
        isRemoveAds = DataScript.Instance.IsBuyRemoveAds();
    }

    public void ShowBanner() {
        if (isRemoveAds) {
            return;
        }
        isBannerShowing = true;
        Debug.Log("Ad: banner");
    }

    public void HideBanner() {
        isBannerShowing = false;
    }

    public void CheckTimeToShowFullBanner() {
        if (isRemoveAds || Time.realtimeSinceStartup < nextFullBannerTime) {
            return;
        }
        nextFullBannerTime = Time.realtimeSinceStartup + fullBannerInterval;
        Debug.Log("Ad: full screen");
    }
}
