/*
 * Gameplay window: on enable it switches the music from menu to game and resets the in-app
 * banners. Its button handlers forward presses and releases to Motorcycle_Controller as true or
 * false, so an input holds for as long as its button is down. The reset button restarts the level
 * through LevelCtrl.
 */
using UnityEngine;

public class WndGameplay : MonoBehaviour {

	public static WndGameplay Instance;

	void OnEnable() {
		// Runs each time the window opens, including after ShowGamePlayWnd from a restart.
		if(SoundCtrl.Instance) {
			SoundCtrl.Instance.MenuStop();
			SoundCtrl.Instance.GamePlay();
		}

		if(IAS_Manager.Instance) {
			IAS_Manager.Instance.ResetMainBanners();
			IAS_Manager.Instance.ResetBackscreenBanners();
		}
	}

	public void ResetPressed () {
		if(LevelCtrl.Instance) {
			// Goes through RestartCurrentLevel so the press counts toward the restart
			// interstitial.
			LevelCtrl.Instance.RestartCurrentLevel();
		}
		if(SoundCtrl.Instance) {
			SoundCtrl.Instance.ClickPlay();
		}
	}

	public void TorqLeftPressed() {
		// Press and release of each control form a pair; a missing release would leave the input
		// held.
		if(Motorcycle_Controller.Instance) {
			Motorcycle_Controller.Instance.TorqLeft(true);
		}
	}

	public void TorqLeftReleased() {
		if(Motorcycle_Controller.Instance) {
			Motorcycle_Controller.Instance.TorqLeft(false);
		}
		
	}

	public void TorqRightPressed() {
		if(Motorcycle_Controller.Instance) {
			Motorcycle_Controller.Instance.TorqRight(true);
		}
	}

	public void TorqRightReleased() {
		if(Motorcycle_Controller.Instance) {
			Motorcycle_Controller.Instance.TorqRight(false);
		}

	}

	public void AcceleratePressed() {
		if(Motorcycle_Controller.Instance) {
			Motorcycle_Controller.Instance.Accelerate(true);
		}
	}

	public void AcelerateReleased() {
		if(Motorcycle_Controller.Instance) {
			Motorcycle_Controller.Instance.Accelerate(false);
		}
	}

	public void BrakePressed() {
		if(Motorcycle_Controller.Instance) {
			Motorcycle_Controller.Instance.Brake(true);
		}
	}

	public void BrakeReleased() {
		if(Motorcycle_Controller.Instance) {
			Motorcycle_Controller.Instance.Brake(false);
		}
	}

	public void JumpPressed() {
		if(Motorcycle_Controller.Instance) {
			Motorcycle_Controller.Instance.Ollie(true);
		}
	}

	public void JumpReleased() {
		if(Motorcycle_Controller.Instance) {
			Motorcycle_Controller.Instance.Ollie(false);
		}
	}


	void Awake() {
		Instance = this;
	}
}
