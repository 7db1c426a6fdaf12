/*
 * Drives the game in a test host through xUnit facts that cover scene cycling, interstitial ads,
 * analytics console output, player style parts, the logo screen and a test scene. Every class
 * derives from GameTest, and two of them pass a number to its constructor. Tests advance time and
 * send input with Do commands, poll conditions with Until, and fetch objects by name with Obj and
 * Find.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SceneTests : GameTest {
	[Fact]
	public void SceneNumberCyclesWithColoursAndSceneObjects() {
		StartGame();
		Harmless();
		Assert.True(Until(() => Data.sceneNumber == 1, 15f));
		// Scene 1 must not arrive before 8.1 seconds of game time (3.1 plus 5).
		Assert.True(Time.time - 3.1f >= 5f);
		Assert.True(Obj("ChangeCubeUp").activeSelf);
		// Gives the change time to finish before the scene roots and ChangeFX are checked.
		Do("wait 1.1");
		Assert.False(Obj("Scene0").activeSelf);
		Assert.True(Obj("Scene1").activeSelf);
		Assert.False(Obj("ChangeFX").activeSelf);
		Assert.True(Find<MeshRenderer>("SkyUp1").material.color.r > 0.55f);
		Assert.True(Until(() => Data.sceneNumber == 2, 15f));
		// The number runs 1, 2 and then back to 0, so three scenes cycle.
		Assert.True(Until(() => Data.sceneNumber == 0, 15f));
		Do("wait 0.2");
		Assert.True(Obj("Scene0").activeSelf);
		Assert.False(Obj("Scene2").activeSelf);
	}

	[Fact]
	public void AdShowsAfterUploadOfALongRunAndANewOneIsRequested() {
		StartGame();
		Harmless();
		// Keeps the run going for 46 seconds so that it counts as long.
		Do("wait 46");
		CaveOverSlider();
		Assert.True(Until(() => Obj("GameOverUI").activeSelf));
		Do("wait 0.2");
		Assert.Equal(1, InterstitialAd.ShownCount);
		// Calling ShowInterstitial again raises the count from 1 to 2, which shows that an ad was
		// ready again.
		GoogleMobileAdsDemoScript.InitADS().ShowInterstitial();
		Assert.Equal(2, InterstitialAd.ShownCount);
	}

	[Fact]
	public void NoAdUnderTenSeconds() {
		StartGame();
		Assert.True(Until(() => Obj("ResetButton").activeSelf));
		Assert.True(Data.liveTime < 10);
		Do("wait 1");
		Assert.Equal(0, InterstitialAd.ShownCount);
	}

	[Fact]
	public void TimingHitsReachAnalyticsAtStart() {
		TextWriter console = Console.Out;
		StringWriter log = new StringWriter();
		// The finally block restores the console even if Load throws.
		Console.SetOut(log);
		try {
			Scenes.Load(1);
		} finally {
			Console.SetOut(console);
		}
		Assert.Contains("Loading 50 Main Menu First Load", log.ToString());
		// The case differs from the line above: "First load" here, "First Load" there.
		Assert.Contains("StartGame 50 Main Menu First load", log.ToString());
	}

	[Fact]
	public void SmallPartsShowOneStyleAndHideTheBreakEffect() {
		Transform style = Player("JumperRoadPool").transform.GetChild(0).GetChild(3);
		int shown = 0;
		for (int i = 0; i < style.childCount; i++) shown += style.GetChild(i).gameObject.activeSelf ? 1 : 0;
		Assert.Equal(1, shown);
		style.gameObject.SetActive(false);
		for (int i = 0; i < style.childCount; i++) Assert.False(style.GetChild(i).gameObject.activeSelf);
		StartGame();
		// The break effect must stay visible 0.9 seconds after it appears and be gone by 1.1
		// seconds.
		Assert.True(Until(() => Obj("JumperBreak").activeSelf || Obj("SliderBreak").activeSelf));
		Do("wait 0.9");
		Assert.True(Obj("JumperBreak").activeSelf || Obj("SliderBreak").activeSelf);
		Do("wait 0.2");
		Assert.False(Obj("JumperBreak").activeSelf || Obj("SliderBreak").activeSelf);
	}
}

public class LogoTests : GameTest {
	public LogoTests() : base(0) { }

	[Fact]
	public void LogoEndShowsStartLoadingTextCyclesAndLoadLevelOpensTheGame() {
		string first = TextOf("Loading");
		Do("wait 0.1");
		Assert.NotEqual(first, TextOf("Loading"));
		// TapToStart must appear between 1.9 and 2.1 seconds after the first text read.
		Do("wait 1.8");
		Assert.False(Obj("TapToStart").activeSelf);
		Do("wait 0.2");
		Assert.True(Obj("TapToStart").activeSelf);
		Assert.False(Obj("Logo").activeSelf);
		Do("click Loader LoadLevel", "wait 0.05");
		Assert.Null(Obj("Logo"));
		Assert.True(Obj("TitleButton").activeSelf);
	}
}

public class TestSceneTests : GameTest {
	public TestSceneTests() : base(2) { }

	[Fact]
	public void TestScenePlacesPlayersChangesSceneChecksTableRunsThreadAndSetsShadows() {
		Assert.Equal(Vector3.zero.y, Obj("Jumper").transform.position.y);
		// Single throws unless exactly one active Slider exists.
		Assert.Equal(-145f, EngineHost.Objects.Where(g => g.name == "Slider" && g.activeInHierarchy).Single().transform.position.y);
		Data.sceneNumber = 2;
		Do("key Space 0.05", "wait 0.1");
		Assert.Equal(2, Data.prveSceneNumber);
		Assert.Equal(1, Data.sceneNumber);
		Data.dateExists = true;
		Do("gui Sent", "wait 0.05");
		Assert.False(Data.dateExists);
		Do("gui Start");
		// Polls at most 200 times. Each pass sleeps 10 ms of real time and advances game time by
		// 0.02 seconds. The ?? guards against a null boxText.
		for (int i = 0; i < 200 && !(GUI.boxText ?? "").Contains("ThreadFinish"); i++) {
			Thread.Sleep(10);
			Do("wait 0.02");
		}
		Assert.Contains("S = 66", GUI.boxText);
		Do("click SetShadow setTexture 1", "click SetTesturePlane setTexture 0");
		Assert.Equal("ShadowSquare", Find<Projector>("ShadowProjector").material.mainTexture.name);
		Assert.Equal("ShadowRound", Find<MeshRenderer>("ShadowPlane").material.mainTexture.name);
	}
}
