using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One short test a job, each on the example's scene driven by its typed commands.
/// </summary>
public class JobTests {

	readonly StringWriter output = new StringWriter();

	public JobTests() {
		Console.SetOut(output);
	}

	void Start(bool separated = false, int savedLevel = 0) {
		SceneBuilder.Build(separated);
		PlayerPrefs.SetInt("LastLevel", savedLevel);
		Engine.Run(0);
	}

	static void Do(params string[] commands) {
		foreach(string command in commands) {
			Program.Execute(command);
		}
	}

	[Fact]
	public void Job1_StartShowsMainMenuOnlyAndOpensLevelsUpToTheSavedOne() {
		Start(savedLevel: 1);
		Assert.True(UIRootCtrl.Instance.MainMenuWnd.activeSelf);
		Assert.False(UIRootCtrl.Instance.LevelSelectWnd.activeSelf || UIRootCtrl.Instance.GamePlayWnd.activeSelf || UIRootCtrl.Instance.PreCloseWnd.activeSelf);
		Assert.Equal(new[] { false, false, true }, LevelCtrl.Instance.LevelsList.ConvertAll(level => level.IsBlocked));
		Assert.False(LevelCtrl.Instance.LoadingWnd.activeSelf);
	}
}
