// Stand-in for the IAS (cross-promotion ads) plug-in, an ad service: each call prints what it was asked.
// Nothing is shown.
using UnityEngine;

public class IAS_Manager : MonoBehaviour {

	public static IAS_Manager Instance;

	public void ResetMainBanners() {
		Debug.Log("IAS ResetMainBanners");
	}

	public void ResetBackscreenBanners() {
		Debug.Log("IAS ResetBackscreenBanners");
	}

	void Awake() {
		Instance = this;
	}
}
