// Stand-in for the motorcycle physics asset (Motorcycle_Controller): it keeps the held state of each
// input, true while pressed. Nothing is simulated.
using UnityEngine;

public class Motorcycle_Controller : MonoBehaviour {

	public static Motorcycle_Controller Instance;

	public bool TorqLeftHeld, TorqRightHeld, AccelerateHeld, BrakeHeld, OllieHeld;

	public void TorqLeft(bool isPressed) {
		TorqLeftHeld = isPressed;
	}

	public void TorqRight(bool isPressed) {
		TorqRightHeld = isPressed;
	}

	public void Accelerate(bool isPressed) {
		AccelerateHeld = isPressed;
	}

	public void Brake(bool isPressed) {
		BrakeHeld = isPressed;
	}

	public void Ollie(bool isPressed) {
		OllieHeld = isPressed;
	}

	void Awake() {
		Instance = this;
	}
}
