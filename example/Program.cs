/*
 * Reads one command per line from standard input until it ends and hands each to Execute, which
 * parses the words, acts through GameObject messages or the Engine's key and time calls, and then
 * advances one more frame so the scene reacts, except on a blank line. Click, ClickItem and Show
 * reach the scene only through active objects found by name and through the singletons' Instance
 * fields, so they work only after the first Engine.Run has woken the scene. Show prints one
 * labelled line per aspect of the state, which the tests match line by line.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Does Unity's part: builds the scene, runs frames and turns typed commands into clicks, key presses
/// and game time.
/// </summary>
public static class Program {

	public static void Main(string[] args) {
		// Any first argument other than exactly "separated" builds local levels.
		SceneBuilder.Build(args.Length > 0 && args[0] == "separated");
		// A zero-length run still runs one frame; as the first run it also wakes the built scene
		// with Awake and OnEnable, then Start.
		Engine.Run(0);
		string line;
		while((line = Console.ReadLine()) != null) {
			Execute(line);
		}
	}

	/// <summary>
	/// Carries out one command, then runs one frame.
	/// </summary>
	public static void Execute(string line) {
		// Runs of spaces count as one, so "click  UIRoot  X" parses like "click UIRoot X"; a blank
		// line does nothing, not even a frame.
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if(words.Length == 0) {
			return;
		}
		float seconds;
		KeyCode key;
		if(words[0] == "click" && words.Length >= 3) {
			Click(words);
		} else if(words[0] == "item" && words.Length == 2) {
			ClickItem(words[1]);
		} else if(words[0] == "key" && words.Length == 2 && Enum.TryParse(words[1], out key)) {
			Engine.PressKey(key);
		} else if(words[0] == "wait" && words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)) {
			// Invariant culture makes "0.5" parse the same everywhere; Engine.Run steps 20 ms
			// frames until the target time, so "wait 0.5" is 25 frames, plus the frame after every
			// command.
			Engine.Run(seconds);
		} else if(words[0] == "show" && words.Length == 1) {
			Show();
		} else {
			Console.WriteLine("unknown command: " + line);
		}
		// Runs after every command, an unknown one included, so Start, Update and ready coroutines
		// see the command's effect before the next line is read.
		Engine.Run(0);
	}

	/// <summary>
	/// click NAME METHOD [OBJECT]: the active object NAME and the objects above it get METHOD, as an NGUI
	/// button's click reaches its window, with the active object OBJECT as its argument when one is
	/// named (as the editor's setup buttons pass it).
	/// </summary>
	static void Click(string[] words) {
		GameObject target = GameObject.Find(words[1]);
		GameObject argument = words.Length > 3 ? GameObject.Find(words[3]) : null;
		// A missing argument object fails the command too, and the message names whichever object
		// was not found, the target first.
		if(!target || (words.Length > 3 && !argument)) {
			Console.WriteLine("no active object named " + (target ? words[3] : words[1]));
			return;
		}
		// Every script on the target and on each ancestor that has a method of that name is
		// called; the argument is null when no fourth word was given.
		target.SendMessageUpwards(words[2], argument);
	}

	static void ClickItem(string number) {
		List<GameObject> items = ShownItems();
		int index;
		// Item numbers are 1-based positions among the shown items, so "item 2" picks items[1];
		// non-numbers and out-of-range numbers only print a message.
		if(!int.TryParse(number, out index) || index < 1 || index > items.Count) {
			Console.WriteLine("no level item " + number + " is shown");
		} else if(items[index - 1].GetComponent<GridItemSetuper>().LockSprite.activeSelf) {
			Console.WriteLine("level item " + number + " is locked");
		} else {
			items[index - 1].SendMessage("LevelSelectedClick");
		}
	}

	static List<GameObject> ShownItems() {
		GameObject levelSelect = UIRootCtrl.Instance.LevelSelectWnd;
		// The level window's first child is the grid that SceneBuilder builds; while the window is
		// inactive no item counts as shown.
		return levelSelect.activeInHierarchy ? ActiveChildren(levelSelect.transform.GetChild(0)) : new List<GameObject>();
	}

	static List<GameObject> ActiveChildren(Transform parent) {
		List<GameObject> children = new List<GameObject>();
		for(int i = 0; i < parent.childCount; i++) {
			// activeSelf, so the inactive template item is skipped.
			if(parent.GetChild(i).gameObject.activeSelf) {
				children.Add(parent.GetChild(i).gameObject);
			}
		}
		return children;
	}

	static void Show() {
		List<string> names = ActiveChildren(UIRootCtrl.Instance.transform).ConvertAll(window => window.name);
		Console.WriteLine("windows: " + string.Join(" ", names));
		LevelCtrl levelCtrl = LevelCtrl.Instance;
		Console.WriteLine("level label: " + levelCtrl.CurrentLevelTextGUI.text);
		GameObject player = GameObject.Find("Player(Clone)");
		Console.WriteLine("player: " + (player ? "at " + player.transform.position + " facing " + player.transform.eulerAngles : "none"));
		GameObject finishZone = GameObject.Find("FinishZone(Clone)");
		Console.WriteLine("finish zone: " + (finishZone ? "at " + finishZone.transform.position : "none"));
		Console.WriteLine("reset button: " + (levelCtrl.ResetLevelButton.activeSelf ? "shown" : "hidden"));
		Console.WriteLine("loading window: " + (levelCtrl.LoadingWnd.activeSelf ? "shown" : "hidden"));
		Motorcycle_Controller bike = Motorcycle_Controller.Instance;
		names.Clear();
		if(bike) {
			AddIf(names, bike.TorqLeftHeld, "TorqLeft");
			AddIf(names, bike.TorqRightHeld, "TorqRight");
			AddIf(names, bike.AccelerateHeld, "Accelerate");
			AddIf(names, bike.BrakeHeld, "Brake");
			AddIf(names, bike.OllieHeld, "Ollie");
		}
		Console.WriteLine("bike holds: " + string.Join(" ", names));
		names.Clear();
		// Fixed order, so the playing list reads MenuMusic GameSound ClickSound whichever started
		// first.
		foreach(AudioSource source in new AudioSource[] { SoundCtrl.Instance.MenuMusic, SoundCtrl.Instance.GameSound, SoundCtrl.Instance.ClickSound }) {
			AddIf(names, source.isPlaying, source.gameObject.name);
		}
		Console.WriteLine("playing: " + string.Join(" ", names));
		names.Clear();
		foreach(GameObject item in ShownItems()) {
			GridItemSetuper setuper = item.GetComponent<GridItemSetuper>();
			names.Add(setuper.LevelNumLabel.text + (setuper.LockSprite.activeSelf ? "(locked)" : ""));
		}
		Console.WriteLine("level items: " + string.Join(" ", names));
		GameObject scene = GameObject.Find("RootScene");
		// A loaded scene is a RootScene object whose first child carries the level's scene name.
		Console.WriteLine("loaded scene: " + (scene ? scene.transform.GetChild(0).gameObject.name : "none"));
	}

	static void AddIf(List<string> names, bool condition, string name) {
		if(condition) {
			names.Add(name);
		}
	}
}
