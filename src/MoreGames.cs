/*
 * Opens a store or web page set in the editor when a more-games button is pressed, shared through
 * a static instance.
 */
using UnityEngine;

public class MoreGames : MonoBehaviour {

	public static MoreGames Instance;

	public string UrlToMoreGames = string.Empty;

	public void Clicked() {
		// An unset URL only logs an error instead of opening anything.
		if(UrlToMoreGames != string.Empty) {
			Application.OpenURL(UrlToMoreGames);
		} else {
			Debug.LogError("MOre games not seted in editor");
		}
	}

	void Awake() {
		Instance = this;
	}
}
