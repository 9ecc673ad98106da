/*
 * Toggles the pre-close window each time Escape is pressed, which is the Android back button in
 * Unity, and offers a rate-this-game link.
 */
using UnityEngine;

public class PreCloseScreenListener : MonoBehaviour {

	public static PreCloseScreenListener Instance;

	public string urlToThisGame = string.Empty;

	public void RateThisGame() {
		// Opens urlToThisGame as set in the editor.
		Application.OpenURL(urlToThisGame);
	}
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape)) {
			if(UIRootCtrl.Instance) {
				// The window's own active state decides the toggle, so one key press shows it and
				// the next hides it.
				if(UIRootCtrl.Instance.PreCloseWnd.activeSelf) {
					UIRootCtrl.Instance.HidePreCloseWnd();
				} else {
					UIRootCtrl.Instance.ShowPreCloseWnd();
				}
			}
		}
	}

	void Awake() {
		Instance = this;
	}
}
