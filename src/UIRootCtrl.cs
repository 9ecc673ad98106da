/*
 * Switches the game's windows so normally only one is visible: each Show method hides every window
 * first, then activates its own and logs the screen to analytics. The pre-close window is the
 * exception and opens over whatever is showing, while HideAllWnd still closes it. Other scripts
 * call these methods through the static instance, and on start the main menu is shown.
 */
using UnityEngine;

public class UIRootCtrl : MonoBehaviour {

	public static UIRootCtrl Instance;

	public GameObject MainMenuWnd;

	public GameObject LevelSelectWnd;

	public GameObject GamePlayWnd;

	public GameObject LevelFailWnd;

	public GameObject LevelWinWnd;

	public GameObject GameWinWnd;

	public GameObject PauseWnd;

	public GameObject PreCloseWnd;


	public void ShowMainMenuWnd() {
		if(GoogleAnalytics.Instance) {
			GoogleAnalytics.Instance.LogScreen("Show Main Menu Wnd");
		}
		// Hiding everything first is what keeps one window on screen.
		HideAllWnd();
		if(!MainMenuWnd) {
			Debug.LogError("wnd null");
			return;
		}
		MainMenuWnd.SetActive(true);
	}

	public void HideMainMenuWnd() {
		if(!MainMenuWnd) {
			Debug.LogError("wnd null");
			return;
		}
		MainMenuWnd.SetActive(false);
	}


	public void ShowLevelSelectWnd() {
		if(GoogleAnalytics.Instance) {
			GoogleAnalytics.Instance.LogScreen("Show Level Select Wnd");
		}
		HideAllWnd();
		if(!LevelSelectWnd) {
			Debug.LogError("wnd null");
			return;
		}
		LevelSelectWnd.SetActive(true);
	}

	public void HideLevelSelectWnd() {
		if(!LevelSelectWnd) {
			Debug.LogError("wnd null");
			return;
		}
		LevelSelectWnd.SetActive(false);
	}

	public void ShowGamePlayWnd() {
		Debug.Log("ShowGamePlayWnd");
		if(GoogleAnalytics.Instance) {
			GoogleAnalytics.Instance.LogScreen("Show Game Play Wnd");
		}
		HideAllWnd();
		if(!GamePlayWnd) {
			Debug.LogError("wnd null");
			return;
		}
		GamePlayWnd.SetActive(true);
	}

	public void HideGamePlayWnd() {
		if(!GamePlayWnd) {
			Debug.LogError("wnd null");
			return;
		}
		GamePlayWnd.SetActive(false);
	}

	public void ShowLevelFailWnd() {
		Debug.Log("ShowLevelFailWnd");
		// Unlike the menu windows, the fail, win and pause windows log to analytics only after
		// they have been activated.
		HideAllWnd();
		if(!LevelFailWnd) {
			Debug.LogError("wnd null");
			return;
		}
		LevelFailWnd.SetActive(true);
		if(GoogleAnalytics.Instance) {
			GoogleAnalytics.Instance.LogScreen("Show Level Fail Wnd");
		}
	}

	public void HideLevelFailWnd() {
		if(!LevelFailWnd) {
			Debug.LogError("wnd null");
			return;
		}
		LevelFailWnd.SetActive(false);

	}

	public void ShowLevelWinWnd() {
		Debug.Log("ShowLevelWinWnd");
		HideAllWnd();
		if(!LevelWinWnd) {
			Debug.LogError("wnd null");
			return;
		}
		LevelWinWnd.SetActive(true);
		if(GoogleAnalytics.Instance) {
			GoogleAnalytics.Instance.LogScreen("Show Level Win Wnd");
		}
	}

	public void HideLevelWinWnd() {
		if(!LevelWinWnd) {
			Debug.LogError("wnd null");
			return;
		}
		LevelWinWnd.SetActive(false);
	}
	
	public void ShowGameWinWnd() {
		Debug.Log("ShowGameWinWnd");
		HideAllWnd();
		if(!GameWinWnd) {
			Debug.LogError("wnd null");
			return;
		}
		GameWinWnd.SetActive(true);
		if(GoogleAnalytics.Instance) {
			GoogleAnalytics.Instance.LogScreen("Show Game Win Wnd");
		}
	}
	
	public void HideGameWinWnd() {
		if(!GameWinWnd) {
			Debug.LogError("wnd null");
			return;
		}
		GameWinWnd.SetActive(false);
	}


	public void ShowPauseWnd() {
		Debug.Log("ShowGameWinWnd");
		HideAllWnd();
		if(!PauseWnd) {
			Debug.LogError("wnd null");
			return;
		}
		PauseWnd.SetActive(true);
		if(GoogleAnalytics.Instance) {
			GoogleAnalytics.Instance.LogScreen("Show Pause Wnd");
		}
	}
	
	public void HidePausenWnd() {
		if(!PauseWnd) {
			Debug.LogError("wnd null");
			return;
		}
		PauseWnd.SetActive(false);
	}


	/// <summary>
	/// Each Hide call checks its own window, so a missing reference logs an error and the rest are
	/// still hidden.
	/// </summary>
	public void HideAllWnd() {
		HideMainMenuWnd();
		HideLevelSelectWnd();
		HideGamePlayWnd();
		HideLevelFailWnd();
		HideLevelWinWnd();
		HideGameWinWnd();
		HidePausenWnd();
		HidePreCloseWnd();
		if(GoogleAnalytics.Instance) {
			GoogleAnalytics.Instance.LogScreen("Hide All Windows");
		}
	}


	//----------------------------
	public void ShowPreCloseWnd() {
		// Does not call HideAllWnd, so the current window stays visible underneath.
		Debug.Log("ShowPreCloseWnd");
		if(!PreCloseWnd) {
			Debug.LogError("wnd null");
			return;
		}
		PreCloseWnd.SetActive(true);
		if(GoogleAnalytics.Instance) {
			GoogleAnalytics.Instance.LogScreen("Show Pause Wnd");
		}
	}
	
	public void HidePreCloseWnd() {
		if(!PreCloseWnd) {
			Debug.LogError("wnd null");
			return;
		}
		PreCloseWnd.SetActive(false);
	}

	void Awake() {
		Instance = this;
	}
	// Use this for initialization
	void Start () {
		// Resets whatever windows were left active in the scene before showing the main menu.
		HideAllWnd();
		ShowMainMenuWnd();
	}
	
	// Update is called once per frame
	void Update () {
	}
}
