// Stand-in for the AdMob ad plug-in (AdMob_Manager, AdmobAd), an ad service: each call prints what it was
// asked. Nothing is shown.
using UnityEngine;

public class AdmobAd {

	public enum BannerAdType { SmartBanner }

	public enum AdLayout { AdLayoutTop }

	public enum TagForChildrenDirectedTreatment { TFCD_False }
}

public class AdMob_Manager : MonoBehaviour {

	public static AdMob_Manager Instance;

	public void LoadBanner(AdmobAd.BannerAdType type, AdmobAd.AdLayout layout, bool hideImmediately, AdmobAd.TagForChildrenDirectedTreatment tagForChildren) {
		Debug.Log("AdMob LoadBanner " + type + " " + layout);
	}

	public void ShowBanner() {
		Debug.Log("AdMob ShowBanner");
	}

	public void ShowInterstitial() {
		Debug.Log("AdMob ShowInterstitial");
	}

	void Awake() {
		Instance = this;
	}
}
