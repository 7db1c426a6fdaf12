// The start's console: reads one command a line and does the engine's part for it (frames, input, buttons).
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using Com.Sollaza001.Pool.U3D;

public static class Commands {
	/// <summary>A key or a finger held from frame start to frame end, while time runs on.</summary>
	internal class Hold {
		public KeyCode key;
		public Vector2? at;
		public int start, end;
	}

	internal static readonly List<Hold> holds = new List<Hold>();
	/// <summary>The start sets it so that frames keep pace with the clock; tests run them at once.</summary>
	public static bool realTime;

	static float Seconds(string s) {
		return float.Parse(s, CultureInfo.InvariantCulture);
	}

	static int Frames(string seconds) {
		return Math.Max(1, (int)Math.Round(Seconds(seconds) / Time.deltaTime));
	}

	/// <summary>
	/// wait S | key K S | touch X Y S | click OBJECT METHOD [INT] | type OBJECT TEXT | gui LABEL |
	/// net on|off | show. Only wait lets time run; keys and touches stay held for their seconds of it,
	/// so several can overlap. Lines starting with # are comments.
	/// </summary>
	public static void Execute(string line, TextWriter output) {
		string[] p = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
		if (p.Length == 0 || p[0].StartsWith("#")) return;
		switch (p[0]) {
		case "wait":
			Wait(Frames(p[1]));
			break;
		case "key":
			holds.Add(new Hold { key = (KeyCode)Enum.Parse(typeof(KeyCode), p[1], true), start = Time.frameCount, end = Time.frameCount + Frames(p[2]) });
			break;
		case "touch":
			string[] t = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
			holds.Add(new Hold { at = new Vector2(Seconds(t[1]), Seconds(t[2])), start = Time.frameCount, end = Time.frameCount + Math.Max(2, Frames(t[3])) });
			break;
		case "click":
			Click(p[1], p[2].Split(' '), output);
			break;
		case "type":
			Find(p[1]).GetComponent<InputField>().text = p.Length > 2 ? p[2] : "";
			break;
		case "gui":
			GUI.Press(line.Trim().Substring(4));
			break;
		case "net":
			Application.internetReachability = p[1] == "off" ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;
			break;
		case "show":
			Show(output);
			break;
		default:
			output.WriteLine("unknown command: " + p[0]);
			break;
		}
	}

	/// <summary>
	/// Runs frames with the held input: a key is down until its end frame and up in it; a touch
	/// begins, stays, and ends in its last frame.
	/// </summary>
	static void Wait(int frames) {
		Stopwatch clock = Stopwatch.StartNew();
		for (int i = 0; i < frames; i++) {
			if (realTime) Thread.Sleep(Math.Max(0, (int)(i * Time.deltaTime * 1000) - (int)clock.ElapsedMilliseconds));
			int f = Time.frameCount;
			List<Touch> touches = new List<Touch>();
			foreach (Hold h in holds.ToArray()) {
				if (h.at == null) {
					Input.SetKey(h.key, f < h.end);
					if (f >= h.end) holds.Remove(h);
					continue;
				}
				touches.Add(new Touch { position = h.at.Value, phase = f == h.start ? TouchPhase.Began : f >= h.end - 1 ? TouchPhase.Ended : TouchPhase.Stationary });
				if (f >= h.end - 1) holds.Remove(h);
			}
			Input.SetTouches(touches.ToArray());
			EngineHost.Frame();
		}
	}

	static GameObject Find(string name) {
		GameObject g = EngineHost.Find(name);
		if (g == null) throw new ArgumentException("no object named " + name);
		return g;
	}

	/// <summary>Calls the public method a button or clip event of the scene is wired to, on the object's scripts.</summary>
	static void Click(string name, string[] rest, TextWriter output) {
		object[] args = rest.Length > 1 ? new object[] { int.Parse(rest[1]) } : new object[0];
		foreach (MonoBehaviour mb in Find(name).GetComponents<MonoBehaviour>()) {
			MethodInfo m = mb.GetType().GetMethod(rest[0], BindingFlags.Instance | BindingFlags.Public);
			if (m == null || m.GetParameters().Length != args.Length) continue;
			try {
				m.Invoke(mb, args);
			} catch (TargetInvocationException e) {
				EngineHost.LogError(e.InnerException);
			}
			return;
		}
		output.WriteLine("no method " + rest[0] + " on " + name);
	}

	/// <summary>
	/// What comes toward the players, nearest first: gaps between the jumper's road segments, caves
	/// (ceiling boxes in a row) over the slider's route.
	/// </summary>
	static void Ahead(TextWriter output) {
		List<string> jumper = new List<string>(), slider = new List<string>();
		GameObject pool = EngineHost.Find("JumperRoadPool");
		Transform j = null, s = null;
		List<BoxCollider> ceilings = new List<BoxCollider>();
		foreach (GameObject g in EngineHost.Objects) {
			if (!g.activeInHierarchy) continue;
			if (g.GetComponent<JumperCtrler>() != null) j = g.transform;
			if (g.GetComponent<SliderCtrler>() != null) s = g.transform;
			BoxCollider box = g.GetComponent<BoxCollider>();
			if (g.name == "Ceiling" && g.tag == "Enemy" && box.enabled) ceilings.Add(box);
		}
		if (j == null || s == null || pool == null) return;
		List<float> ends = new List<float>();
		for (int i = 0; i < pool.transform.childCount; i++) {
			if (pool.transform.GetChild(i).gameObject.activeSelf) ends.Add(pool.transform.GetChild(i).position.z);
		}
		ends.Sort();
		for (int i = ends.Count - 1; i > 0; i--) {
			float from = ends[i] - 10f, to = ends[i - 1] + 10f;
			if (from - to > 0.01f && j.position.z - to > 0f) jumper.Add("gap in " + (j.position.z - from).ToString("0.0") + " (" + (from - to).ToString("0.0") + " long)");
		}
		float caveFrom = 0f, caveTo = float.MinValue;
		// A cave is listed until its end is 4 behind the slider, past the reach of its upright probe.
		Action cave = () => {
			if (caveTo > s.position.z - 4f) slider.Add("cave in " + (caveFrom - s.position.z).ToString("0.0") + " (" + (caveTo - caveFrom).ToString("0.0") + " long)");
		};
		ceilings.Sort((a, b) => a.transform.position.z.CompareTo(b.transform.position.z));
		foreach (BoxCollider c in ceilings) {
			float from = c.transform.position.z - 10f;
			if (from > caveTo + 0.5f) {
				cave();
				caveFrom = from;
			}
			caveTo = c.transform.position.z + 10f;
		}
		cave();
		output.WriteLine("ahead of " + j.gameObject.name + ": " + (jumper.Count > 0 ? string.Join(", ", jumper) : "road"));
		output.WriteLine("ahead of " + s.gameObject.name + ": " + (slider.Count > 0 ? string.Join(", ", slider) : "road"));
	}

	static string Path(GameObject g) {
		Transform t = g.transform;
		string path = g.name;
		while (t.parent != null && t.parent.parent != null) {
			t = t.parent;
			path = t.gameObject.name + "/" + path;
		}
		return path;
	}

	/// <summary>What is on screen: each active object with something to see or hear, the players, the roads and the game's data.</summary>
	public static void Show(TextWriter output) {
		JumperGameDate d = JumperGameDate.GetInstance();
		output.WriteLine("time " + Time.time.ToString("0.00") + "s, volume " + AudioListener.volume + ", scene " + d.sceneNumber
			+ ", road speed " + d.roadMoveSpeed.ToString("0.000") + ", playing " + d.isPlaying + ", draws " + d.timeToLotteryDraw
			+ ", rank " + d.rank + ", upload id " + d.uploadID + ", row exists " + d.dateExists);
		foreach (GameObject g in EngineHost.Objects) {
			if (!g.activeInHierarchy) continue;
			StringBuilder s = new StringBuilder();
			Text text = g.GetComponent<Text>();
			if (text != null) s.Append(" \"" + text.text + "\"");
			InputField input = g.GetComponent<InputField>();
			if (input != null) s.Append(" [input \"" + input.text + "\"]");
			Button button = g.GetComponent<Button>();
			if (button != null) s.Append(button.interactable ? " [button]" : " [button, locked]");
			Image image = g.GetComponent<Image>();
			if (image != null && image.sprite != null) s.Append(" [image " + image.sprite.name + "]");
			RawImage raw = g.GetComponent<RawImage>();
			if (raw != null && raw.texture != null) s.Append(" [picture " + raw.texture.width + "x" + raw.texture.height + "]");
			MeshRenderer mesh = g.GetComponent<MeshRenderer>();
			if (mesh != null) s.Append(" [" + mesh.material.color + (mesh.material.mainTexture != null ? " " + mesh.material.mainTexture.name : "") + "]");
			Projector projector = g.GetComponent<Projector>();
			if (projector != null && projector.material.mainTexture != null) s.Append(" [shadow " + projector.material.mainTexture.name + "]");
			foreach (AudioSource a in g.GetComponents<AudioSource>()) {
				if (a.isPlaying) s.Append(" [playing " + a.clip.name + "]");
				else if (a.playCount > 0) s.Append(" [played " + a.clip.name + " " + a.playCount + "x]");
			}
			Animator animator = g.GetComponent<Animator>();
			if (g.GetComponent<JumperCtrler>() != null) s.Append(" at " + g.transform.position + (animator.GetBool("Jump") ? " jumping" : ""));
			if (g.GetComponent<SliderCtrler>() != null) s.Append(" at " + g.transform.position + (animator.GetBool("Run") ? " running" : " not running"));
			if (g.GetComponent<U3DAutoRestoreObjectPool>() != null) {
				int inUse = 0;
				for (int i = 0; i < g.transform.childCount; i++) {
					if (g.transform.GetChild(i).gameObject.activeSelf) inUse++;
				}
				s.Append(" [" + inUse + " of " + g.transform.childCount + " segments in use]");
			}
			if (s.Length > 0) output.WriteLine(Path(g) + ":" + s);
		}
		Ahead(output);
		if (GUI.boxText != null) output.WriteLine("box: " + GUI.boxText.Replace("\r\n", " | "));
	}
}
