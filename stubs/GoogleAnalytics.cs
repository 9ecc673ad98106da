// Stand-in for the Google Analytics plug-in, an analytics service: each call prints what it was asked.
// Nothing is sent.
using UnityEngine;

public class GoogleAnalytics : MonoBehaviour {

	public static GoogleAnalytics Instance;

	public void LogScreen(string title) {
		Debug.Log("Analytics screen: " + title);
	}

	public void LogEvent(string category, string action, string label, long value) {
		Debug.Log("Analytics event: " + category + " / " + action + " / " + label);
	}

	void Awake() {
		Instance = this;
	}
}
