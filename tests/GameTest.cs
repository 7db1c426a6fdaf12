using System;
using System.IO;
using System.Reflection;
using cn.bmob.api;
using Com.Sollaza001.Pool;
using Com.Sollaza001.Pool.U3D;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test loads a level as the example does and drives it with the example's commands; the
/// static state of the engine and the game is set back first.
/// </summary>
public abstract class GameTest : IDisposable {
	protected readonly StringWriter output = new StringWriter();

	protected GameTest(int level = 1) {
		EngineHost.Reset();
		PlayerPrefs.DeleteAll();
		BmobUnity.ClearAll();
		InterstitialAd.ShownCount = 0;
		foreach (FieldInfo f in typeof(GameEvent).GetFields(BindingFlags.Static | BindingFlags.Public)) {
			f.SetValue(null, null);
		}
		object fresh = Activator.CreateInstance(typeof(JumperGameDate), true);
		foreach (FieldInfo f in typeof(JumperGameDate).GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
			f.SetValue(JumperGameDate.GetInstance(), f.GetValue(fresh));
		}
		Scenes.Load(level);
	}

	public void Dispose() {
		Assert.Empty(EngineHost.errors);
	}

	protected static JumperGameDate Data { get { return JumperGameDate.GetInstance(); } }

	protected void Do(params string[] lines) {
		foreach (string line in lines) Commands.Execute(line, output);
	}

	/// <summary>Runs frames until the condition holds, for at most the given game time.</summary>
	protected static bool Until(Func<bool> done, float seconds = 60f) {
		for (float t = 0f; t < seconds && !done(); t += Time.deltaTime) EngineHost.Frame();
		return done();
	}

	protected static GameObject Obj(string name) {
		return EngineHost.Find(name);
	}

	protected static T Find<T>(string name) where T : class {
		return Obj(name).GetComponent<T>();
	}

	protected static string TextOf(string name) {
		return Find<Text>(name).text;
	}

	/// <summary>Title button, name entry, tutorial and countdown, as a first-time player goes.</summary>
	protected void StartGame() {
		Do("click UI ButtonStart");
		if (Obj("SetNameUI").activeSelf) Do("type UserName Alice", "click UI SetUserName", "click UI OverTeach");
		Do("wait 3.1");
		Assert.True(Data.isPlaying);
	}

	/// <summary>Turns off every Enemy box, in the prefabs too, so that a run lasts as long as the test wants.</summary>
	protected static void Harmless() {
		foreach (GameObject g in EngineHost.Objects) {
			if (g.tag == "Enemy") g.GetComponent<BoxCollider>().enabled = false;
		}
	}

	protected static GameObject Player(string pool) {
		Transform t = Obj(pool).transform;
		for (int i = 0; i < t.childCount; i++) {
			if (t.GetChild(i).gameObject.activeSelf) return t.GetChild(i).gameObject;
		}
		return null;
	}

	/// <summary>Lays a cave piece from the game's own pool just ahead of the slider, as the cave route would.</summary>
	protected static GameObject CaveOverSlider() {
		IAutoRestoreObject<GameObject> taken = Find<U3DAutoRestoreObjectPool>("CaveInPool").Take();
		GameObject cave = taken.Get();
		PositionCheckerSlider checker = cave.GetComponent<PositionCheckerSlider>();
		checker.Init(-50f);
		taken.Restore = checker;
		cave.transform.GetChild(1).GetComponent<BoxCollider>().enabled = true;
		cave.transform.position = new Vector3(0f, -155f, Player("PlayerInsPool_Slider").transform.position.z + 25f);
		return cave;
	}
}
