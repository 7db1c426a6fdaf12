// Host stand-in for the engine's animation clips: plays a clip's events when its object is enabled.
using System.Collections;
using UnityEngine;

/// <summary>
/// At each key's time (seconds from enable) calls the named method on the target's scripts, or
/// activates the target when the key names no method.
/// </summary>
public class ClipPlayer : MonoBehaviour {
	public float[] times;
	public string[] methods;
	public GameObject[] targets;

	void OnEnable() {
		StartCoroutine(Play());
	}

	IEnumerator Play() {
		float now = 0f;
		for (int i = 0; i < times.Length; i++) {
			yield return new WaitForSeconds(times[i] - now);
			now = times[i];
			GameObject target = targets[i] ?? gameObject;
			if (methods[i] == null) {
				target.SetActive(true);
				continue;
			}
			target.SendMessage(methods[i]);
		}
	}
}
