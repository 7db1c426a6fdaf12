using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// Loops a twelve-frame text animation every 0.1 seconds while enabled.
/// </summary>
public class ConnecttingAnimation : MonoBehaviour {
	public Text text;
	private string[] loadingLogo = new string[12] {
		"________",
		"\\_______",
		"/\\______",
		"_/\\______",
		"__/\\_____",
		"___/\\____",
		"____/\\___",
		"_____/\\__",
		"_____/\\__",
		"______/\\_",
		"_______/\\",
		"________/",
	};
	void Start() {
		text.text = "Connecting.....";
		StartCoroutine(loadingRunning());
	}

	IEnumerator loadingRunning() {
		int number = 0;
		while(true) {
			text.text = loadingLogo[number];
			// Wraps from index 11 back to 0, matching the twelve frames.
			if( number < 11) {
				number++;
			} else {
				number = 0;
			}
			yield return new WaitForSeconds(0.1f);
		}
	}

	/// <summary>
	/// Start also launches the loop, so on first activation OnEnable and Start each start one;
	/// OnDisable stops both.
	/// </summary>
	void OnEnable() {
		StartCoroutine(loadingRunning());
	}
	void OnDisable() {
		StopAllCoroutines();
	}

}
