/*
 * Fills a UI grid with one button per level each time the list is enabled, cloning a hidden
 * template item. Each clone gets a one-based label, the zero-based index to load and the lock flag
 * taken from LevelCtrl.LevelsList. Buttons from the previous build are destroyed first, so the
 * list always matches the current lock state.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelListBuilder : MonoBehaviour  {

	public UIGrid uiGrid;

	public GameObject OneItem;

	/// <summary>
	/// Clones from the last build, kept so the next rebuild can destroy them.
	/// </summary>
	private List<GameObject> ListItemForCleear = new List<GameObject>();

	void OnEnable() {
		// Rebuilding on every enable picks up levels unlocked since the list was last shown.
		Refresh();
	}

	void Refresh() {
		if(ListItemForCleear.Count > 0) {
			foreach(GameObject oneItem in ListItemForCleear) {
				Destroy(oneItem);
			}
			ListItemForCleear.Clear();
		}
		
		if(!uiGrid || !OneItem) {
			Debug.LogError("LevelListBuilder: !uiGrid || !OneItem is NULL");
			return;
		}
		// The template itself stays hidden; only its clones are shown.
		OneItem.SetActive(false);
		int levelsCount = 0;
		if(LevelCtrl.Instance) {
			levelsCount = LevelCtrl.Instance.GetLevelCount();
		} else {
			Debug.LogError("LevelListBuilder: Level ctrl == null");
			return;
		}
		if(levelsCount <= 0) {
			Debug.LogError("LevelListBuilder: levelsCount <= 0");
			return;
		}
		
		// i runs from 1 to the level count for the label, and i-1 is the list index: the first
		// button reads "1" and loads index 0.
		for(int i = 1; i <= levelsCount; i++) {
			GameObject newItem = Instantiate(OneItem, Vector3.zero, Quaternion.identity) as GameObject;
			newItem.SetActive(true);
			
			// After parenting under the grid, scale and local position are reset so each clone
			// starts at the grid origin at normal size.
			newItem.transform.parent = uiGrid.transform;
			newItem.transform.localScale = new Vector3(1,1,1);
			newItem.transform.localPosition = Vector3.zero;

			bool isBlocked = LevelCtrl.Instance.LevelsList[i-1].IsBlocked;
			SetupOneItem(newItem, i.ToString(), isBlocked, i-1);
			
			ListItemForCleear.Add(newItem);
		}
		
		// The grid is re-enabled after all the clones have been added.
		uiGrid.enabled = true;
	}

	void SetupOneItem(GameObject oneItem, string levelNum, bool isBlocked, int levelNumInt){
		// Items without a GridItemSetuper are logged and left as they are.
		GridItemSetuper settuper = oneItem.GetComponent<GridItemSetuper>();
		if(!settuper) {
			Debug.LogError("LevelListBuider: GridItemSetuper not found");
			return;
		}
		settuper.Setup(levelNum, isBlocked, levelNumInt);
	}
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
