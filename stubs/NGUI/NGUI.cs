// Stand-in for the NGUI widgets (UILabel, UIGrid), a UI asset that can't be had here. Nothing is drawn.
using UnityEngine;

public class UILabel : MonoBehaviour {

	public string text;
}

/// <summary>
/// Lays its active children out in a column when enabled, then turns itself off.
/// </summary>
public class UIGrid : MonoBehaviour {

	public float cellHeight = 100f;

	void Update() {
		int row = 0;
		for(int i = 0; i < transform.childCount; i++) {
			Transform child = transform.GetChild(i);
			if(child.gameObject.activeSelf) {
				child.localPosition = new Vector3(0, -cellHeight * row++, 0);
			}
		}
		enabled = false;
	}
}
